/*
 * Runs timed match objectives. ObjectiveManager switches between no objective and an active
 * LapcholObjective, which is either a forced objective or one picked at random from six built-in
 * recipes. Matches reported by MATCH_MADE events are recorded on the active objective. The owner
 * must call update each frame so that elapsed time counts OBJECTIVE_TIME down from
 * INITIAL_OBJECTIVE_TIME. Results go out as GameEvents, and Cleanup must be called to drop the
 * event listeners.
 */
using System.Collections;
using UnityEngine;

public class LapcholObjective
{
	public const string ADD = "add";
	public const string SUBSTRACT = "substract";
	public const string NEUTRAL = "neutral";

	private int[] _requiredBlocks;
	private string _type;
	private ArrayList _matchedBlocks;

	public LapcholObjective(int[] requiredBlocks, string type)
	{
		_requiredBlocks = requiredBlocks;
		_type = type;
		_matchedBlocks = new ArrayList();
	}

	public bool addMatch(int blockType)
	{
		// Only the first match of each block type is recorded; repeats return false, so no update
		// event is sent for them.
		if(_matchedBlocks.IndexOf(blockType) == -1)
		{
			_matchedBlocks.Add(blockType);
			return true;
		}

		return false;
	}

	public void reset()
	{
		_matchedBlocks = new ArrayList();
	}

	public bool evaluate()
	{
		// ADD needs every required type matched, so an empty requirement list is met at once;
		// SUBSTRACT needs any one of them; NEUTRAL and unknown types never succeed.
		switch (type)
		{
		case ADD:
		{
			foreach(int req in _requiredBlocks)
			{
				if(_matchedBlocks.IndexOf(req) == -1)
					return false;
			}

			return true;
		}
		case SUBSTRACT:
		{
			foreach(int req in _requiredBlocks)
			{
				if(_matchedBlocks.IndexOf(req) != -1)
				{
					return true;
				}
			}

			return false;
		}
		case NEUTRAL:
			return false;
		default:
			return false;
		}
	}

	public int[] requiredBlocks
	{
		get {
			return _requiredBlocks;
		}
	}

	public string type
	{
		get {
			return _type;
		}
	}

	public ArrayList matchedBlocks {
		get {
			return _matchedBlocks;
		}
	}
}

public class ObjectiveManager {

	private const float TIME_BETWEEN_OBJECTIVES = 2.0f;
	private bool _paused;
	private float _previousTime;
	private float _elapsedTime;

	public const string NO_OBJECTIVE = "noObjective";
	public const string OBJECTIVE = "objective";
	
	private ArrayList _recipes;
	private LapcholObjective _currentObjective;
	private LapcholObjective _nextObjective;

	private string _currentState;

