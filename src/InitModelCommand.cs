/*
 * Loads the game model from the JSON text asset Model/model, converts the first entry of its
 * objects array into a MainVO and installs a GameModel built from it on GameManager.
 */
using UnityEngine;
using System.Collections;

public class InitModelCommand : AbstractCommand
{
	public InitModelCommand() 
		:base(null, null)
	{
		
	}
	
	/** @Override */
	public override void Execute()
	{
		TextAsset jsonTextAsset = (TextAsset) Resources.Load ("Model/model", typeof(TextAsset));
		if (jsonTextAsset != null) {
			Hashtable hash = (Hashtable) MiniJSON.jsonDecode(jsonTextAsset.text);
			ArrayList objects = (ArrayList) hash ["objects"];
			MainVO vo = (MainVO) JsonUtil.FromJson ((Hashtable) objects [0]);

			Singleton<GameManager>.Instance.model = new GameModel(vo);
		} else {
			// A missing asset only logs, leaving GameManager's model as it was.
			Debug.Log ("Model data could not be loaded from file!");
		}
	}
}
