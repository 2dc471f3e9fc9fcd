/*
 * Builds the runtime game model from a loaded MainVO. It keeps the scenario and actor lists and
 * replaces placeholder outputs, actions and actors inside scenarios with the matching instances
 * from the actor tree. It also links each action back to its part, copies a fixed set of actions
 * into extra parts, and collects the outputs allowed to fluctuate. The constructor runs these
 * steps in that order, and every lookup is a linear scan that returns the first match or null.
 */
using System.Collections.Generic;

public class GameModel {
	private List<ScenarioVO> _scenarios = new List<ScenarioVO>();
	private List<ActorVO> _actors = new List<ActorVO>();
	private List<OutputVO> _fluctuatingOutputs = new List<OutputVO>();
	
	/// <summary>
	/// The lists are taken by reference, so every change below also shows in the MainVO;
	/// _AddDoubles runs after _MergeData, so a copied action keeps actorPart pointing at its source
	/// part.
	/// </summary>
	public GameModel(MainVO mainVO){
		_scenarios = mainVO.scenario;
		_actors = mainVO.actor;
		_MergeData();
		_AddDoubles();
		_InitFluctuatingOutputs();
	}
	
	/// <summary>
	/// Each cue's output becomes the first actor output of the same type, and each possibility's
	/// action becomes the first action with that id; a miss stores null.
	/// </summary>
	private void _MergeData(){
		foreach (ScenarioVO vo in _scenarios){
			foreach (CueVO cueVO in vo.cues){
				if (cueVO.output != null){
					cueVO.output = _FindOutputByType(cueVO.output.type);
				}
			}
			
			foreach (ActionPossibilityVO apVO in vo.actionPossibilities){
				if (apVO.action != null){
					apVO.action = _FindActionById(apVO.action.id);
				}
			}
			
			// relevantActors is rebuilt from FindActorById results, so an unknown id leaves a null
			// entry in the list.
			List<ActorVO> relevantActors = new List<ActorVO>();
			foreach (ActorVO actorVO in vo.relevantActors){
				relevantActors.Add(FindActorById(actorVO.id));
			}
			vo.relevantActors = relevantActors;
		}
		
		foreach (ActorVO actorVO in _actors){
			foreach (ActorPartVO partVO in actorVO.parts){
				foreach (ActionVO actionVO in partVO.actions){
					actionVO.actorPart = partVO;
				}
			}
		}
	}
	
	/// <summary>
	/// Each map names a source action by actor, part and action id, and a target part by actor and
	/// part id; two maps share source 13/45/47, so one action lands in two parts, and two others
	/// put different actions into part 20/93.
	/// </summary>
	private void _AddDoubles(){
		Dictionary<string,int> map = new Dictionary<string, int>();
		map.Add("sourceActor", 18);
		map.Add("sourcePart", 67);
		map.Add("sourceAction", 108);
		map.Add("targetActor", 21); 
		map.Add("targetPart", 91);
		_AddDoublesFromMap(map);
		
		map = new Dictionary<string, int>();
		map.Add("sourceActor", 14);
		map.Add("sourcePart", 49);
		map.Add("sourceAction", 86);
		map.Add("targetActor", 20); 
		map.Add("targetPart", 76);
		_AddDoublesFromMap(map);
		
		map = new Dictionary<string, int>();
		map.Add("sourceActor", 13);
		map.Add("sourcePart", 45);
		map.Add("sourceAction", 47);
		map.Add("targetActor", 21); 
		map.Add("targetPart", 90);
		_AddDoublesFromMap(map);
		
		map = new Dictionary<string, int>();
		map.Add("sourceActor", 13);
		map.Add("sourcePart", 45);
		map.Add("sourceAction", 47);
		map.Add("targetActor", 17); 
		map.Add("targetPart", 61);
		_AddDoublesFromMap(map);
		
		map = new Dictionary<string, int>();
		map.Add("sourceActor", 15);
		map.Add("sourcePart", 55);
		map.Add("sourceAction", 83);
		map.Add("targetActor", 16); 
		map.Add("targetPart", 58);

		_AddDoublesFromMap(map);
		
		map = new Dictionary<string, int>();
		map.Add("sourceActor", 16);
		map.Add("sourcePart", 57);
		map.Add("sourceAction", 55);
		map.Add("targetActor", 20); 
		map.Add("targetPart", 93);
		_AddDoublesFromMap(map);
		
		map = new Dictionary<string, int>();
		map.Add("sourceActor", 16);
		map.Add("sourcePart", 57);
		map.Add("sourceAction", 91);
		map.Add("targetActor", 20); 
		map.Add("targetPart", 93);
		_AddDoublesFromMap(map);
		
	}
	
	private void _AddDoublesFromMap(Dictionary<string,int> map){
		ActionVO actionVO = null;
		foreach (ActorVO actorVO in _actors){
			if (actorVO.id == map["sourceActor"]){
				foreach (ActorPartVO partVO in actorVO.parts){
					if (partVO.id == map["sourcePart"]){
						// The break leaves only this loop, so the search goes on and the last
						// matching action wins.
						foreach (ActionVO aVO in partVO.actions){
							if (aVO.id == map["sourceAction"]){
								actionVO = aVO;
								break;
							}
						}
					}
				}
			}
		}
		// The same instance, not a copy, is appended; nothing happens when no source action is
		// found.
		if (actionVO != null){
			foreach (ActorVO actorVO in _actors){
				if (actorVO.id == map["targetActor"]){
					foreach (ActorPartVO partVO in actorVO.parts){
						if (partVO.id == map["targetPart"]){
							partVO.actions.Add(actionVO);
							break;
						}
					}
				}
			}
		}
	}
	
	private void _InitFluctuatingOutputs(){
		_fluctuatingOutputs = new List<OutputVO>();
		foreach (ActorVO actorVO in _actors){
			foreach (OutputVO outputVO in actorVO.outputs){
				if (outputVO.allowFluctuation){
					_fluctuatingOutputs.Add(outputVO);
				}
			}
		}
	}
	
	private OutputVO _FindOutputByType(string type){
		foreach (ActorVO actorVO in _actors){
			foreach (OutputVO outputVO in actorVO.outputs){
				if (outputVO.type == type){
					return outputVO;
				}
			}
		}
		return null;
	}
	
	private ActionVO _FindActionById(int id){
		foreach (ActorVO actorVO in _actors){
			foreach (ActorPartVO partVO in actorVO.parts){
				foreach (ActionVO actionVO in partVO.actions){
					if (actionVO.id == id){
						return actionVO;
					}
				}
			}
		}
		return null;
	}
	
	public ActorVO FindActorById(int id){
		foreach (ActorVO actorVO in _actors){
			if (actorVO.id == id){
				return actorVO;
			}
		}
		return null;
	}
	
	public List<ScenarioVO> scenarios {get{return _scenarios;}}
	
	public List<ActorVO> actors {get{return _actors;}}
	
	public List<OutputVO> fluctuatingOutputs {get{return _fluctuatingOutputs;}}
}
