/// <summary>
/// Carries a clip name, pitch range and delay into PitchedAudioEffect.Init. The fixed pitch 1,
/// unmuted music and volume 1 passed to the base are defaults, and the pitch is replaced by a
/// random one at start.
/// </summary>
public class PitchedAudioEffectData<T> : AudioEffectData<T> where T : PitchedAudioEffect
{
	private float _minPitch;
	private float _maxPitch;
	
	public PitchedAudioEffectData(string audioNameIn, float minPitchIn, float maxPitchIn, float delayIn = 0 )
		:base(audioNameIn, delayIn, 1, false, 1)
	{
		_minPitch = minPitchIn;
		_maxPitch = maxPitchIn;
	}

	/** @Override */
	protected override void _InitEffect(Effect effect)
	{
		PitchedAudioEffect pitchedAudioEffect = effect as PitchedAudioEffect;
		pitchedAudioEffect.Init(_audioName, _minPitch, _maxPitch, _delay, _pitch, _muteMusic, _volume);
	}
}
