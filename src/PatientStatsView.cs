/*
 * Shows the patient monitor readings: blood pressure, saturation, heart rate and breath frequency.
 * Start finds the four labels, listens for change events named after each output var, and fills
 * every label once from the current values. Each handler ignores the event payload and re-reads
 * the var manager, so every handler also runs with no event.
 */
using UnityEngine;

public class PatientStatsView : MonoBehaviour {
	private UILabel _bloodPressureLabel;
	private UILabel _saturationLabel;
	private UILabel _heartRateLabel;
	private UILabel _breathFrequencyLabel;
	
	// Use this for initialization
	void Start () {
		_bloodPressureLabel = WBTools.FindChildByName(gameObject, "BloodPressureLabel").GetComponent<UILabel>();
		_saturationLabel = WBTools.FindChildByName(gameObject, "SaturationLabel").GetComponent<UILabel>();
		_heartRateLabel = WBTools.FindChildByName(gameObject, "HeartRateLabel").GetComponent<UILabel>();
		_breathFrequencyLabel = WBTools.FindChildByName(gameObject, "BreathFrequencyLabel").GetComponent<UILabel>();
		
		Singleton<EventManager>.Instance.AddEventListener(OutputNames.ANESTHESIA_MONITOR_BLOOD_PRESSURE_LOW, _HandleBloodPressureChanged);
		// Both blood pressure vars feed one label, so a change to either re-renders the pair.
		Singleton<EventManager>.Instance.AddEventListener(OutputNames.ANESTHESIA_MONITOR_BLOOD_PRESSURE_HIGH, _HandleBloodPressureChanged);
		Singleton<EventManager>.Instance.AddEventListener(OutputNames.ANESTHESIA_MONITOR_SATURATION, _HandleSaturationChanged);
		Singleton<EventManager>.Instance.AddEventListener(OutputNames.ANESTHESIA_MONITOR_HEARTRATE, _HandleHeartRateChanged);
		Singleton<EventManager>.Instance.AddEventListener(OutputNames.ANESTHESIA_BREATH_FREQUENCY, _HandleBreathFrequencyChanged);
		
		// Initial fill with the current var values, so the labels are right before the first
		// change event arrives. The handlers' optional event parameter allows these direct calls.
		_HandleBloodPressureChanged();
		_HandleSaturationChanged();
		_HandleHeartRateChanged();
		_HandleBreathFrequencyChanged();
	}
	
	void OnDestroy() {
		// Listeners are removed only while the event manager singleton still exists.
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(OutputNames.ANESTHESIA_MONITOR_BLOOD_PRESSURE_LOW, _HandleBloodPressureChanged);
			Singleton<EventManager>.Instance.RemoveEventListener(OutputNames.ANESTHESIA_MONITOR_BLOOD_PRESSURE_HIGH, _HandleBloodPressureChanged);
			Singleton<EventManager>.Instance.RemoveEventListener(OutputNames.ANESTHESIA_MONITOR_SATURATION, _HandleSaturationChanged);
			Singleton<EventManager>.Instance.RemoveEventListener(OutputNames.ANESTHESIA_MONITOR_HEARTRATE, _HandleHeartRateChanged);
			Singleton<EventManager>.Instance.RemoveEventListener(OutputNames.ANESTHESIA_BREATH_FREQUENCY, _HandleBreathFrequencyChanged);
		}
	}
	
	private void _HandleBloodPressureChanged(BaseEvent evt = null) {
		float bloodPressureLow = Singleton<VarManager>.Instance.GetVar<float>(OutputNames.ANESTHESIA_MONITOR_BLOOD_PRESSURE_LOW);
		float bloodPressureHigh = Singleton<VarManager>.Instance.GetVar<float>(OutputNames.ANESTHESIA_MONITOR_BLOOD_PRESSURE_HIGH);
		
		// Mathf.Round rounds halves to the even integer, so 72.5 shows as 72 and 73.5 as 74.
		bloodPressureLow = Mathf.Round(bloodPressureLow);
		bloodPressureHigh = Mathf.Round(bloodPressureHigh);

		// The low value comes first: 79.6 and 120.2 give "80/120".
		_bloodPressureLabel.text = bloodPressureLow.ToString() + "/" + bloodPressureHigh.ToString();
	}
	
	private void _HandleSaturationChanged(BaseEvent evt = null) {
		float saturationOut = Singleton<VarManager>.Instance.GetVar<float>(OutputNames.ANESTHESIA_MONITOR_SATURATION);
		// Saturation, heart rate and breath frequency are each rounded and shown with no unit.
		saturationOut = Mathf.Round(saturationOut);
		_saturationLabel.text = saturationOut.ToString();
	}
	
	private void _HandleHeartRateChanged(BaseEvent evt = null) {
		float heartRateOut = Singleton<VarManager>.Instance.GetVar<float>(OutputNames.ANESTHESIA_MONITOR_HEARTRATE);
		heartRateOut = Mathf.Round(heartRateOut);
		_heartRateLabel.text = heartRateOut.ToString();
	}
	
	private void _HandleBreathFrequencyChanged(BaseEvent evt = null) {
		float breathFrequencyOut = Singleton<VarManager>.Instance.GetVar<float>(OutputNames.ANESTHESIA_BREATH_FREQUENCY);
		breathFrequencyOut = Mathf.Round(breathFrequencyOut);
		_breathFrequencyLabel.text = breathFrequencyOut.ToString();
	}
}
