/// <summary>
/// Holds the settings for one clip, defaulting to no delay, pitch 1, unmuted music and volume 1,
/// and copies them into each AudioEffect passed to _InitEffect, so every created effect plays the
/// same clip the same way.
/// </summary>
public class AudioEffectData<T> : EffectData<T> where T : AudioEffect
{
	protected string _audioName;
	protected float _delay;
	protected float _pitch;
	protected bool _muteMusic;
	protected float _volume;
	
	public AudioEffectData(string audioNameIn, float delayIn = 0, float pitchIn = 1, bool muteMusicIn = false, float volumeIn = 1)
		:base(null, false)
	{
		_audioName = audioNameIn;
		_delay = delayIn;
		_pitch = pitchIn;
		_muteMusic = muteMusicIn;
		_volume = volumeIn;
	}

	/** @Override */
	protected override void _InitEffect(Effect effect)
	{
		AudioEffect audioEffect = effect as AudioEffect;
		audioEffect.Init(_audioName, _delay, _pitch, _muteMusic, _volume);
	}
}
