/*
 * Animates a floating score label. It rises and tilts, then shrinks to nothing and destroys
 * itself, or it is destroyed at once when the GAME substate is disabled.
 */
using UnityEngine;
using System.Collections;

public class ScoreFeedback : MonoBehaviour 
{
	void Start()
	{
		Singleton<EventManager>.Instance.AddEventListener(GameStateNames.GAME + ControllerEvent.DISABLE, _HandleGameSubstateDisabled);
	}

	void OnDestroy() 
	{
		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameStateNames.GAME + ControllerEvent.DISABLE, _HandleGameSubstateDisabled);
		}
	}

	void _HandleGameSubstateDisabled(BaseEvent e)
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Rises by yDiff in local space while tilting 16 degrees left or right with equal odds; both
	/// tweens share one duration, and the end of the rotation starts the shrink.
	/// </summary>
	public void Init(float yDiff = 100.0f)
	{
		Vector3 pos = transform.localPosition + new Vector3(0, yDiff, 0);
		Hashtable args = iTween.Hash("position", pos, "islocal", true, "easetype", "easeOutQuad",
									 "time", 0.28647235f);
		iTween.MoveTo(gameObject, args);
		Vector3 endRot = new Vector3(0, 0, 16);
		if(Random.Range(0, 2) == 0) {
			endRot = new Vector3(0, 0, -16);
		}
		args = iTween.Hash("rotation", endRot, "islocal", true, "easetype", "easeOutQuad",
									 "time", 0.28647235f, "oncomplete", "_HandleTweenComplete");
		iTween.RotateTo(gameObject, args);

	}

	void _HandleTweenComplete()
	{
		Hashtable args = iTween.Hash("scale", new Vector3(), "time", 0.25f,
									 "delay", 0.12132346f, "islocal", true, "easetype", "easeInBack",
									 "oncomplete", "removeDone");

		iTween.ScaleTo(gameObject, args);
	}

	void removeDone()
	{
		Destroy(gameObject);
	}
}
