/*
 * Animates the surgeon's body with two sprite objects, one shown while the mouth is open and one
 * while it is closed, switching them on the events raised by the sibling MouthAnimator object.
 */
using UnityEngine;

using System.Collections.Generic;

public class SurgeonBodyAnimator : CharacterPartAnimator {

	private SurgeonMouthAnimator _surgeonMouthAnimator;
	private GameObject _bodyHighAnimatorObject;
	private GameObject _bodyLowAnimatorObject;

	public override void Initialize() {
		if( _initialized == false ) {
			// Has to be initialize before base.Initialize, because its needed there!
			_surgeonMouthAnimator = transform.parent.gameObject.FindChildByName( "MouthAnimator" ).GetComponent<SurgeonMouthAnimator>();
		}
		base.Initialize();
	}

	protected override void _InitAnimatorObjects() {
		_bodyHighAnimatorObject = gameObject.FindChildByName( "BodyHigh" );
		_bodyLowAnimatorObject = gameObject.FindChildByName( "BodyLow" );
		_animatorObjects = new List<GameObject>();
		_animatorObjects.Add( _bodyHighAnimatorObject );
		_animatorObjects.Add( _bodyLowAnimatorObject );
	}

	protected override void _AddListeners() {
		base._AddListeners();
		// These subscriptions are why the mouth animator is looked up before base.Initialize,
		// which calls this method.
		_surgeonMouthAnimator.MouthOpened += _HandleMouthOpened;
		_surgeonMouthAnimator.MouthClosed += _HandleMouthClosed;
	}

	protected override void _RemoveListeners() {
		base._RemoveListeners();
		
		// Null when Initialize never ran, and also for a destroyed Unity object.
		if( _surgeonMouthAnimator != null ) {
			_surgeonMouthAnimator.MouthOpened -= _HandleMouthOpened;
			_surgeonMouthAnimator.MouthClosed -= _HandleMouthClosed;
		}
	}

	private void _HandleMouthOpened( SurgeonMouthAnimator surgeonMouthAnimator ) {
		// Both objects keep animating through the base class; only their visibility switches.
		_bodyHighAnimatorObject.SetActive( true );
		_bodyLowAnimatorObject.SetActive( false );
	}

	private void _HandleMouthClosed( SurgeonMouthAnimator surgeonMouthAnimator ) {
		_bodyHighAnimatorObject.SetActive( false );
		_bodyLowAnimatorObject.SetActive( true );
	}

}
