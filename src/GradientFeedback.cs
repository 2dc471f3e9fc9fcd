/*
 * Pulses the sprite's alpha whenever an ACTION_INCORRECT event fires, then leaves the sprite
 * transparent.
 */
using UnityEngine;

public class GradientFeedback : MonoBehaviour {
	private UISprite _sprite;
	float blinkTime;

	// Use this for initialization
	void Start () {
		_sprite = GetComponent<UISprite>();
		
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.ACTION_INCORRECT,_HandleActionIncorrect);
	}

	void OnDestroy () {
		if (Singleton<EventManager>.exists)
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.ACTION_INCORRECT,_HandleActionIncorrect);
	}
	
	private void Update() {
		blinkTime -= Time.deltaTime * 16;
		
		if (blinkTime > 0) {
			// (1 − cos t)/2 runs from 0 to 1 and back to 0 over each 2π; counting 4π down at 16
			// per second gives two pulses in about 0.8 s.
			_sprite.color = Color.Lerp(new Color(1f, 0.09803922f, 0.33333334f, 0), new Color(1f, 0.09803922f, 0.33333334f, 1), (Mathf.Sin(blinkTime - Mathf.PI/2) + 1) / 2);
		}
		else
		{
			_sprite.color = new Color(1f, 0.09803922f, 0.33333334f, 0);
		}
	}
	
	private void _HandleActionIncorrect(BaseEvent e) {		
		blinkTime = 4 * Mathf.PI;
	}
}
