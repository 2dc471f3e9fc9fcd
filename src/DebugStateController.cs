/*
 * Debug state that switches DEBUG_MODE on, lets the player pick the next scenario and jump to any
 * level, and moves to the game state on NEXT. Enable subscribes to NEXT and Disable unsubscribes.
 * In _OnStateLoaded the controller finds its labels and containers by name and fills two grids:
 * one button for each active scenario and one for each level. Each button carries its scenario or
 * level as data, which the click handlers cast back to update the scenario manager or the
 * experience var and refresh the matching label.
 */
using UnityEngine;

public class DebugStateController : LapCholStateController
{

  UILabel _scenarioLabel;
  UILabel _levelLabel;

  public DebugStateController()
  {
  }

  void Awake()
  {
    _stateName = StateNames.DEBUG;
  }

  public override void Enable(string prevStateName, object data = null)
  {
    base.Enable(prevStateName, data);
    // Disable does not set DEBUG_MODE back to false, so it stays on after leaving this state.
    Singleton<VarManager>.Instance.SetVar<bool>(VarName.DEBUG_MODE, true);

    Singleton<EventManager>.Instance.AddEventListener(GameEvent.NEXT, _HandleNext);
  }

  public override void Disable(string prevStateName)
  {
    // Unsubscribes only while the EventManager singleton still exists, so disabling during
    // teardown does not touch Instance.
    if (Singleton<EventManager>.exists)
    {
      Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.NEXT, _HandleNext);
    }
  }

  void _HandleNext(BaseEvent e)
  {
    Singleton<StateManager>.Instance.ChangeState(StateNames.GAME);
  }

  protected override void _OnStateLoaded()
  {
    _scenarioLabel = GameObject.Find("ScenarioLabel").GetComponent<UILabel>();
    _levelLabel = GameObject.Find("LevelLabel").GetComponent<UILabel>();
    // Shows the current virtual level 1-based without a prefix: index 0 displays as "1". The click
    // handler later writes "Level: N" instead.
    _levelLabel.text = (Singleton<LevelManager>.Instance.virtualCurrentLevel.index + 1).ToString();
    _AddScenarioButtons();
    _AddLevelButtons();
  }


  void _AddScenarioButtons()
  {
    GameObject scenarioButtonsContainer = GameObject.Find("ScenarioButtonsContainer");
    UIGrid scenarioUIGrid = scenarioButtonsContainer.AddComponent<UIGrid>();
    // Cells are 91 units, at most 7 per line, so 10 active scenarios fill one line of 7 and a
    // second line of 3.
    scenarioUIGrid.cellWidth = 91;
    scenarioUIGrid.cellHeight = 91;
    scenarioUIGrid.maxPerLine = 7;
    foreach (ScenarioVO scenario in Singleton<GameManager>.Instance.model.scenarios)
    {
      // Inactive scenarios get no button at all.
      if (scenario.active)
      {
        // The prefab path is registered under this key in InitResourcesCommand; NGUITools.AddChild
        // instantiates the loaded prefab under the grid container.
        string scenarioSelectButtonResource = Singleton<ResourceManager>.Instance.GetResourceByName(ResourceNames.SCENARIO_SELECT_BUTTON);
        GameObject scenarioButton = NGUITools.AddChild(scenarioButtonsContainer, Resources.Load(scenarioSelectButtonResource, typeof(GameObject)) as GameObject);
        scenarioButton.GetComponent<ScenarioSelectButton>().SetScenario(scenario);
        UIDelegateButton uiDelegateButton = scenarioButton.GetComponent<UIDelegateButton>();
        // The scenario stored here is what _HandleScenarioClicked receives as its data argument
        // when the button is released.
        uiDelegateButton.SetData(scenario);
        uiDelegateButton.Release += _HandleScenarioClicked;
      }
    }
  }

  void _AddLevelButtons()
  {
    GameObject levelButtonsContainer = GameObject.Find("LevelButtonsContainer");
    UIGrid uiGrid = levelButtonsContainer.AddComponent<UIGrid>();
    // Level cells are 76 units, 7 per line, so the eight levels from InitlevelsCommand take one
    // full line and one button on the next.
    uiGrid.cellWidth = 76;
    uiGrid.cellHeight = 76;
    uiGrid.maxPerLine = 7;
    foreach (Level level in Singleton<LevelManager>.Instance.levels)
    {
      string levelSelectButtonResource = Singleton<ResourceManager>.Instance.GetResourceByName(ResourceNames.LEVEL_SELECT_BUTTON);
      GameObject levelButton = NGUITools.AddChild(levelButtonsContainer, Resources.Load(levelSelectButtonResource, typeof(GameObject)) as GameObject);
      levelButton.GetComponentInChildren<UILabel>().text = (level.index + 1).ToString();
      UIDelegateButton uiDelegateButton = levelButton.GetComponent<UIDelegateButton>();
      uiDelegateButton.SetData(level);
      uiDelegateButton.Release += _HandleLevelClicked;
    }
  }

  void _HandleScenarioClicked(object data)
  {
    ScenarioVO scenario = data as ScenarioVO;
    Singleton<ScenarioManager>.Instance.SetNextScenario(scenario);
    _scenarioLabel.text = "Scenario: " + scenario.name;
  }

  void _HandleLevelClicked(object data)
  {
    Level level = data as Level;
    // A level is chosen by setting EXPERIENCE to its experienceNeeded, not by setting a level var
    // directly. The label is 1-based, so index 3 gives "Level: 4".
    Singleton<VarManager>.Instance.SetVar<int>(VarName.EXPERIENCE, level.experienceNeeded);
    _levelLabel.text = "Level: " + (level.index + 1).ToString();
  }
}
