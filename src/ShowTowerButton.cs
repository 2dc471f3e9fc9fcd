/*
 * Shows this button only from the troubleshoot level on, rechecking on Start and on each
 * VIRTUAL_LEVEL event.
 */
using UnityEngine;

public class ShowTowerButton: MonoBehaviour {

	public ShowTowerButton() {
		
	}
	
	// Use this for initialization
	void Start () {
		Singleton<EventManager>.Instance.AddEventListener(VarName.VIRTUAL_LEVEL, _HandleLevelChanged);
		_HandleLevelChanged();
	}
	
	void OnDestroy() {
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(VarName.VIRTUAL_LEVEL, _HandleLevelChanged);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private void _HandleLevelChanged( BaseEvent e = null ) {
		// Deactivating the object does not call OnDestroy, so the listener stays registered and
		// can turn the button back on.
		gameObject.SetActive(Singleton<LevelManager>.Instance.virtualCurrentLevel.index >= LevelManager.TROUBLESHOOT_LEVEL);
	}
}
