/*
 * Color distortion effect with a yellow tint, set before the base StartEffect runs.
 */
using UnityEngine;

public class ColorDistortionYellowScreenEffect : ColorDistortionScreenEffectBase {
	public override void StartEffect() {
		_color = new Color(1, 1, 0);
		base.StartEffect();
	}
}
