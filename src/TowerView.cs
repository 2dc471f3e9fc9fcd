/*
 * Hides the tower while an actor is being shown and shows it again on the hide event, the reverse
 * of ActorView; listeners are added in Start and removed in OnDestroy if the EventManager still
 * exists.
 */
using UnityEngine;

public class TowerView : MonoBehaviour
{
	public TowerView()
	{

	}

	void Start()
	{
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.SHOW_TOWER_ACTOR, _HandleShowTowerActor);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.HIDE_TOWER_ACTOR, _HandleHideTowerActor);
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
		gameObject.SetActive(false);
	}	

	void _HandleHideTowerActor(BaseEvent evt)
	{
		gameObject.SetActive(true);
	}	
}
