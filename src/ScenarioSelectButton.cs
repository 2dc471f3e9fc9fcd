/*
 * Labels a scenario button as number, dot, sub-number and name; e.g. 2, 3 and "Intro" give "2.3
 * Intro".
 */
using UnityEngine;

public class ScenarioSelectButton : MonoBehaviour {
	public ScenarioSelectButton() {
		
	}
	
	public void SetScenario(ScenarioVO scenario) {
		WBTools.FindChildByName(gameObject, "ScenarioTitleText").GetComponent<UILabel>().text = scenario.number + "." + scenario.subNumber + " " + scenario.name;
	}
}
