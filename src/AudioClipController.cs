/*
 * Lives on a one-shot audio object, supporting pause and resume and a three-second fade to
 * silence, and destroys its object, raising Completed, once the source stops while not paused.
 */
using UnityEngine;
using System.Collections;

public class AudioClipController : MonoBehaviour {
	private bool _paused;

	public void Resume() {
		if (_paused) {
			_paused = false;
			audio.Play();
		}
	}

	public void Pause() {
		if (!_paused) {
			_paused = true;
			audio.Pause();
		}
	}

	public void FadeOut() {
		// iTween calls _HandleFadeOutUpdate by name on each step with the current volume.
		Hashtable iTweenParams = iTween.Hash("from", audio.volume, "to", 0, "time", 3, "onupdate", "_HandleFadeOutUpdate");
		iTween.ValueTo(gameObject, iTweenParams);
	}

	private void _HandleFadeOutUpdate(float value) {
		audio.volume = value;
	}

	private void Update() {
		if (!gameObject.audio.isPlaying && !_paused) {
			_Complete();
		}
	}

	private void _Complete() {
		if (Completed != null) {
			Completed(this);
			// Clearing the handlers keeps OnDestroy, which runs after Destroy, from raising
			// Completed a second time.
			Completed = null;
		}

		Destroy(gameObject);
	}

	// A clip destroyed before it ended, such as a stopped loop, completes as it goes.
	private void OnDestroy() {
		if (Completed != null) {
			Completed(this);
		}
	}

	public event System.Action<AudioClipController> Completed;
}
