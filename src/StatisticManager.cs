using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records the registered events as statistics of their group into one session per game, from
/// START_GAME until the game ends, is over or is quit, and hands that session to the
/// StatisticsService.
/// </summary>
public class StatisticManager : Singleton<StatisticManager>
{
	//=============================================================================
	// Vars
	//=============================================================================

	static readonly DateTime _EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	bool _inited;
	// Event name -> the statistic of its group.
	Dictionary<string, Func<BaseEvent, StatisticVO>> _statisticByEvent = new Dictionary<string, Func<BaseEvent, StatisticVO>>();
	StatisticSessionVO _session;
	float _sessionStartTime;
	// A game-over session waits for the board's last collapse, whose matches still score.
	StatisticSessionVO _gameOverSession;
	Game _collapsingGame;

	//=============================================================================
	// Public Functions
	//=============================================================================

	public StatisticManager()
	{
	}

	public void RegisterStatistic(string eventName)
	{
		_statisticByEvent[eventName] = _CreateStatistic;
	}

	public void RegisterComplicationStatistic(string eventName)
	{
		RegisterStatistic(eventName);
	}

	public void RegisterActionStatistic(string eventName)
	{
		_statisticByEvent[eventName] = _CreateActionStatistic;
	}

	public void RegisterTowerStatistic(string eventName)
	{
		RegisterStatistic(eventName);
	}

	public void RegisterActorStatistic(string eventName)
	{
		_statisticByEvent[eventName] = _CreateActorStatistic;
	}

	public void RegisterObjectiveStatistic(string eventName)
	{
		_statisticByEvent[eventName] = _CreateObjectiveStatistic;
	}

	/// <summary>
	/// Listens to every event registered so far and to the start and ends of a game.
	/// </summary>
	public void Init()
	{
		if(_inited)
			return;

		_inited = true;

		foreach(string eventName in _statisticByEvent.Keys)
			Singleton<EventManager>.Instance.AddEventListener(eventName, _HandleStatisticEvent);

		Singleton<EventManager>.Instance.AddEventListener(GameEvent.START_GAME,	_HandleGameStarted);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.END_GAME,	_HandleGameEnded);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.GAME_OVER,	_HandleGameEnded);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.QUIT_GAME,	_HandleGameEnded);
	}

	void OnDestroy()
	{
		if(_inited && Singleton<EventManager>.exists)
		{
			foreach(string eventName in _statisticByEvent.Keys)
				Singleton<EventManager>.Instance.RemoveEventListener(eventName, _HandleStatisticEvent);

			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.START_GAME,	_HandleGameStarted);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.END_GAME,	_HandleGameEnded);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.GAME_OVER,	_HandleGameEnded);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.QUIT_GAME,	_HandleGameEnded);
		}
	}

	//=============================================================================
	// Private Functions
	//=============================================================================

	StatisticVO _CreateStatistic(BaseEvent evt)
	{
		return new StatisticVO();
	}

	StatisticVO _CreateActionStatistic(BaseEvent evt)
	{
		ActionVO action = evt.data as ActionVO;
		if(action == null || action.actorPart == null)
			return new ActionStatisticVO();

		return new ActionStatisticVO(action.actorPart.actorName, action.actorPart.name, action.name);
	}

	StatisticVO _CreateActorStatistic(BaseEvent evt)
	{
		ActorVO actor = evt.data as ActorVO;
		return new ActorStatisticVO(actor != null ? actor.type : null);
	}

	StatisticVO _CreateObjectiveStatistic(BaseEvent evt)
	{
		LapcholObjective objective = evt.data as LapcholObjective;
		return new ObjectiveStatisticVO(objective != null ? objective.type : null);
	}

	//=============================================================================
	// Event Handlers
	//=============================================================================

	void _HandleGameStarted(BaseEvent evt)
	{
		_session = new StatisticSessionVO();
		_session.startTime = DateTime.UtcNow;
		_session.versionNumber = Singleton<SettingsManager>.Instance.versionNumber;
		// The level played: END_GAME comes after the score screen has added the experience.
		_session.currentLevel = Singleton<VarManager>.Instance.GetVar<int>(VarName.LEVEL);
		_sessionStartTime = Time.time;
	}

	/// <summary>
	/// Outside a game nothing is recorded. The statistic an event carries (START_SCENARIO) is used
	/// as is; its type, when set (START_COMPLICATION), is kept.
	/// </summary>
	void _HandleStatisticEvent(BaseEvent evt)
	{
		if(_session == null)
			return;

		GameEvent gameEvent = evt as GameEvent;
		StatisticVO statistic = gameEvent != null && gameEvent.statistic != null ? gameEvent.statistic : _statisticByEvent[evt.type](evt);

		if(string.IsNullOrEmpty(statistic.type))
			statistic.type = evt.type;

		// END_SCENARIO comes after the scenario manager has let go of its scenario, so the event's
		// own scenario goes first.
		ScenarioVO scenario = evt.data as ScenarioVO;
		if(scenario == null)
			scenario = Singleton<ScenarioManager>.Instance.currentScenario;
		if(scenario != null)
		{
			statistic.scenarioId = scenario.id;
			statistic.scenarioName = scenario.name;
		}

		statistic.timestamp = (int)(DateTime.UtcNow - _EPOCH).TotalSeconds;
		_session.statistics.Add(statistic);
	}

	void _HandleGameEnded(BaseEvent evt)
	{
		if(_session == null)
			return;

		StatisticSessionVO session = _session;
		_session = null;

		session.endTime = DateTime.UtcNow;
		session.timePlayed = Mathf.RoundToInt(Time.time - _sessionStartTime);
		session.endType = evt.type;

		Game game = evt.type == GameEvent.GAME_OVER ? FindObjectOfType<Game>() : null;
		if(game != null && game.busy)
		{
			_gameOverSession = session;
			_collapsingGame = game;
			game.collapseDone += _HandleGameOverCollapseDone;
			return;
		}

		_RegisterSession(session);
	}

	void _HandleGameOverCollapseDone()
	{
		_collapsingGame.collapseDone -= _HandleGameOverCollapseDone;
		_RegisterSession(_gameOverSession);
	}

	// A game that quits during that collapse keeps its session.
	void OnApplicationQuit()
	{
		if(_gameOverSession != null)
			_RegisterSession(_gameOverSession);
	}

	void _RegisterSession(StatisticSessionVO session)
	{
		_gameOverSession = null;
		session.score = Singleton<VarManager>.Instance.GetVar<int>(VarName.SCORE);
		Singleton<StatisticsService>.Instance.RegisterSession(session);
	}
}
