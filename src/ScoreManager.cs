/*
 * Awards points for ABCDE_CORRECT, WIN_SCENARIO, OBJECTIVE_COMPLETE and MINIGAME_SCORE events.
 * Init maps each event type to a base value, registers a per-event score var and subscribes
 * handlePoints to the event. handlePoints adds the points to that var and to the total SCORE.
 * While the GAME substate is enabled, it also spawns a ScoreFeedback label whose place and color
 * depend on the event type. Tutorial scenarios score nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreManager : Singleton<ScoreManager>
{
	//=============================================================================
	// Vars
	//=============================================================================

	bool _inited;
	bool _showScoreFeedback = true;
	Dictionary<string, int> _points;
	Dictionary<int, Color> _colorByType;
	Color _defaultColor;

	//=============================================================================
	// Public Functions
	//=============================================================================

	public ScoreManager()
	{
	}

	void Start()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void Init()
	{
		// A repeated Init returns early, which also keeps addPoints from adding a duplicate key,
		// since Dictionary.Add throws on one.
		if(_inited)
			return;

		_inited = true;
		_points = new Dictionary<string, int>();
		
		Singleton<EventManager>.Instance.AddEventListener(GameStateNames.GAME + ControllerEvent.ENABLE,
			_HandleGameSubstateEnabled);
		Singleton<EventManager>.Instance.AddEventListener(GameStateNames.GAME + ControllerEvent.DISABLE,
														  _HandleGameSubstateDisabled);

		_colorByType = new Dictionary<int, Color>();
		_colorByType.Add(0,new Color(0.36078431372549f, 0.58431372549020f, 0.92549019607843f));// Blue
		_colorByType.Add(1, new Color(0.83529411764706f, 0.25098039215686f, 0.40392156862745f));// Red
		_colorByType.Add(2, new Color(0.92156862745098f, 0.67450980392157f, 0.29411764705882f));// Yellow
		_colorByType.Add(3,new Color(0.25490196078431f, 0.66274509803922f, 0.40000000000000f));// Green
		_colorByType.Add(4, new Color(0.68627450980392f, 0.28627450980392f, 0.51764705882353f));// Purple

		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>(GameEvent.ABCDE_CORRECT + VarName.SCORE, 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>(GameEvent.WIN_SCENARIO + VarName.SCORE, 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>(GameEvent.OBJECTIVE_COMPLETE + VarName.SCORE, 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>(GameEvent.MINIGAME_SCORE + VarName.SCORE, 0));

		addPoints(GameEvent.ABCDE_CORRECT, 5000);
		addPoints(GameEvent.WIN_SCENARIO, 5000);
		// The objective reward is read from OBJECTIVE_POINTS once, at Init; later changes to that
		// var are not picked up.
		addPoints(GameEvent.OBJECTIVE_COMPLETE, Singleton<VarManager>.Instance.GetVar<int>(VarName.OBJECTIVE_POINTS));
		addPoints(GameEvent.MINIGAME_SCORE, 100);
	}

	void OnDestroy()
	{
		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameStateNames.GAME + ControllerEvent.ENABLE,
				_HandleGameSubstateEnabled);
			Singleton<EventManager>.Instance.RemoveEventListener(GameStateNames.GAME + ControllerEvent.DISABLE,
																 _HandleGameSubstateDisabled);
		}
	}

	//=============================================================================
	// Private Functions
	//=============================================================================

	public void ResetScores()
	{
		// Zeroes each per-event score registered in Init, as well as the total.
		foreach(string id in _points.Keys)
		{
			Singleton<VarManager>.Instance.SetVar<int>(id + VarName.SCORE, 0);
		}
		
		Singleton<VarManager>.Instance.SetVar<int>(VarName.SCORE, 0);
	}

	void addPoints(string id, int points) {
		_points.Add(id, points);
		Singleton<EventManager>.Instance.AddEventListener(id, handlePoints);
	}

	void handlePoints(BaseEvent e) {
		Camera gamecam = GameObject.Find("GameCamera").camera;
		Camera uicam = GameObject.Find("UICamera").camera;
		// The event type is the key into the table that addPoints fills.
		int points = _points[e.type];
		Vector3 pos = new Vector3(3, 3);
		Color color = new Color(0.90980392156863f, 0.90196078431373f, 0.81176470588235f);
		Color effectColor = new Color(0.10588235294118f, 0.15294117647059f, 0.24705882352941f);
		float posYDiff = 100;

		if(e.type == GameEvent.MINIGAME_SCORE)
		{
			MatchStruct matchStruct = (MatchStruct)e.data;
			
			// Matches of more than three blocks replace the base 100 with 250 per extra block.
			// Example: 5 blocks give 500, which becomes 1500 at multiplier 3, while a 3-block
			// match at multiplier 3 gives 300.
			if(matchStruct.blocks.Count > 3)
				points = (matchStruct.blocks.Count - 3) * 250;

			pos = new Vector3();
			foreach(Block block in matchStruct.blocks)
				pos += block.transform.position;
			// Averages the block positions, then maps the result from the game camera through
			// screen space into the UI camera's world space.
			pos.Scale(new Vector3(1f/matchStruct.blocks.Count, 1f/matchStruct.blocks.Count, 1f/matchStruct.blocks.Count));
			pos = uicam.ScreenToWorldPoint(gamecam.WorldToScreenPoint(pos));
			int blockType = ((Block)matchStruct.blocks[0]).type;

			// Known block types tint the label with their color and give it a white effect color;
			// other types keep the default colors.
			if(_colorByType.ContainsKey(blockType))
			{
				color = _colorByType[blockType];
				effectColor = new Color(1,1,1)
;			}
			points *= Singleton<VarManager>.Instance.GetVar<int>(VarName.MULTIPLIER);
		}
		if(e.type == GameEvent.OBJECTIVE_COMPLETE)
		{
			GameObject pointsLabel = GameObject.Find("ObjectivePointsLabel");
			// Without this label the feedback keeps the default position and the default rise of
			// 100.
			if (pointsLabel != null)
			{
				pos = pointsLabel.transform.TransformPoint(new Vector3(-80, -20));
				posYDiff = 50;
			}
		}

		// No points for tutorial scenario
		bool scenarioIsTutorial = false;
		// Scenario events carry a ScenarioVO in their data; a tutorial scenario gets neither score
		// nor feedback.
		if(e.type == GameEvent.WIN_SCENARIO || e.type == GameEvent.ABCDE_CORRECT)
		{
			ScenarioVO scenario = (ScenarioVO)e.data;
			if(scenario.tutorial)
				scenarioIsTutorial = true;
		}

		if(!scenarioIsTutorial)
		{
			Singleton<VarManager>.Instance.AddToVar<int>(e.type + VarName.SCORE, points);
			Singleton<VarManager>.Instance.AddToVar<int>(VarName.SCORE, points);
		}

		if(_showScoreFeedback && !scenarioIsTutorial)
		{
			// Flattens the position onto z 0 before placing the label under the UI Root.
			pos.z = 0;
			string scoreString = Singleton<ResourceManager>.Instance.GetResourceByName(ResourceNames.SCORE_FEEDBACK);
			GameObject scoreFeedback = NGUITools.AddChild(GameObject.Find("UI Root"),
				(GameObject)Resources.Load(scoreString, typeof(GameObject)));
			scoreFeedback.transform.position = pos;
			// The label shows the final awarded points, after any block-count and multiplier
			// changes.
			scoreFeedback.GetComponent<UILabel>().text = "+"+points;
			scoreFeedback.GetComponent<UILabel>().color = color;
			scoreFeedback.GetComponent<UILabel>().effectColor = effectColor;
			scoreFeedback.GetComponent<ScoreFeedback>().Init(posYDiff);
		}
	}

	//=============================================================================
	// Event Handlers
	//=============================================================================

	void _HandleGameSubstateEnabled(BaseEvent e)
	{
		_showScoreFeedback = true;
	}
	
	void _HandleGameSubstateDisabled(BaseEvent e)
	{
		_showScoreFeedback = false;
	}
}
