/*
 * Blue variant of the overlay distortion; the color must be set before base.StartEffect builds its
 * texture.
 */
using UnityEngine;

public class ColorDistortionBlueScreenEffect : ColorDistortionScreenEffectBase
{
	public ColorDistortionBlueScreenEffect() {
    }

    override public void StartEffect() {
		_color = new Color(0.0f,0.0f,1.0f);
		base.StartEffect();
    }
}
