/*
 * Starts its clip on the shared music player at Start and asks for it again on any frame the
 * player holds a different clip.
 */
using UnityEngine;

public class PlayMusic : MonoBehaviour {
	public AudioClip		music;
	public float			volume = 1;

	private void Start() {
		Singleton<AudioManager>.Instance.PlayMusic(music, volume);
	}

	private void Reset() {
		volume = 1;
	}

	private void Update() {
		if (!Singleton<AudioManager>.Instance.IsMusicPlaying(music)) {
			Singleton<AudioManager>.Instance.PlayMusic(music, volume);
		}
	}
}
