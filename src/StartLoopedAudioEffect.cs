/// <summary>
/// Starts a clip looping through AudioManager and completes at once, leaving the loop playing.
/// </summary>
public class StartLoopedAudioEffect : AudioEffect
{
	public StartLoopedAudioEffect()
	{
	
	}
		
	/** @public */
	public override void StartEffect(BaseEvent evt)
	{
		Singleton<AudioManager>.Instance.PlayLoopingClip(_audioName);
		OnEffectCompleted();
	}
	
	/** @public */
	public override void StopEffect()
	{
		
	}
}
