using UnityEngine;

/// <summary>
/// Color distortion effect with a black tint, set before the base StartEffect runs.
/// </summary>
public class DarkenScreenEffect : ColorDistortionScreenEffectBase {
	public override void StartEffect() {
		_color = new Color(0, 0, 0);
		base.StartEffect();
	}
}
