/// <summary>
/// Stops the named looping clip and completes at once.
/// </summary>
public class StopLoopedAudioEffect : AudioEffect
{
	public StopLoopedAudioEffect()
	{
	
	}

	/** @public */
	public override void StartEffect(BaseEvent evt)
	{
		Singleton<AudioManager>.Instance.StopLoopingClip(_audioName);
		OnEffectCompleted();
	}
}
