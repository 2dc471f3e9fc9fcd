/*
 * Shows the MULTIPLIER var in a label, such as 3 as "3x", and the MULTIPLIER_PROGRESS var as a pie
 * chart fill, each refreshed by its own var event.
 */
using UnityEngine;

public class MultiplierIndicator : MonoBehaviour {
	private UILabel _multiplierLabel;
	private PieChart _pieChart;

	// Use this for initialization
	private void Start () {
		_multiplierLabel = WBTools.FindChildByName(gameObject, "MultiplierLabel").GetComponent<UILabel>();
		_pieChart = WBTools.FindChildByName(gameObject, "PieChart").GetComponent<PieChart>();
		
		Singleton<EventManager>.Instance.AddEventListener(VarName.MULTIPLIER, _HandleMultiplierChanged);
		Singleton<EventManager>.Instance.AddEventListener(VarName.MULTIPLIER_PROGRESS, _HandleMultiplierProgressChanged);
		// Both handlers ignore the event, so these null calls apply the current values at start.
		_HandleMultiplierChanged(null);
		_HandleMultiplierProgressChanged(null);
	}
	
	private void OnDestroy() {
		if (Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(VarName.MULTIPLIER, _HandleMultiplierChanged);
			Singleton<EventManager>.Instance.RemoveEventListener(VarName.MULTIPLIER_PROGRESS, _HandleMultiplierProgressChanged);
		}
	}
	
	private void _HandleMultiplierChanged(BaseEvent evt) {
		_multiplierLabel.text = Singleton<VarManager>.Instance.GetVar<int>(VarName.MULTIPLIER) + "x";
	}
	
	private void _HandleMultiplierProgressChanged(BaseEvent evt) {
		// Passes the raw float through, so 0.5 asks the pie chart to fill half.
		_pieChart.showFractionFilled(Singleton<VarManager>.Instance.GetVar<float>(VarName.MULTIPLIER_PROGRESS));
	}
}