	public ObjectiveManager() {
		_recipes = new ArrayList();
		// Recipe instances are shared across uses; endObjective resets their matches so that a
		// reused recipe starts empty.
		_recipes.Add(new LapcholObjective(new int[]{0}, LapcholObjective.ADD));
		_recipes.Add(new LapcholObjective(new int[]{1}, LapcholObjective.ADD));
		_recipes.Add(new LapcholObjective(new int[]{2}, LapcholObjective.ADD));
		_recipes.Add(new LapcholObjective(new int[]{3}, LapcholObjective.ADD));
		_recipes.Add(new LapcholObjective(new int[]{4}, LapcholObjective.ADD));
		_recipes.Add(new LapcholObjective(new int[]{0,1}, LapcholObjective.ADD));

		_previousTime = Time.time;

		// The current state starts as null, so this first switch ends nothing and only zeroes the
		// elapsed time.
		setState(NO_OBJECTIVE);

		Singleton<EventManager>.Instance.AddEventListener(GameEvent.MATCH_MADE, addMatch);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.FINISH, handleFinish);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.FORCE_OBJECTIVE, handleForceObjective);
	}
	
	public string currentState {
		get {
			return _currentState;
		}
	}

	public void Cleanup()
	{
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.MATCH_MADE, addMatch);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.FINISH, handleFinish);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.FORCE_OBJECTIVE, handleForceObjective);
		}
	}

	public void StartNextObjective()
	{
		setState(OBJECTIVE);
	}

	public void StopObjective()
	{
		setState(NO_OBJECTIVE);
	}

	public void update() 
	{
		float currentTime = Time.time;

		// Time counts only while no tutorial is active and the manager is not paused; otherwise
		// the reference time just moves forward, so the paused span is never counted later.
		if(!Singleton<TutorialManager>.Instance.hasActiveTutorial && !_paused)
			_elapsedTime += currentTime - _previousTime;
		else
			_previousTime = currentTime;

		_previousTime = currentTime;
		updateState();
	}

	public void pause()
	{
		_paused = true;
	}

	public void resume()
	{
		_paused = false;
	}

	private void handleFinish(BaseEvent e)
	{
		StopObjective();
	}

	private void handleForceObjective(BaseEvent e)
	{
		_nextObjective = (LapcholObjective)e.data;
		// If an objective is already running, setState returns early and the forced objective
		// waits in _nextObjective until the next objective starts.
		setState(OBJECTIVE);
	}

	private void addMatch(BaseEvent e)
	{
		MatchStruct matchStruct = (MatchStruct)e.data;
		// The block type is read from the first block of the match.
		int blockType = ((Block)matchStruct.blocks[0]).type;

		if(_currentObjective != null)
		{
			if(_currentObjective.addMatch(blockType))
				Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.OBJECTIVE_UPDATED, _currentObjective, null));

			if(_currentObjective.evaluate())
			{
				if(_currentObjective.type == LapcholObjective.SUBSTRACT) {
					Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.OBJECTIVE_FAILED, _currentObjective, null));
				}
				else if(_currentObjective.type == LapcholObjective.ADD) {
					Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.OBJECTIVE_COMPLETE, _currentObjective, null));
				}

				// Any success or failure here ends the objective, which resets its matches and
				// restores OBJECTIVE_TIME.
				setState(NO_OBJECTIVE);
			}
		}
	}

	private void setState(string stateName) {
		// Requests for the current state are ignored, so start and end actions run only on a real
		// change, and the end action always runs before the start action.
		if(stateName == currentState) {
			return;
		}
		
		endState(currentState);
		_currentState = stateName;
		startState(currentState);
	}
	
	private void startState(string currentState) {
		switch(_currentState) {
			case NO_OBJECTIVE:
				_elapsedTime = 0;
				break;
			case OBJECTIVE:
				startObjective();
				_elapsedTime = 0;
				break;
		}
	}
	
	private void updateState() {
		switch(_currentState) {
			case NO_OBJECTIVE:
				break;
			case OBJECTIVE:
				updateObjective();
				break;
		}
	}
	
	private void endState(string currentState) {
		switch(_currentState) {
			case NO_OBJECTIVE:
				break;
			case OBJECTIVE:
				endObjective();
				break;
		}
	}

	private void startObjective() {
		if(_nextObjective != null) {
			_currentObjective = _nextObjective;
			_nextObjective = null;
		}
		else
			_currentObjective = (LapcholObjective)_recipes[Random.Range(0, _recipes.Count)];
		
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.OBJECTIVE_STARTED, _currentObjective, null));
	}

	private void endObjective()
	{
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.OBJECTIVE_ENDED, _currentObjective, null));
		float initialObjectiveTime = Singleton<VarManager>.Instance.GetVar<float>(VarName.INITIAL_OBJECTIVE_TIME);
		Singleton<VarManager>.Instance.SetVar<float>(VarName.OBJECTIVE_TIME, initialObjectiveTime);

		if(_currentObjective != null)
		{
			_currentObjective.reset();
		}

		_currentObjective = null;
	}

	private void updateObjective() 
	{
		float initialObjectiveTime = Singleton<VarManager>.Instance.GetVar<float>(VarName.INITIAL_OBJECTIVE_TIME);
		// Example: with INITIAL_OBJECTIVE_TIME at 10 and 4 seconds elapsed, OBJECTIVE_TIME becomes
		// 6; it stays at 0 once time runs out.
		float newObjectiveTime = Mathf.Max(0, initialObjectiveTime - _elapsedTime );
		Singleton<VarManager>.Instance.SetVar<float>(VarName.OBJECTIVE_TIME, newObjectiveTime);

		// Elapsed time must strictly exceed the initial time; an ADD objective then fails, a
		// SUBSTRACT objective completes, and any other type ends without a result event.
		if(_elapsedTime > Singleton<VarManager>.Instance.GetVar<float>(VarName.INITIAL_OBJECTIVE_TIME)) {

			if(_currentObjective.type == LapcholObjective.ADD) {
				Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.OBJECTIVE_FAILED, _currentObjective, null));
			}
			if(_currentObjective.type == LapcholObjective.SUBSTRACT) {
				Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.OBJECTIVE_COMPLETE, _currentObjective, null));
			}

			setState(NO_OBJECTIVE);
		}
	}
}
