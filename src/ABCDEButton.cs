/*
 * Shows this object only while the virtual current level index is at or above
 * LevelManager.ABCDE_LEVEL, rechecking on every VIRTUAL_LEVEL event.
 */
using UnityEngine;

public class ABCDEButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Singleton<EventManager>.Instance.AddEventListener(VarName.VIRTUAL_LEVEL, _HandleLevelChanged);
		
		// A null event applies the initial visibility; the handler ignores its argument.
		_HandleLevelChanged(null);
	
	}
	
	private void OnDestroy()
	{
		if (Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(VarName.VIRTUAL_LEVEL, _HandleLevelChanged);
		}
	}	

	
	void Update () {
	
	}
	
	private void _HandleLevelChanged(BaseEvent e) {
	gameObject.SetActive(Singleton<LevelManager>.Instance.virtualCurrentLevel.index >= LevelManager.ABCDE_LEVEL);
	}
}
