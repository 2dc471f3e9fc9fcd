/*
 * Plays an AudioEffect clip at a pitch chosen fresh on every start between a minimum and a
 * maximum, replacing the pitch given to Init.
 */
using UnityEngine;

public class PitchedAudioEffect : AudioEffect
{
	private float _minPitch;
	private float _maxPitch;
	
	public PitchedAudioEffect()
	{

	}
	
	public void Init(string audioNameIn, float minPitchIn, float maxPitchIn, float delayIn, float pitchIn, bool muteMusicIn = false, float volumeIn = 1)
	{
		base.Init(audioNameIn, delayIn, pitchIn, muteMusicIn, volumeIn);
		_minPitch = minPitchIn;
		_maxPitch = maxPitchIn;
	}
		
	/** @public */
	public override void StartEffect(BaseEvent evt)
	{
		// Float Random.Range includes both ends, so 0.9 to 1.1 may yield 1.03; it is set before
		// base.StartEffect so playback uses it.
		_pitch = UnityEngine.Random.Range(_minPitch, _maxPitch);
		base.StartEffect(evt);
	}
}
