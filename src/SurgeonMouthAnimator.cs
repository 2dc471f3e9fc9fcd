/*
 * Animates the surgeon's mouth, playing a run of random talking clips while the surgeon speaks and
 * idle clips otherwise, and reports mouth open and close frames to the eye and body animators
 * through two events. Talking starts from the surgeon text variable, from talk start and stop
 * events, or optionally on a scenario win or fail, and sets a count of clips to play. Each
 * completion lowers the count and picks a new variation until it reaches zero and idle returns.
 * Frame events also drive a counter that emits spit particles every few openings.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class SurgeonMouthAnimator : CharacterPartAnimator {

	private const string _MOUTH_OPEN = "MouthOpen";
	private const string _MOUTH_CLOSED = "MouthClosed";

	private const int _MIN_TALKING_ANIMATIONS = 6;
	private const int _MAX_TALKING_ANIMATIONS = 8;
	private const int _MIN_MOUTH_OPENINGS_BETWEEN_EMITS = 2;
	private const int _MAX_MOUTH_OPENINGS_BETWEEN_EMITS = 4;
	private const int _MIN_PARTICLE_AMOUNT = 3;
	private const int _MAX_PARTICLE_AMOUNT = 5;

	private GameObject _mouthAnimatorObject;
	private ParticleSystem _spitParticle;

	//Special cases
    public bool talkAtTextChange;
    public bool talkAtScenarioCompletion;
	/// <summary>
	/// Talking clips still to play before returning to idle.
	/// </summary>
	private int _remainingTalkAnimations;
	/// <summary>
	/// Openings to skip before the next particle burst; zero means the next opening emits.
	/// </summary>
	private int _remainingMouthOpeningsBeforeEmit;

	public event Action<SurgeonMouthAnimator> MouthOpened;
	public event Action<SurgeonMouthAnimator> MouthClosed;

	protected override void _InitAnimatorObjects() {
		_mouthAnimatorObject = gameObject.FindChildByName( "Mouth" );
		_spitParticle = gameObject.FindChildByName( "SpitParticle" ).GetComponent<ParticleSystem>();
		_animatorObjects = new List<GameObject>();
		_animatorObjects.Add( _mouthAnimatorObject );
	}

	/// <summary>
	/// First call only: after the base setup, syncs with the current surgeon text, so a surgeon
	/// already speaking starts talking.
	/// </summary>
	public override void Initialize() {
		if( _initialized == false ) {
			base.Initialize();
			_HandleSurgeonSpeech( null );
		}
	}

	protected override void _InitVariations() {
		_variationAmountsByAnimation = new Dictionary<string, int>();
		// Random.Range excludes the upper bound, so these give suffixes "01" to "07" for neutral
		// and happy and "01" to "08" for angry.
		_variationAmountsByAnimation.Add( "TalkingNeutral", 8 );
		_variationAmountsByAnimation.Add( "TalkingHappy", 8 );
		_variationAmountsByAnimation.Add( "TalkingAngry", 9 );
	}

	protected override void _AddListeners() {
		base._AddListeners();
		if( talkAtTextChange ) {
            Singleton<EventManager>.Instance.AddEventListener( VarName.SURGEON_TEXT, _HandleSurgeonSpeech );
		}
        if( talkAtScenarioCompletion ) {
            Singleton<EventManager>.Instance.AddEventListener( GameEvent.WIN_SCENARIO, _HandleScenarioCompletion );
            Singleton<EventManager>.Instance.AddEventListener( GameEvent.FAIL_SCENARIO, _HandleScenarioCompletion );
        }
        Singleton<EventManager>.Instance.AddEventListener( GameEvent.SURGEON_TALK_START, _HandleSurgeonTalkStart );
		Singleton<EventManager>.Instance.AddEventListener( GameEvent.SURGEON_TALK_STOP, _HandleSurgeonTalkStop );

		// Frame events on the mouth clips feed _HandleMouthStateChange; assigning replaces any
		// handler already set.
		_mouthAnimatorObject.GetComponent<tk2dSpriteAnimator>().AnimationEventTriggered = _HandleAnimationEvent;
	}

	protected override void _RemoveListeners() {
		base._RemoveListeners();
		if( Singleton<EventManager>.exists ) {
			if( talkAtTextChange ) {
				Singleton<EventManager>.Instance.RemoveEventListener( VarName.SURGEON_TEXT, _HandleSurgeonSpeech );
			}
            if( talkAtScenarioCompletion ) {
                Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.WIN_SCENARIO, _HandleScenarioCompletion );
                Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.FAIL_SCENARIO, _HandleScenarioCompletion );
            }
			Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.SURGEON_TALK_START, _HandleSurgeonTalkStart );
			Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.SURGEON_TALK_STOP, _HandleSurgeonTalkStop );
		}
		if( _mouthAnimatorObject != null ) {
			_mouthAnimatorObject.GetComponent<tk2dSpriteAnimator>().AnimationEventTriggered = null;
		}
	}


	protected override void _HandleAnimationCompleted( tk2dSpriteAnimator spriteAnimator, tk2dSpriteAnimationClip spriteAnimationClip ) {
		// Example: with a count of 6, the first clip and five replays play before the sixth
		// completion reaches zero and idle returns.
		_remainingTalkAnimations = Mathf.Max( 0, _remainingTalkAnimations - 1 );
		if( _remainingTalkAnimations > 0 ) {
			foreach( GameObject animatorObject in _animatorObjects ) {
				tk2dSpriteAnimator animator = animatorObject.GetComponent<tk2dSpriteAnimator>();
				animator.AnimationCompleted = null;
			}
			// Cleared so that a roll equal to the last variation still replays instead of hitting
			// the same-name check.
			_currentAnimation = string.Empty;
			_PlayCharacterAnimation( _defaultAnimationBase + _currentAnimationMood );
		} else {
			// Both bases go back to idle before the base method, which builds the fallback name
			// from the default base.
			_defaultAnimationBase = "Idle";
			_currentAnimationBase = "Idle";
			base._HandleAnimationCompleted( spriteAnimator, spriteAnimationClip );
		}
	}

	private void _HandleAnimationEvent( tk2dSpriteAnimator spriteAnimator, tk2dSpriteAnimationClip clip, int frameNo ) {
		string mouthState = clip.GetFrame( frameNo ).eventInfo;
		_HandleMouthStateChange( mouthState );
	}

	private void _HandleMouthStateChange( string mouthState ) {
		// Only "MouthOpen" counts as open; any other frame event string is treated as closed.
		if( mouthState == _MOUTH_OPEN ) {
			if( _remainingMouthOpeningsBeforeEmit == 0 ) {
				_spitParticle.Emit( Random.Range( _MIN_PARTICLE_AMOUNT, _MAX_PARTICLE_AMOUNT ) );
				// Example: a reset to 2 lets two openings pass and the third emits 3 or 4
				// particles, since int Range excludes 5 and 4.
				_remainingMouthOpeningsBeforeEmit = Random.Range( _MIN_MOUTH_OPENINGS_BETWEEN_EMITS, _MAX_MOUTH_OPENINGS_BETWEEN_EMITS );
			} else {
				_remainingMouthOpeningsBeforeEmit = Mathf.Max( 0, _remainingMouthOpeningsBeforeEmit - 1 );
			}
			
			if( MouthOpened != null ) {
				MouthOpened( this );
			}
		} else if( MouthClosed != null ) {
			MouthClosed( this );
		}
	}

	private void _HandleSurgeonSpeech( BaseEvent evt ) {
        string surgeonText = Singleton<VarManager>.Instance.GetVar<string>(VarName.SURGEON_TEXT);
        // A null text is not equal to string.Empty here, so it starts talking.
        if (surgeonText == string.Empty) {
				_StopTalking();
        }
        else {
				_StartTalking();
        }
    }

    private void _HandleScenarioCompletion(BaseEvent evt) {
		// Random.Range(24, 32) gives 24 to 31 talking clips.
		_StartTalking( 24, 32 );
    }

	private void _HandleSurgeonTalkStart( BaseEvent evt ) {
		_StartTalking();
	}

	private void _HandleSurgeonTalkStop( BaseEvent evt ) {
		_StopTalking();
	}

	private void _StartTalking( int minTalkinAmount = -1, int maxTalkinAmount = -1 ) {
		// -1 in either argument selects the default range, giving 6 or 7 clips.
		if( minTalkinAmount == -1 || maxTalkinAmount == -1 ) {
			_remainingTalkAnimations = Random.Range( _MIN_TALKING_ANIMATIONS, _MAX_TALKING_ANIMATIONS );
		} else {
			_remainingTalkAnimations = Random.Range( minTalkinAmount, maxTalkinAmount );
		}
		_remainingMouthOpeningsBeforeEmit = Random.Range( _MIN_MOUTH_OPENINGS_BETWEEN_EMITS, _MAX_MOUTH_OPENINGS_BETWEEN_EMITS );
		_defaultAnimationBase = "Talking";
		_currentAnimationBase = "Talking";
		_PlayCharacterAnimation( _currentAnimationBase + _currentAnimationMood );
	}

	private void _StopTalking() {
		_remainingTalkAnimations = 0;
		// Zero makes the next mouth opening emit at once unless talking starts again first.
		_remainingMouthOpeningsBeforeEmit = 0;
		_defaultAnimationBase = "Idle";
		_currentAnimationBase = "Idle";
		_PlayCharacterAnimation( _currentAnimationBase + _currentAnimationMood );
	}

}
