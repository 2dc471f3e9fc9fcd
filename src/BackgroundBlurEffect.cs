/*
 * Shows the child "BlurredGraphic" tiled sprite whenever the shared "SCREEN_OUT_OF_FOCUS" or
 * "SCREEN_FOGGY" value is above zero, and uses that value as its alpha. Start finds the child and
 * subscribes to both events, and OnDestroy unsubscribes. Each handler reads its value from the
 * VarManager, not from the event.
 */
using UnityEngine;

public class BackgroundBlurEffect : MonoBehaviour {
    private GameObject _blurGraphic;

    public BackgroundBlurEffect() {
    }

	// Use this for initialization
	void Start()
	{
		_blurGraphic = WBTools.FindChildByName(gameObject, "BlurredGraphic");

		Singleton<EventManager>.Instance.AddEventListener("SCREEN_OUT_OF_FOCUS", _HandleScreenOutOfFocusChange);
		Singleton<EventManager>.Instance.AddEventListener("SCREEN_FOGGY", _HandleScreenFoggyChange);

		// Applies the out-of-focus value once at startup so the graphic matches it before any
		// event fires; the foggy value is not applied here.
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
		// Both handlers write this same graphic, so whichever event fired last decides its
		// visibility and alpha.
		_blurGraphic.GetComponent<tk2dTiledSprite>().color = new Color(1.0f, 1.0f, 1.0f, oofVar);
	}
	
	void _HandleScreenFoggyChange(BaseEvent e = null) {
		float foggyVar = Singleton<VarManager>.Instance.GetVar<float>("SCREEN_FOGGY");
		_blurGraphic.SetActive(foggyVar > 0.0f);
		_blurGraphic.GetComponent<tk2dTiledSprite>().color = new Color(1.0f, 1.0f, 1.0f, foggyVar);
	}
}
