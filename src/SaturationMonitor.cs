using UnityEngine;

/// <summary>
/// Plays a beep once per heartbeat, with a tone chosen from oxygen saturation.
/// </summary>
public class SaturationMonitor : MonoBehaviour {

	void Start () {
		HeartBeat();
	}
	
	void Update () {
	
	}

	private void HeartBeat() {
		// Both values are read again on every beat, so changes take effect at the next beat.
		float heartRate = Singleton<VarManager>.Instance.GetVar<float>("ANESTHESIA_MONITOR_HEARTRATE");
		float saturation = Singleton<VarManager>.Instance.GetVar<float>("ANESTHESIA_MONITOR_SATURATION");
		// Example: a heart rate of 75 gives a beat every 0.8 seconds. Without a heart rate there is
		// no beep, and the monitor looks again after a second.
		if (heartRate <= 0) {
			Invoke("HeartBeat", 1);
			return;
		}
		float monitorInterval = 60f / heartRate;

		// The next beat is scheduled before this one plays, so the loop keeps running.
		Invoke("HeartBeat",monitorInterval);

		// Only exactly 100 uses the first tone. Lower values fall through the bands of at least
		// 95, at least 90 and at least 85, and anything below that uses the last tone.
		if (saturation == 100) {
			Singleton<AudioManager>.Instance.PlayClip(AudioName.BEEP_MIN_1);
		} else if (saturation >= 95 ) {
			Singleton<AudioManager>.Instance.PlayClip(AudioName.BEEP_MIN_2);
		} else if (saturation >= 90 ) {
			Singleton<AudioManager>.Instance.PlayClip(AudioName.BEEP_MIN_3);
		} else if (saturation >= 85 ) {
			Singleton<AudioManager>.Instance.PlayClip(AudioName.BEEP_MIN_4);
		} else if (saturation < 85 ) {
			Singleton<AudioManager>.Instance.PlayClip(AudioName.BEEP_MIN_5);
		} 

	}
}
