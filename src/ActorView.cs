/*
 * Shows this object only while the tower is displaying the actor chosen by actorPicker, and hides
 * it on any hide event. Start subscribes both handlers, starts hidden and resolves the actor
 * through the name-to-id table and the game model; OnDestroy unsubscribes only while the
 * EventManager singleton still exists.
 */
using UnityEngine;

public class ActorView : MonoBehaviour
{
	ActorVO _actor;
	public ActorPicker actorPicker = new ActorPicker();

	void Start()
	{
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.SHOW_TOWER_ACTOR, _HandleShowTowerActor);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.HIDE_TOWER_ACTOR, _HandleHideTowerActor);

		gameObject.SetActive(false);

        // The picked name must be a key in actorIdsByName, or the dictionary indexer throws.
        int actorId = ActorNames.actorIdsByName[actorPicker.selected];
        _actor = Singleton<GameManager>.Instance.model.FindActorById(actorId);
	}

    void OnDestroy()
    {
        if (Singleton<EventManager>.exists)
        {
            Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.SHOW_TOWER_ACTOR, _HandleShowTowerActor);
            Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.HIDE_TOWER_ACTOR, _HandleHideTowerActor);
        }
    }

	void _HandleShowTowerActor(BaseEvent evt)
	{
		ActorVO actorVO = evt.data as ActorVO;
		if(actorVO.id == _actor.id) 
		{
			gameObject.SetActive(true);
		}
	}

	void _HandleHideTowerActor(BaseEvent evt)
	{
		gameObject.SetActive(false);
	}

	public ActorVO actor {
		get
		{
			return _actor;
		}
	}
}
