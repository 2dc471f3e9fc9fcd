/*
 * Animates the surgeon's eyes like the body, switching between a high and a low eye object on
 * mouth events, and adds a blink loop. Each blink is scheduled 0.3 to 2 seconds ahead and plays
 * "Blink" in the current mood. On completion it schedules the next blink before the base class
 * returns to idle.
 */
using UnityEngine;

using System.Collections.Generic;

public class SurgeonEyesAnimator : CharacterPartAnimator {

	private const float _MIN_BLINK_INTERVAL = 0.3f;
	private const float _MAX_BLINK_INTERVAL = 2.0f;

	private SurgeonMouthAnimator _surgeonMouthAnimator;
	private GameObject _eyesHighAnimatorObject;
	private GameObject _eyesLowAnimatorObject;

	public override void Initialize() {
		if( _initialized == false ) {
			// Has to be initialize before base.Initialize, because its needed there!
			_surgeonMouthAnimator = transform.parent.gameObject.FindChildByName( "MouthAnimator" ).GetComponent<SurgeonMouthAnimator>();
		}
		base.Initialize();
		// Runs on every Initialize call, including the one from Start, and replaces any blink
		// already pending.
		_ScheduleBlink();
	}

	protected override void _InitAnimatorObjects() {
		_eyesHighAnimatorObject = gameObject.FindChildByName( "EyesHigh" );
		_eyesLowAnimatorObject = gameObject.FindChildByName( "EyesLow" );
		_animatorObjects = new List<GameObject>();
		_animatorObjects.Add( _eyesHighAnimatorObject );
		_animatorObjects.Add( _eyesLowAnimatorObject );
	}

	protected override void _AddListeners() {
		base._AddListeners();
		_surgeonMouthAnimator.MouthOpened += _HandleMouthOpened;
		_surgeonMouthAnimator.MouthClosed += _HandleMouthClosed;
	}

	protected override void _RemoveListeners() {
		base._RemoveListeners();
		
		if( _surgeonMouthAnimator != null ) {
			_surgeonMouthAnimator.MouthOpened -= _HandleMouthOpened;
			_surgeonMouthAnimator.MouthClosed -= _HandleMouthClosed;
		}

		// Drops a pending blink so it cannot fire after teardown.
		CancelInvoke();
	}

	private void _ScheduleBlink() {
		CancelInvoke();
		// The float overload of Random.Range includes both ends, so the delay lies between 0.3 and
		// 2.0 seconds.
		Invoke( "_PlayBlink", Random.Range( _MIN_BLINK_INTERVAL, _MAX_BLINK_INTERVAL ) );
	}

	private void _PlayBlink() {
		_PlayCharacterAnimation( "Blink" + _currentAnimationMood );
	}

	protected override void _HandleAnimationCompleted( tk2dSpriteAnimator spriteAnimator, tk2dSpriteAnimationClip spriteAnimationClip ) {
		// Any completed clip, not only a blink, restarts the timer.
		_ScheduleBlink();
		base._HandleAnimationCompleted( spriteAnimator, spriteAnimationClip );
	}

	private void _HandleMouthOpened( SurgeonMouthAnimator surgeonMouthAnimator ) {
		_eyesHighAnimatorObject.SetActive( true );
		_eyesLowAnimatorObject.SetActive( false );
	}
	
	private void _HandleMouthClosed( SurgeonMouthAnimator surgeonMouthAnimator ) {
		_eyesHighAnimatorObject.SetActive( false );
		_eyesLowAnimatorObject.SetActive( true );
	}

}
