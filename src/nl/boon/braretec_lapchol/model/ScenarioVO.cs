/*
 * Scenario with numbering, difficulty, flags, action possibilities, cues and relevant actors;
 * GameModel replaces the output, action and actor references inside with shared instances from the
 * actor tree.
 */
using System.Collections.Generic;

public class ScenarioVO : BaseVO
{
	public int number = 1;
	public int subNumber;
	public int difficulty;
	
	public string explanation;
	
	public bool isComplication;
	public bool onlyAtStart;
	public bool tutorial;
	
	public List<ActionPossibilityVO> actionPossibilities = new List<ActionPossibilityVO>();
	
	public List<CueVO> cues = new List<CueVO>();
	public List<ActorVO> relevantActors = new List<ActorVO>();
	public bool active = true;
	
	public ScenarioVO(){
		_explicitType = "nl.boon.braretec_lapchol.model.ScenarioVO";
	}
	
	public const int STATUS_INCORRECT = -1;
	public const int STATUS_NEW = 0;
	public const int STATUS_CORRECT = 1;
}
