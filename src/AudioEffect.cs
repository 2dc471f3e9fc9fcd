/*
 * Plays one named clip through AudioManager as an effect and reports completion when the clip
 * ends, or at once if no clip controller comes back. Subclasses set the protected fields before
 * StartEffect runs.
 */
using UnityEngine;

public class AudioEffect : Effect
{
	protected string _audioName;
	protected float _delay;
	protected float _pitch;

	private bool _muteMusic;
	private float _volume;
	
	public AudioEffect()
	{

	}
	
	public void Init(string audioNameIn, float delayIn, float pitchIn, bool muteMusicIn = false, float volumeIn = 1)
	{
		_audioName = audioNameIn;
		_delay = delayIn;
		_pitch = pitchIn;
		_muteMusic = muteMusicIn;
		_volume = volumeIn;
	}
	
	/** @public */
	public override void StartEffect(BaseEvent evt)
	{
		AudioClipController audioClipController = Singleton<AudioManager>.Instance.PlayClip(_audioName, _delay, _pitch, _volume);
		if(audioClipController != null)
		{
			audioClipController.Completed += _HandleAudioClipCompleted;
			
			if(_muteMusic)
			{
				// The music fade only starts when a clip is actually playing.
				Singleton<AudioManager>.Instance.FadeMusicOutAndIn(0.25f, 0.4f, 0.4f, 0, 0.1f);
			}
		}
		else
		{
			// Without this branch the effect would never raise completion when PlayClip returns
			// null.
			OnEffectCompleted();
		}
	}

	private void _HandleAudioClipCompleted(AudioClipController audioClipController)
	{
		OnEffectCompleted();
	}
	
	/** @public */
	public override void StopEffect()
	{
		
	}
}
