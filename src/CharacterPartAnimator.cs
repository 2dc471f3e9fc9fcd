/*
 * Drives one or more tk2d sprite animators of a character part from a base name and a mood,
 * building clip names such as "IdleNeutral" or "TalkingHappy03". Initialize runs once and, in
 * order, fills the animator list, the variation table and the event subscriptions, so a subclass
 * override of a later step can use what an earlier step set up. Game events change the mood and
 * replay the current base. A clip played with returnToDefault hands control back through the
 * completion callback, which falls back to the default base in the same mood.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class CharacterPartAnimator : MonoBehaviour {

	protected List<GameObject> _animatorObjects;
	protected Dictionary<string, int> _variationAmountsByAnimation;
	protected bool _initialized;
	protected string _defaultAnimationBase = "Idle";
	/// <summary>
	/// Full name of the clip last started, suffix included; _PlayCharacterAnimation compares
	/// against it to skip restarting the same clip.
	/// </summary>
	protected string _currentAnimation = string.Empty;
	protected string _currentAnimationBase = "Idle";
	protected string _currentAnimationMood = "Neutral";

	/// <summary>
	/// Initialize is guarded, so an earlier call from another component is not repeated here; the
	/// first clip is the current base and mood, "IdleNeutral" by default.
	/// </summary>
	protected virtual void Start() {
		Initialize();
		_PlayCharacterAnimation( _currentAnimationBase + _currentAnimationMood );
	}

	public virtual void Initialize() {
		if( _initialized == false ) {
			_initialized = true;
			_InitAnimatorObjects();
			_InitVariations();
			_AddListeners();
		}
	}

	protected virtual void _InitAnimatorObjects() {
		_animatorObjects = new List<GameObject>();
	}

	protected virtual void _InitVariations() {
		_variationAmountsByAnimation = new Dictionary<string, int>();
	}

	protected virtual void _AddListeners() {
		Singleton<EventManager>.Instance.AddEventListener( GameEvent.END_SCENARIO, _HandleMoodChangedNeutral );
		Singleton<EventManager>.Instance.AddEventListener( GameEvent.ABCDE_CORRECT, _HandleMoodChangedPositive );
		Singleton<EventManager>.Instance.AddEventListener( GameEvent.WIN_SCENARIO, _HandleMoodChangedPositive );
		Singleton<EventManager>.Instance.AddEventListener( GameEvent.FAIL_SCENARIO, _HandleMoodChangedNegative );
		Singleton<EventManager>.Instance.AddEventListener( GameEvent.SURGEON_TALK_ANGRY, _HandleMoodChangedNegative );
		Singleton<EventManager>.Instance.AddEventListener( GameEvent.SURGEON_TALK_NEUTRAL, _HandleMoodChangedNeutral );
		Singleton<EventManager>.Instance.AddEventListener( GameEvent.SURGEON_TALK_POSITIVE, _HandleMoodChangedPositive );
	}

	protected virtual void OnDestroy() {
		_RemoveListeners();
		iTween.Stop( gameObject );
	}

	protected virtual void _RemoveListeners() {
		// Removal runs only while the EventManager singleton exists.
		if( Singleton<EventManager>.exists ) {
		    Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.END_SCENARIO, _HandleMoodChangedNeutral );
		    Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.ABCDE_CORRECT, _HandleMoodChangedPositive );
		    Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.WIN_SCENARIO, _HandleMoodChangedPositive );
		    Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.FAIL_SCENARIO, _HandleMoodChangedNegative );
		    Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.SURGEON_TALK_ANGRY, _HandleMoodChangedNegative );
		    Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.SURGEON_TALK_NEUTRAL, _HandleMoodChangedNeutral );
		    Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.SURGEON_TALK_POSITIVE, _HandleMoodChangedPositive );
		}
	}

	protected virtual void _PlayCharacterAnimation( string animationName, bool returnToDefault = true, bool playWhenAlreadyPlaying = true,
	                                               string overrideEventName = null ) {

		// The suffix is looked up from the current base and mood fields, not from animationName,
		// so a name like "BlinkHappy" gets the suffix of the current base and mood.
		animationName += _GetVariationString();

		// Same full name as last started: nothing is replayed and the completion callbacks stay as
		// they are.
		if( _currentAnimation == animationName ) {
			return;
		}

		_currentAnimation = animationName;

		foreach( GameObject animatorObject in _animatorObjects ) {
			tk2dSpriteAnimator animator = animatorObject.GetComponent<tk2dSpriteAnimator>();
			// With returnToDefault each animator reports completion to _HandleAnimationCompleted;
			// otherwise any earlier callback is cleared.
			if( returnToDefault ) {
				animator.AnimationCompleted = _HandleAnimationCompleted;
			} else {
				animator.AnimationCompleted = null;
			}
			// Animators without a clip of that name keep playing what they had.
			if( animator.GetClipByName( animationName ) != null ) {
				animator.Play( animationName );
			}
		}
	}

	protected virtual string _GetVariationString() {
		string variationString = string.Empty;
		if( _variationAmountsByAnimation.ContainsKey( _currentAnimationBase + _currentAnimationMood ) ) {
			// Random.Range with ints excludes its upper bound, so an amount of 8 yields 1 to 7; a
			// roll of 3 becomes "03", giving "TalkingHappy03".
			variationString = Random.Range( 1, _variationAmountsByAnimation[ _currentAnimationBase + _currentAnimationMood ] ).ToString();
			if( variationString.Length < 2 ) {
				variationString = "0" + variationString;
			}
		}
		
		return variationString;
	}

	/// <summary>
	/// Falls back to the default base in the current mood and clears every callback first, so the
	/// fallback clip does not call back here when it ends.
	/// </summary>
	protected virtual void _HandleAnimationCompleted( tk2dSpriteAnimator spriteAnimator, tk2dSpriteAnimationClip spriteAnimationClip ) {
		string animationName = _defaultAnimationBase + _currentAnimationMood + _GetVariationString();
		foreach( GameObject animatorObject in _animatorObjects ) {
			tk2dSpriteAnimator animator = animatorObject.GetComponent<tk2dSpriteAnimator>();
			animator.AnimationCompleted = null;
			if( animator.GetClipByName( animationName ) != null ) {
				animator.Play( animationName );
			}
		}
		_currentAnimation = animationName;
	}

	/// <summary>
	/// Each mood handler only swaps the mood string and replays the current base, so a talking
	/// character keeps talking in the new mood.
	/// </summary>
	protected void _HandleMoodChangedNeutral( BaseEvent evt ) {
		_currentAnimationMood = "Neutral";
		_PlayCharacterAnimation( _currentAnimationBase + _currentAnimationMood );
	}

	protected void _HandleMoodChangedPositive( BaseEvent evt ) {
		_currentAnimationMood = "Happy";
		_PlayCharacterAnimation( _currentAnimationBase + _currentAnimationMood );
	}

	protected void _HandleMoodChangedNegative( BaseEvent evt ) {
		_currentAnimationMood = "Angry";
		_PlayCharacterAnimation( _currentAnimationBase + _currentAnimationMood );
	}

}
