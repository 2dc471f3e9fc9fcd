/*
 * Describes one named sound: registers its resource path under the name, keeps a base volume and
 * pitch, and creates playing clip objects while counting live ones against an optional cap.
 */
using UnityEngine;

public class AudioData : DataItem {
	private float			_volume;
	private float			_pitch;
	private int				_maxConcurrent;
	private int				_clipsPlaying;

	/// <summary>
	/// A negative maxConcurrentIn, the default, means no cap.
	/// </summary>
	public AudioData(string audioName, string resourcePathIn, float volumeIn = 1, float pitchIn = 1, int maxConcurrentIn = -1) : base(audioName) {
		Singleton<ResourceManager>.Instance.RegisterResource(audioName, resourcePathIn);
		
		_volume				= volumeIn;
		_pitch				= pitchIn;
		_maxConcurrent		= maxConcurrentIn;
	}

	public AudioClipController CreateClip(float delay = 0, float pitch = 1, float volume = 1, bool looping = false) {
		// At the cap no object is made and null is returned; with a cap of 2, a third call before
		// either clip completes returns null.
		if (_maxConcurrent < 0 || _clipsPlaying < _maxConcurrent) {
			var clip = (AudioClip) Resources.Load(Singleton<ResourceManager>.Instance.GetResourceByName(id));

			var audioGameObject = new GameObject();
			audioGameObject.transform.parent = Singleton<AudioManager>.Instance.gameObject.transform;
			audioGameObject.name = "Audio Object";
			Object.DontDestroyOnLoad(audioGameObject);
			AudioSource audioSource = audioGameObject.AddComponent<AudioSource>();
			audioGameObject.audio.loop = looping;
			audioSource.clip = clip;
			// Per-call pitch and volume scale the stored ones: base volume 0.5 and call volume 0.8
			// give 0.4.
			audioSource.pitch = _pitch * pitch;
			audioSource.PlayDelayed(delay);
			audioSource.volume = _volume * volume;
			AudioClipController audioClipController = audioGameObject.AddComponent<AudioClipController>();
			// The count is decremented through Completed, which a clip also raises when it is
			// destroyed before it ends.
			audioClipController.Completed += _OnClipCompleted;

			_clipsPlaying++;
			
			return audioClipController;
		}

		return null;
	}

	private void _OnClipCompleted(AudioClipController audioClipController) {
		// Runs once per clip, from _Complete or from OnDestroy on early destruction, freeing one
		// slot under the cap.
		audioClipController.Completed -= _OnClipCompleted;
		_clipsPlaying--;
	}
}
