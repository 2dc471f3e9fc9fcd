/*
 * A state that, as soon as it is loaded, switches the state manager to the game state.
 */
using UnityEngine;

public class RestartStateController : LapCholStateController
{
    private void Awake ()
    {
        _stateName = StateNames.RESTART;
    }


    protected override void _OnStateLoaded()
    {
	    Singleton<StateManager>.Instance.ChangeState( StateNames.GAME );
    }
}
