/*
 * These tests drive AudioManager through short stretches of game time and look at the AudioSources
 * under it. The music source is the child named "music", and effects are children named "Audio
 * Object" that are currently playing. They cover one-shot and looping effects, the music fade and
 * track change, and the SFX and music settings. They also cover pausing on focus loss, sounds
 * triggered by match and popup events, and the saturation monitor's beeps.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Sound: the audio manager's effects, loops and music, the match sounds and the saturation beep.
/// </summary>
public class AudioTests
{
	/// <summary>The audio part of the game's start: vars saved by the save data, then the audio command.</summary>
	static AudioManager StartAudio()
	{
		Singleton<SaveDataManager>.Instance.Init();
		new InitAudioCommand().Execute();
		return Singleton<AudioManager>.Instance;
	}

	static AudioSource Music()
	{
		// Music plays on one fixed child source, so a track change swaps its clip rather than
		// adding a source.
		return Singleton<AudioManager>.Instance.transform.Find("music").GetComponent<AudioSource>();
	}

	/// <summary>The sound effects and loops playing now.</summary>
	static List<AudioSource> Effects()
	{
		// Stopped or finished sources are left out, so a list of this shows only what is audible
		// now.
		return Singleton<AudioManager>.Instance.GetComponentsInChildren<AudioSource>()
			.Where(s => s.gameObject.name == "Audio Object" && s.isPlaying).ToList();
	}

	[Fact]
	public void EffectsLoopsAndMusicPlayAsTheSettingsAndFocusAllow()
	{
		Harness.Reset();
		AudioManager audio = StartAudio();
		// The game manager passes focus changes on to the audio.
		new GameObject("GameManager").AddComponent<GameManager>();
		var music = new GameObject("Music").AddComponent<PlayMusic>();
		music.music = Resources.Load<AudioClip>("Audio/music");
		music.volume = 0.8f;

		// This one-shot's controller is later expected to be destroyed; Assert.False uses Unity's
		// object-to-bool conversion.
		AudioClipController beep = audio.PlayClip(AudioName.BEEP_MIN_1);
		// The cut sound plays one at a time, so a loop of it is not started while it plays.
		audio.PlayClip(AudioName.DIATHERMY_CUT);
		// The cut sound is playing as a one-shot, so no loop of it is started and null comes back.
		Assert.Null(audio.PlayLoopingClip(AudioName.DIATHERMY_CUT));
		AudioClipController talking = audio.PlayLoopingClip(AudioName.PEOPLE_TALKING);
		Harness.Run(0.25f);
		// After 0.25 s the music is partway through fading in, between 0.1 and 0.7; after 1.25 s
		// it has reached the set 0.8.
		float fadingIn = Music().volume;
		Harness.Run(1);

		Assert.InRange(fadingIn, 0.1f, 0.7f);
		Assert.Equal(0.8f, Music().volume, 3);
		Assert.False(beep);
		Assert.Equal(new[] { "sfx_people_talking" }, Effects().Select(s => s.clip.name));

		// On focus loss, effects stop playing but the loop's controller survives, and on focus
		// return the loop plays again at once.
		Engine.Broadcast("OnApplicationFocus", false);
		Harness.Run(1);
		Assert.True(talking);
		Assert.Empty(Effects());
		Engine.Broadcast("OnApplicationFocus", true);
		Assert.Equal(new[] { "sfx_people_talking" }, Effects().Select(s => s.clip.name));
		// A stopped loop frees its place.
		audio.StopLoopingClip(AudioName.DIATHERMY_CUT);
		audio.PlayLoopingClip(AudioName.DIATHERMY_CUT);
		audio.StopLoopingClip(AudioName.DIATHERMY_CUT);
		Harness.Run(0.1f);
		Assert.NotNull(audio.PlayLoopingClip(AudioName.DIATHERMY_CUT));
		audio.StopLoopingClip(AudioName.DIATHERMY_CUT);

		// Turning music off mutes it to volume 0 while it keeps playing. Turning SFX off makes
		// PlayClip return null.
		Singleton<VarManager>.Instance.SetVar(AudioManager.MUSIC_ON, false);
		Singleton<VarManager>.Instance.SetVar(AudioManager.SFX_ON, false);
		Harness.Run(0.5f);

		Assert.True(Music().isPlaying);
		Assert.Equal(0f, Music().volume);
		Assert.Null(audio.PlayClip(AudioName.BEEP_MIN_1));

		Singleton<VarManager>.Instance.SetVar(AudioManager.MUSIC_ON, true);
		Harness.Run(0.5f);
		// Switching music back on restores the PlayMusic volume of 0.8 within 0.5 s.
		Assert.Equal(0.8f, Music().volume, 3);
	}

	[Fact]
	public void ANewTrackStartsAfterTheOldOneFadesOut()
	{
		Harness.Reset();
		AudioManager audio = StartAudio();
		AudioClip first = Resources.Load<AudioClip>("Audio/music_title");
		AudioClip second = Resources.Load<AudioClip>("Audio/music_game");
		audio.PlayMusic(first, 1);
		Harness.Run(1);

		// The old track fades out first: 0.3 s in it is still the clip, and after 1.3 s the new
		// track plays at its own volume of 0.5.
		audio.PlayMusic(second, 0.5f);
		Harness.Run(0.3f);
		Assert.Same(first, Music().clip);
		Harness.Run(1);

		Assert.Same(second, Music().clip);
		Assert.Equal(0.5f, Music().volume, 3);
	}

	[Fact]
	public void MatchEventsPlayTheCutSoundOneAtATime()
	{
		Harness.Reset();
		StartAudio();
		EventManager events = Singleton<EventManager>.Instance;

		// Both events ask for the cut sound in the same frame, yet only one effect plays.
		events.DispatchEvent(new GameEvent(GameEvent.MATCH_MADE));
		events.DispatchEvent(new GameEvent(GameEvent.MATCH_CHECK));
		Harness.Run(0.1f);
		// After a second, the first cut has finished, so a later MATCH_CHECK plays
		// sfx_diathermie_cut2 alone.
		int together = Effects().Count;
		Harness.Run(1);
		events.DispatchEvent(new GameEvent(GameEvent.MATCH_CHECK));
		Harness.Run(0.1f);

		Assert.Equal(1, together);
		Assert.Equal(new[] { "sfx_diathermie_cut2" }, Effects().Select(s => s.clip.name));
	}

	[Fact]
	public void AnEffectFilteredByDataPlaysForEqualData()
	{
		Harness.Reset();
		// The effect is registered before StartAudio with the data filter "RESET_DATA", so it
		// plays only for popup events carrying that data.
		Singleton<AudioEffectManager>.Instance.RegisterEffect(PopupEvent.OPEN_PROMPT, new AudioEffectData<AudioEffect>(AudioName.BEEP_MIN_1), "RESET_DATA");
		StartAudio();
		// A button's prompt id comes from the scene file, not from the code's own text.
		string promptId = new string("RESET_DATA".ToCharArray());

		// "QUIT" differs from the filter, so nothing plays.
		Singleton<EventManager>.Instance.DispatchEvent(new PopupEvent(PopupEvent.OPEN_PROMPT, "QUIT"));
		Harness.Run(0.1f);
		Assert.Empty(Effects());
		// A separate string instance with equal text plays the beep, so the filter compares
		// values, not references.
		Singleton<EventManager>.Instance.DispatchEvent(new PopupEvent(PopupEvent.OPEN_PROMPT, promptId));
		Harness.Run(0.1f);
		Assert.Equal(new[] { "sfx_beep3_min1" }, Effects().Select(s => s.clip.name));
	}

	[Fact]
	public void SaturationMonitorBeepsEachHeartbeatInTheToneOfTheSaturation()
	{
		Harness.Reset();
		StartAudio();
		VarManager vars = Singleton<VarManager>.Instance;
		vars.RegisterVar(new VarData<float>("ANESTHESIA_MONITOR_HEARTRATE", 60));
		vars.RegisterVar(new VarData<float>("ANESTHESIA_MONITOR_SATURATION", 100));
		new GameObject("Game").AddComponent<SaturationMonitor>();
		var beeps = new List<string>();
		var heard = new HashSet<AudioSource>();

		// At a heart rate of 60, each one-second step of 30 frames hears one new beep. Saturations
		// 100, 95, 90 and 85 give the tones min1 to min4, and 84.9 already gives min5.
		foreach (float saturation in new[] { 100f, 95f, 90f, 85f, 84.9f })
		{
			vars.SetVar("ANESTHESIA_MONITOR_SATURATION", saturation);
			for (int frame = 0; frame < 30; frame++)
			{
				Engine.Step(1 / 30f);
				// heard.Add is true only the first time a source is seen, so a beep still playing
				// across frames is collected once.
				foreach (AudioSource beep in Effects().Where(heard.Add))
					beeps.Add(beep.clip.name);
			}
		}

		Assert.Equal(new[] { "sfx_beep3_min1", "sfx_beep3_min2", "sfx_beep3_min3", "sfx_beep3_min4", "sfx_beep3_min5" }, beeps);

		// The heart stops for a while, then beats again.
		vars.SetVar("ANESTHESIA_MONITOR_HEARTRATE", 0f);
		Harness.Run(3);
		// With the heart rate at 0, no beep is playing after 3 s.
		Assert.Empty(Effects());
		vars.SetVar("ANESTHESIA_MONITOR_HEARTRATE", 60f);
		Harness.Run(1.5f);
		// When the heart beats again, the next beep comes within 1.5 s, still in the tone of the
		// last saturation, 84.9.
		Assert.Equal(new[] { "sfx_beep3_min5" }, Effects().Select(s => s.clip.name));
	}
}
