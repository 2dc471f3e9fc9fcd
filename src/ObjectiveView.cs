/*
 * Shows the current objective as a row of required block icons, a points label and a time bar
 * scaled to the objective time left. It listens on the event manager for objective start, update,
 * complete and end, for changes to the objective time var, and for surgeon speech. Start sends a
 * surgeon line and builds one block per required type; update marks matching blocks complete;
 * complete and end destroy the blocks and send an empty line. Setup is lazy, so Show and Hide also
 * work before Start.
 */
using UnityEngine;
using System.Collections;

public class ObjectiveView : MonoBehaviour {
	private TypingLabelOutput _objectiveLabelOutput;
	private GameObject _objectiveTimeBarContainer;
	private GameObject _objectiveTimeBar;
	private GameObject _blockContainer;
	private UILabel _objectivePointsLabel;
	/// <summary>
	/// Spawned block objects; replaced by a fresh list on each removal.
	/// </summary>
	private ArrayList _blocks = new ArrayList();
	private bool _initialized = false;

	private bool _objectiveActive;
	private string _objectiveText;
	
	void Start() {
		_Initialize();
	}
	
	private void _Initialize() {
		if(!_initialized) {
			// Set before the lookups and listener calls, so a nested call to _Initialize does
			// nothing.
			_initialized = true;
			_objectiveLabelOutput = WBTools.FindChildByName(gameObject, "ObjectiveLabel").GetComponent<TypingLabelOutput>();
			_objectiveTimeBarContainer = WBTools.FindChildByName(gameObject, "ObjectiveTimeBarContainer");
			_objectiveTimeBar = WBTools.FindChildByName(_objectiveTimeBarContainer, "ObjectiveTimeBar");
			_blockContainer = WBTools.FindChildByName(gameObject, "RecipeBlockContainer");
			_objectivePointsLabel = WBTools.FindChildByName(gameObject, "ObjectivePointsLabel").GetComponent<UILabel>();
			
			Singleton<EventManager>.Instance.AddEventListener(VarName.OBJECTIVE_TIME, _HandleObjectiveTimeChanged);
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.OBJECTIVE_STARTED, handleObjectiveStarted);
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.OBJECTIVE_UPDATED, handleObjectiveUpdated);
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.OBJECTIVE_COMPLETE, handleObjectiveCompleted);
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.OBJECTIVE_ENDED, handleObjectiveEnded);
			
			Singleton<EventManager>.Instance.AddEventListener("SURGEON_SPEECH", handleSurgeonTextChanged);
						
			_objectiveText = "";
			_objectivePointsLabel.text = "";
			// Sizes the time bar from the current vars instead of waiting for the first change
			// event.
			_HandleObjectiveTimeChanged();
		}
	}
	
	private void handleObjectiveStarted(BaseEvent e){
		LapcholObjective objective = (LapcholObjective)e.data;
		if(objective != null) {
			switch(objective.type){
			case "add":
				Singleton<EventManager>.Instance.DispatchEvent(new SurgeonSpeechEvent("SURGEON_SPEECH", SurgeonTextManager.PRIORITY_OBJECTIVE, LanguageManager.Gets("OBJECTIVE_ADD_TEXT")));
				// The points label shows the OBJECTIVE_POINTS var with a plus sign, e.g. 30 gives
				// "+30".
				_objectivePointsLabel.text = "+" + Singleton<VarManager>.Instance.GetVar<int>(VarName.OBJECTIVE_POINTS).ToString();
				break;
			
			case "substract":
				Singleton<EventManager>.Instance.DispatchEvent(new SurgeonSpeechEvent("SURGEON_SPEECH", SurgeonTextManager.PRIORITY_OBJECTIVE, LanguageManager.Gets("OBJECTIVE_SUBSTRACT_TEXT")));
				_objectivePointsLabel.text = "+" + Singleton<VarManager>.Instance.GetVar<int>(VarName.OBJECTIVE_POINTS).ToString();
				break;
			
			case "neutral":
				Singleton<EventManager>.Instance.DispatchEvent(new SurgeonSpeechEvent("SURGEON_SPEECH", SurgeonTextManager.PRIORITY_OBJECTIVE, LanguageManager.Gets("OBJECTIVE_NEUTRAL_TEXT")));
				_objectivePointsLabel.text = "";
				break;
			}
		}
		
		// Blocks from any previous objective are destroyed first, so a start without an end in
		// between does not stack rows.
		_RemoveBlocks();
		int i = 0;
		
		// A null payload only clears the blocks.
		if(objective != null)
		foreach(int blockType in objective.requiredBlocks){
			GameObject block = Singleton<ResourceManager>.Instance.InstantiageNGUIByName(_blockContainer, ResourceNames.UI_BLOCK_ + blockType);
			block.GetComponent<ObjectiveBlock>().blockType = blockType;
			// Blocks sit 50 units apart from the container origin: three required types give x =
			// 0, 50 and 100.
			block.transform.localPosition = new Vector3(i, 0, 0);
			i += 50;
			_blocks.Add(block);
		}
	}
	
	private void handleObjectiveUpdated(BaseEvent e){
		LapcholObjective objective = (LapcholObjective)e.data;
		// Every block whose type matches is marked, so with required types 2, 2 and matched 2,
		// both blocks of type 2 complete. Null entries are skipped because destroyed Unity objects
		// compare equal to null.
		foreach(int blockType in objective.matchedBlocks){
			foreach(GameObject block in _blocks){
				if(block != null && block.GetComponent<ObjectiveBlock>().blockType == blockType){
					block.GetComponent<ObjectiveBlock>().complete = true;
				}
			}
		}
	}
	
	private void handleObjectiveEnded(BaseEvent e){
		_RemoveBlocks();
		Singleton<EventManager>.Instance.DispatchEvent(new SurgeonSpeechEvent("SURGEON_SPEECH", SurgeonTextManager.PRIORITY_OBJECTIVE, ""));
		_objectivePointsLabel.text = "";
	}
	
	private void handleSurgeonTextChanged(BaseEvent e){
		// Blocks are hidden while the surgeon text manager holds text at cue, feedback or pause
		// priority, and shown again once none is left. Objective-priority speech from this view
		// does not hide them.
		bool enableBlocks = !Singleton<SurgeonTextManager>.Instance.HasTextOfPriority(SurgeonTextManager.PRIORITY_CUE) && !Singleton<SurgeonTextManager>.Instance.HasTextOfPriority(SurgeonTextManager.PRIORITY_FEEDBACK) && !Singleton<SurgeonTextManager>.Instance.HasTextOfPriority(SurgeonTextManager.PRIORITY_PAUSE);
		_blockContainer.SetActive(enableBlocks);
	}
	
	private void handleObjectiveCompleted(BaseEvent e){
		_RemoveBlocks();
		Singleton<EventManager>.Instance.DispatchEvent(new SurgeonSpeechEvent("SURGEON_SPEECH", SurgeonTextManager.PRIORITY_OBJECTIVE, ""));
	}
	
	private void _RemoveBlocks(){
		foreach(GameObject block in _blocks){
			Destroy(block);
		}
		// A new list replaces the old one; Destroy only takes effect at the end of the frame.
		_blocks = new ArrayList();
	}
	
	void OnDestroy() {
		// Skipped when the event manager singleton no longer exists.
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(VarName.OBJECTIVE_TIME, _HandleObjectiveTimeChanged);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.OBJECTIVE_STARTED, handleObjectiveStarted);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.OBJECTIVE_UPDATED, handleObjectiveUpdated);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.OBJECTIVE_COMPLETE, handleObjectiveCompleted);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.OBJECTIVE_ENDED, handleObjectiveEnded);
			Singleton<EventManager>.Instance.RemoveEventListener("SURGEON_SPEECH", handleSurgeonTextChanged);
		}
	}
	
	public void Show() {
		_SetVisible(true);
	}
	
	public void Hide() {
		_SetVisible(false);
	}
	
	private void _SetVisible(bool visible) {
		if(!_initialized) {
			_Initialize();
		}
		
		_objectiveLabelOutput.gameObject.SetActive(visible);
		_objectiveTimeBarContainer.SetActive(visible);
		// This turns the block container on regardless of surgeon text; the next speech event can
		// hide it again.
		_blockContainer.SetActive(visible);
		
		// Restarts typing of the stored objective text; while that text is empty, this just clears
		// the label.
		_objectiveLabelOutput.ShowText(_objectiveText);
	}
	
	private void _HandleObjectiveTimeChanged(BaseEvent evt = null) 
	{
		// Objective Time Bar
		Vector3 scale = _objectiveTimeBar.transform.localScale;
		// Bar width is the fraction of objective time left, e.g. 15 of 60 gives x scale 0.25.
		scale.x = Singleton<VarManager>.Instance.GetVar<float>(VarName.OBJECTIVE_TIME) / Singleton<VarManager>.Instance.GetVar<float>(VarName.INITIAL_OBJECTIVE_TIME);
		_objectiveTimeBar.transform.localScale = scale;
	}
}
