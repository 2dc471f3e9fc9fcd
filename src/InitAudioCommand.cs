/*
 * Sets up game audio in one pass. It registers clip names with resource paths on AudioManager,
 * maps cue keys to those names on AudioCueController, and binds the diathermy cut sound to the
 * match events on AudioEffectManager; each manager's Init is called after its registrations.
 */
using UnityEngine;

public class InitAudioCommand : AbstractCommand
{
	public InitAudioCommand() 
		:base(null, null)
	{
		
	}

	/** @Override */
	public override void Execute()
	{
		Singleton<AudioManager>.Instance.RegisterAudio(new AudioData(AudioName.INSUFFLATOR_HISSING, "Audio/sfx_insufflator_hissing", 1, 1, -1));
		Singleton<AudioManager>.Instance.RegisterAudio(new AudioData(AudioName.DIATHERMY_ALARM, "Audio/sfx_diathermie_alarm_2", 1, 1, -1));
		Singleton<AudioManager>.Instance.RegisterAudio(new AudioData(AudioName.DIATHERMY_CUT, "Audio/sfx_diathermie_cut2", 1, 1, 1));

		Singleton<AudioManager>.Instance.RegisterAudio(new AudioData(AudioName.SATURATION_ALARM, "Audio/sfx_saturation_alarm", 1, 1, -1));
		Singleton<AudioManager>.Instance.RegisterAudio(new AudioData(AudioName.PEOPLE_TALKING, "Audio/sfx_people_talking", 1, 1, -1));
		Singleton<AudioManager>.Instance.RegisterAudio(new AudioData(AudioName.BEEP_MIN_1, "Audio/sfx_beep3_min1", 1, 1, -1));
		Singleton<AudioManager>.Instance.RegisterAudio(new AudioData(AudioName.BEEP_MIN_2, "Audio/sfx_beep3_min2", 1, 1, -1));
		Singleton<AudioManager>.Instance.RegisterAudio(new AudioData(AudioName.BEEP_MIN_3, "Audio/sfx_beep3_min3", 1, 1, -1));
		Singleton<AudioManager>.Instance.RegisterAudio(new AudioData(AudioName.BEEP_MIN_4, "Audio/sfx_beep3_min4", 1, 1, -1));
		Singleton<AudioManager>.Instance.RegisterAudio(new AudioData(AudioName.BEEP_MIN_5, "Audio/sfx_beep3_min5", 1, 1, -1));
	
		Singleton<AudioManager>.Instance.Init();

		// Cue keys are plain strings, so a key must match the string AudioCueController is later
		// asked for; only three of the registered clips get a cue.
		Singleton<AudioCueController>.Instance.RegisterAudio("INSUFFLATOR_HISSING", AudioName.INSUFFLATOR_HISSING);

		Singleton<AudioCueController>.Instance.RegisterAudio("ANESTHESIA_SATURATION_ALARM", AudioName.SATURATION_ALARM);

		Singleton<AudioCueController>.Instance.RegisterAudio("DIATHERMY_ALARM", AudioName.DIATHERMY_ALARM);


		// Both match events play the same cut clip with no delay, pitch 1, no music dip and full
		// volume.
		Singleton<AudioEffectManager>.Instance.RegisterEffect(GameEvent.MATCH_MADE, new AudioEffectData<AudioEffect>(AudioName.DIATHERMY_CUT, 0, 1, false, 1));
		Singleton<AudioEffectManager>.Instance.RegisterEffect(GameEvent.MATCH_CHECK, new AudioEffectData<AudioEffect>(AudioName.DIATHERMY_CUT, 0, 1, false, 1));
		
		// AudioEffectManager.Init subscribes only to the event names registered so far, so a
		// RegisterEffect call placed after this line would never fire.
		Singleton<AudioEffectManager>.Instance.Init();
	}
}
