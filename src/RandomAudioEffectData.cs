/*
 * Gives each created AudioEffect a random clip from a list without repeats until every name has
 * been used, then starts over with a fresh copy.
 */
using System;
using System.Collections.Generic;

public class RandomAudioEffectData<T> : EffectData<T> where T : AudioEffect
{
	private string[] _audioNames;
	private List<string> _audioNamesClone;
	private float _delay;
	private float _pitch;
	private float _volume;

	public RandomAudioEffectData(string[] audioNamesIn, float delayIn = 0, float pitchIn = 1, float volumeIn = 1)
		:base(null, false)
	{
		_audioNames = audioNamesIn;
		_delay = delayIn;
		_pitch = pitchIn;
		_volume = volumeIn;
	}

	/** @Override */
	protected override void _InitEffect(Effect effect)
	{
		// For example, with names A, B and C the first three effects get all three in some order,
		// and the fourth refills the list.
		if(_audioNamesClone == null || _audioNamesClone.Count == 0)
		{
			_audioNamesClone = new List<string>(_audioNames);
		}

		string audioName = _audioNamesClone[UnityEngine.Random.Range(0, _audioNamesClone.Count)];
		_audioNamesClone.Remove(audioName);

		AudioEffect audioEffect = effect as AudioEffect;
		audioEffect.Init(audioName, _delay, _pitch, false, _volume);
	}
}
