/*
 * Collects surgeon lines by priority, from objective (1) up to tutorial (5), and publishes the
 * highest-priority non-empty line as the SURGEON_TEXT variable. Lines arrive through
 * "SURGEON_SPEECH" events, and each replaces the earlier line of its priority. The map is created
 * in Start, so the queries and updates rely on Start having run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SurgeonTextManager : Singleton<SurgeonTextManager> {

	public const int PRIORITY_TUTORIAL = 5;
	public const int PRIORITY_PAUSE = 4;
	public const int PRIORITY_FEEDBACK = 3;
	public const int PRIORITY_CUE = 2;
	public const int PRIORITY_OBJECTIVE = 1;

    private Dictionary<int, string> _surgeonSpeechMap;
    private string _surgeonText;

    private void Start() {
        _surgeonSpeechMap = new Dictionary<int, string>();
        Singleton<EventManager>.Instance.AddEventListener( "SURGEON_SPEECH", _HandleTextChanged );
    }

	public void Init() {
        DontDestroyOnLoad( gameObject );
    }

	public void Reset() {
		if( _surgeonSpeechMap != null ) {
			_surgeonSpeechMap.Clear();
            Singleton<VarManager>.Instance.SetVar(VarName.SURGEON_TEXT, string.Empty);
            _surgeonText = string.Empty;
		}
	}

	private void OnDestroy() {
		if( Singleton<EventManager>.exists ) {
			Singleton<EventManager>.Instance.RemoveEventListener( "SURGEON_SPEECH", _HandleTextChanged );
		}
	}

	public bool HasTextOfPriorityOrHigher( int priority ) {
		// Example: priority 3 checks 3, 4 and 5; a priority above 5 returns false at once.
		for( int i = priority; i <= PRIORITY_TUTORIAL; i++ ) {
			if( HasTextOfPriority( i ) ) {
				return true;
			}
		}
		return false;
	}

	public bool HasTextOfPriority( int priority ) {
		if( _surgeonSpeechMap.ContainsKey( priority ) ) {
			string text = _surgeonSpeechMap[ priority ];
			if( text != String.Empty ) {
				return true;
			}
		}
		return false;
	}

    private void _HandleTextChanged(BaseEvent evt) {
		// A direct cast, so an event of another type throws InvalidCastException.
		SurgeonSpeechEvent surgeonSpeechEvent = (SurgeonSpeechEvent)evt;
        _UpdateText( surgeonSpeechEvent.priority, surgeonSpeechEvent.text );
    }

    private void _UpdateText( int priority, string text ) {
        if( _surgeonSpeechMap.ContainsKey( priority ) ) {
            _surgeonSpeechMap.Remove( priority );
        }
        _surgeonSpeechMap.Add( priority, text );

        string mostImportantText = string.Empty;
        // Later hits overwrite earlier ones, so the highest non-empty priority wins: objective "A"
        // with feedback "B" shows "B", and clearing the feedback shows "A" again. Priorities
        // outside 1 to 5 are stored but never shown.
        for( int i = PRIORITY_OBJECTIVE; i <= PRIORITY_TUTORIAL; i++ ) {
			if( _surgeonSpeechMap.ContainsKey( i ) ) {
				string readText = _surgeonSpeechMap[ i ];
				if( readText != String.Empty ) {
					mostImportantText = readText;
				}
			}
		}

        if( mostImportantText != _surgeonText ) {
			Singleton<VarManager>.Instance.SetVar(VarName.SURGEON_TEXT, mostImportantText);
            _surgeonText = mostImportantText;
        }
    }

}
