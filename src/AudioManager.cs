/*
 * Singleton that owns game audio: named effects made through registered AudioData entries, looping
 * effects tracked by name so they can be stopped, paused and resumed, and one persistent music
 * source faded with iTween. Two saved bool vars gate it: SFX_ON blocks new effects and resuming
 * loops, and MUSIC_ON sends music to zero or back to the last requested level held in
 * _musicVolume. Init registers these vars and listens for MUSIC_ON changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioManager : Singleton<AudioManager> {
	public const string MUSIC_ON = "MUSIC_ON";
	public const string SFX_ON = "SFX_ON";

	private Dictionary<string, AudioData> _audioDatas = new Dictionary<string, AudioData>();
	private Dictionary<string, AudioClipController> _loopingAudioClips = new Dictionary<string, AudioClipController>();
	
	private GameObject music;
	private AudioClip _musicFade;
	private float _musicVolume;

	/// <summary>
	/// This object and the child music source both survive scene loads, and the music source loops,
	/// so one track continues until changed or stopped.
	/// </summary>
	private void Awake() {
		DontDestroyOnLoad(transform.gameObject);
		gameObject.AddComponent<AudioSource>();
		audio.playOnAwake = false;

		music = new GameObject();
		DontDestroyOnLoad(music);
		music.name = "music";
		music.transform.parent = gameObject.transform;
		music.AddComponent<AudioSource>();
		music.audio.playOnAwake = false;
		music.audio.loop = true;
	}

	public void Init() {
		Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData<bool>(MUSIC_ON, true));
		Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData<bool>(SFX_ON, true));

		Singleton<SaveDataManager>.Instance.RegisterVar(MUSIC_ON);
		Singleton<SaveDataManager>.Instance.RegisterVar(SFX_ON);

		// Only MUSIC_ON is listened for; SFX_ON is read as each effect starts, so switching it off
		// leaves effects already playing.
		Singleton<EventManager>.Instance.AddEventListener(MUSIC_ON, _HandleMusicOnChanged);
	}

	private void OnDestroy() {
		if (Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(MUSIC_ON, _HandleMusicOnChanged);
		}
	}

	// Registers audio to the AudioManager, so if PlayClip is called with that audio,
	// it'll play.
	public void RegisterAudio(AudioData audioData) {
		_audioDatas.Add(audioData.id, audioData);
	}

	public AudioClipController PlayClip(string audioName, float delay = 0, float pitch = 1, float volume = 1) {
		if (!Singleton<VarManager>.Instance.GetVar<bool>(SFX_ON)) {
			return null;
		}

		// An unregistered name throws KeyNotFoundException; a null return means effects are off or
		// the sound is at its cap.
		var audioData = _audioDatas[audioName];
		return audioData.CreateClip(delay, pitch, volume);
	}

	/// <summary>
	/// Plays a raw clip through _CreateAudioObject, outside AudioData, so no volume scaling, cap or
	/// counting applies.
	/// </summary>
	private AudioClipController PlayClip(AudioClip clip, float delay = 0, float pitch = 1, float volume = 1) {
		if (!Singleton<VarManager>.Instance.GetVar<bool>(SFX_ON)) {
			return null;
		}

		return _CreateAudioObject(clip, delay, pitch, volume);
	}

	public AudioClipController PlayLoopingClip(string audioName, float delay = 0, float pitch = 1, float volume = 1) {
		if (!Singleton<VarManager>.Instance.GetVar<bool>(SFX_ON)) {
			return null;
		}

		// Only one loop per name: a second request while one is tracked returns null rather than
		// starting another.
		if (_loopingAudioClips.ContainsKey(audioName)) {
			return null;
		}

		var audioData = _audioDatas[audioName];
		// A null from CreateClip at the cap is still stored, blocking the name until
		// StopLoopingClip removes it.
		var clip = audioData.CreateClip(delay, pitch, volume, true);
		_loopingAudioClips[audioName] = clip;
		return clip;
	}

	public void StopLoopingClip(string audioName) {
		if (!_loopingAudioClips.ContainsKey(audioName)) {
			return;
		}

		var clip = _loopingAudioClips[audioName];
		if (clip != null) {
			// Destroying the object raises the clip's Completed from OnDestroy, which releases its
			// slot in AudioData.
			clip.audio.Stop();
			Destroy(clip.gameObject);
		}

		_loopingAudioClips.Remove(audioName);
	}

	public void PauseAllLoopingSounds() {
		foreach (var clip in _loopingAudioClips.Values) {
			if (clip != null) {
				clip.Pause();
			}
		}
	}

	public void ResumeAllLoopingSounds() {
		if (!Singleton<VarManager>.Instance.GetVar<bool>(SFX_ON)) {
			return;
		}

		foreach (var clip in _loopingAudioClips.Values) {
			if (clip != null) {
				clip.Resume();
			}
		}
	}

	private AudioClipController _CreateAudioObject(AudioClip clip, float delay = 0, float pitch = 1, float volume = 1, bool looping = false) {
		GameObject temporaryAudioHost = new GameObject();
		temporaryAudioHost.transform.parent = gameObject.transform;
		temporaryAudioHost.name = "Audio Object";
		DontDestroyOnLoad(temporaryAudioHost);
		AudioSource temporaryAudioSource = temporaryAudioHost.AddComponent<AudioSource>();
		temporaryAudioHost.audio.loop = looping;
		temporaryAudioSource.clip = clip;
		temporaryAudioSource.pitch = pitch;
		temporaryAudioSource.PlayDelayed(delay);
		temporaryAudioSource.volume = volume;

		return temporaryAudioHost.AddComponent<AudioClipController>();
	}

	public bool IsMusicPlaying(AudioClip clip) {
		return music.audio.clip == clip;
	}

	public void PlayMusic(string audioName, float volume = 1) {
		var clip = (AudioClip) Resources.Load(Singleton<ResourceManager>.Instance.GetResourceByName(audioName));
		PlayMusic(clip, volume);
	}

	public void PlayMusic(AudioClip clip, float volume = 1) {
		Hashtable musicParams = new Hashtable();
		musicParams.Add("clip", clip);
		musicParams.Add("volume", volume);

		// The same clip playing only retargets its volume over one second; a different clip fades
		// the current one out over 0.5 s before _PlayNextMusic starts it; with nothing playing it
		// starts at once.
		if (music.audio.isPlaying) {
			if (music.audio.clip == clip) {
				// iTween.Stop ends every tween on the music object, including a fade toward
				// another track, before the new volume tween starts.
				iTween.Stop(music);

				_musicVolume = volume;

				if (!Singleton<VarManager>.Instance.GetVar<bool>(MUSIC_ON)) {
					volume = 0;
				}

				Hashtable itParams = new Hashtable();
				itParams.Add("volume", volume);
				itParams.Add("time", 1);
				itParams.Add("ignoretimescale", true);
				iTween.AudioTo(music, itParams);
			} else {
				// Track is already fading to a new track.
				if (_musicFade != null && _musicFade == clip) {
					return;
				}

				_musicFade = clip;
				
				Hashtable itParams = new Hashtable();
				itParams.Add("volume", 0);
				itParams.Add("time", 0.5f);
				itParams.Add("ignoretimescale", true);
				// iTween calls _PlayNextMusic by name on this object when the fade ends, so the
				// new clip and volume travel in the musicParams Hashtable.
				itParams.Add("oncomplete", "_PlayNextMusic");
				itParams.Add("oncompletetarget", gameObject);
				itParams.Add("oncompleteparams", musicParams);
				iTween.AudioTo(music, itParams);
			}
		} else {
			_PlayNextMusic(musicParams);
		}
	}

	private void _PlayNextMusic(Hashtable musicParams) {
		_musicFade = null;

		AudioClip clip = (AudioClip) musicParams["clip"];

		float volume = (float) musicParams["volume"];
		// _musicVolume keeps the requested level even when MUSIC_ON forces 0, so unmuting can
		// restore it.
		_musicVolume = volume;

		if (!Singleton<VarManager>.Instance.GetVar<bool>(MUSIC_ON)) {
			volume = 0;
		}

		music.audio.clip = clip;
		music.audio.Play();
		music.audio.volume = 0;

		Hashtable itParams = new Hashtable();
		itParams.Add("volume", volume);
		itParams.Add("time", 0.5f);
		itParams.Add("ignoretimescale", true);
		iTween.AudioTo(music, itParams);
	}

	public void StopMusic() {
		if (music.audio.isPlaying) {
			// Zeroing _musicVolume makes an unmute or fade-in during this fade target 0.
			_musicVolume = 0;

			Hashtable itParams = new Hashtable();
			itParams.Add("volume", 0);
			itParams.Add("time", 1);
			itParams.Add("ignoretimescale", true);
			// _StopMusic runs after the one-second fade, stopping the source and clearing its clip
			// so IsMusicPlaying is false for any non-null clip.
			itParams.Add("oncomplete", "_StopMusic");
			itParams.Add("oncompletetarget", gameObject);
			iTween.AudioTo(music, itParams);
		}
	}

	private void _StopMusic() {
		music.audio.Stop();
		music.audio.clip = null;
	}

	public float musicTime {
		get {
			return music.audio.time;
		}
	}

	/// <summary>
	/// Unlike StopMusic, this leaves _musicVolume as it was, so UnMuteMusic can return to it.
	/// </summary>
	public void MuteMusic(float time) {
		if (music.audio.isPlaying) {
			Hashtable itParams = new Hashtable();
			itParams.Add("volume", 0);
			itParams.Add("time", time);
			itParams.Add("ignoretimescale", true);
			iTween.AudioTo(music, itParams);
		}
	}

	public void UnMuteMusic(float time) {
		if (music.audio.isPlaying) {
			Hashtable itParams = new Hashtable();
			// With MUSIC_ON false the target is 0, so unmuting cannot make music audible while
			// music is switched off.
			itParams.Add("volume", Singleton<VarManager>.Instance.GetVar<bool>(MUSIC_ON)? _musicVolume : 0);
			itParams.Add("time", time);
			itParams.Add("ignoretimescale", true);
			iTween.AudioTo(music, itParams);
		}
	}

	/// <summary>
	/// Chains two tweens: first to targetVolume over timeOut after delayOut, then _FadeMusicIn back
	/// to the remembered level; the Vector2 carries timeIn and delayIn through oncompleteparams.
	/// </summary>
	public void FadeMusicOutAndIn(float targetVolume, float timeOut, float timeIn, float delayOut = 0, float delayIn = 0) {
		if (music.audio.isPlaying) {
			Hashtable itParamsOut = new Hashtable();
			itParamsOut.Add("volume", targetVolume);
			itParamsOut.Add("time", timeOut);
			itParamsOut.Add("delay", delayOut);
			itParamsOut.Add("ignoretimescale", true);
			itParamsOut.Add("oncomplete", "_FadeMusicIn");
			itParamsOut.Add("oncompletetarget", gameObject);
			itParamsOut.Add("oncompleteparams", new Vector2(timeIn, delayIn));

			iTween.AudioTo(music, itParamsOut);
		}	
	}

	private void _FadeMusicIn(Vector2 timeAndDelay) {
		if (music.audio.isPlaying) {
			Hashtable itParamsIn = new Hashtable();
			itParamsIn.Add("volume", Singleton<VarManager>.Instance.GetVar<bool>(MUSIC_ON)? _musicVolume : 0);
			itParamsIn.Add("time", timeAndDelay.x);
			itParamsIn.Add("delay", timeAndDelay.y);
			itParamsIn.Add("ignoretimescale", true);

			iTween.AudioTo(music, itParamsIn);	
		}
	}

	private void _HandleMusicOnChanged(BaseEvent evt) {
		if (Singleton<VarManager>.Instance.GetVar<bool>(MUSIC_ON)) {
			Singleton<AudioManager>.Instance.UnMuteMusic(.3f);
		} else {
			Singleton<AudioManager>.Instance.MuteMusic(.3f);
		}
	}
}
