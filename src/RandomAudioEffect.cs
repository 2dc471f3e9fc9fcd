/*
 * Plays one clip picked at random from a list of names and completes at once, without waiting for
 * playback to end.
 */
using UnityEngine;

public class RandomAudioEffect : Effect
{
	private string[] _audioNames;
	private float _delay;
	protected float _pitch;

	public RandomAudioEffect()
	{

	}

	public void Init(string[] audioNamesIn, float delayIn, float pitchIn)
	{
		_audioNames = audioNamesIn;
		_delay = delayIn;
		_pitch = pitchIn;
	}

	/** @public */
	public override void StartEffect(BaseEvent evt)
	{
		// Integer Random.Range excludes the upper bound, so the index stays below Length.
		string audioName = _audioNames[UnityEngine.Random.Range(0, _audioNames.Length)];
		Singleton<AudioManager>.Instance.PlayClip(audioName, _delay, _pitch, 1);
		OnEffectCompleted();
	}
}
