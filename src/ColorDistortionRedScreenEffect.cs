/*
 * Red variant of the overlay distortion; the color must be set before base.StartEffect builds its
 * texture.
 */
using UnityEngine;

public class ColorDistortionRedScreenEffect : ColorDistortionScreenEffectBase {
    public ColorDistortionRedScreenEffect() {
    }
    
    override public void StartEffect() {
		_color = new Color(1.0f,0.0f,0.0f);
		base.StartEffect();
    }

}
