/// <summary>
/// Enables the game camera's Blur image effect on start and disables it on stop; each update sets
/// blur size to three times the effect value.
/// </summary>
public class BlurScreenEffect : VisualEffect {

    Blur _blur;

    public BlurScreenEffect() {
    }
    
	override public void StartEffect() {
		_blur = _gameCamera.GetComponent<CameraImageEffects>().GetEffect<Blur>();
		_blur.enabled = true;
	}
	
	override public void StopEffect() {
		_blur.enabled = false;
	}
	
	override protected void _UpdateEffect() {
		_blur.blurSize= _value*3;
	}
}
