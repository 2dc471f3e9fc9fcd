/*
 * Resolves an actor at Start from the picker's selected name and, on click, dispatches
 * SHOW_TOWER_ACTOR carrying that actor, which is null if clicked before Start.
 */
using UnityEngine;

public class ActorButton : MonoBehaviour {
	private ActorVO _actor;
	public ActorPicker actorPicker = new ActorPicker();

	public ActorButton() {
		
	}

	private void Start() {
		var id = ActorNames.actorIdsByName[actorPicker.selected];
		_actor = Singleton<GameManager>.Instance.model.FindActorById(id);
	}

	private void OnClick() {
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.SHOW_TOWER_ACTOR, _actor, null));
	}

	public ActorVO actor {
		get {return _actor;}
	}
}
