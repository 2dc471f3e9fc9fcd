/*
 * Crossfades this object's own sprite with its "BlurredGraphic" child according to the shared
 * "SCREEN_OUT_OF_FOCUS" or "SCREEN_FOGGY" value. Start subscribes to both events and applies the
 * out-of-focus value once, and OnDestroy unsubscribes if the EventManager still exists. Each
 * handler pulls its value from the VarManager.
 */
using UnityEngine;

public class BlockBlurEffect : MonoBehaviour {
    private GameObject _blurGraphic;

    public BlockBlurEffect() {
    }

	// Use this for initialization
	void Start()
	{
		_blurGraphic = WBTools.FindChildByName(gameObject, "BlurredGraphic");

		Singleton<EventManager>.Instance.AddEventListener("SCREEN_OUT_OF_FOCUS", _HandleScreenOutOfFocusChange);
		Singleton<EventManager>.Instance.AddEventListener("SCREEN_FOGGY", _HandleScreenFoggyChange);

		_HandleScreenOutOfFocusChange(null);	
	}
	
	void OnDestroy() {
		if (Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener("SCREEN_OUT_OF_FOCUS", _HandleScreenOutOfFocusChange );
			Singleton<EventManager>.Instance.RemoveEventListener("SCREEN_FOGGY", _HandleScreenFoggyChange );
		}
	}

	void _HandleScreenOutOfFocusChange(BaseEvent e = null) {
		float oofVar = Singleton<VarManager>.Instance.GetVar<float>("SCREEN_OUT_OF_FOCUS");
		_blurGraphic.SetActive(oofVar > 0.0f);
		_blurGraphic.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, oofVar);
		// The two alphas always sum to 1: a value of 0.25 draws the blurred child at 0.25 and this
		// sprite at 0.75. Whichever event fired last wins.
		gameObject.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f-oofVar);
	}
	
	void _HandleScreenFoggyChange(BaseEvent e = null) {
		float foggyVar = Singleton<VarManager>.Instance.GetVar<float>("SCREEN_FOGGY");
		_blurGraphic.SetActive(foggyVar > 0.0f);
		_blurGraphic.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, foggyVar);
		gameObject.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f-foggyVar);
	}
}
