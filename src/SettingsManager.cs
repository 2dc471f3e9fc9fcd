/*
 * Singleton MonoBehaviour holding server settings, kept alive across scene loads, that derives the
 * host from the endpoint.
 */
using UnityEngine;

public class SettingsManager : Singleton<SettingsManager> {
	
	public bool forceHttps = false;
	
	public string versionNumber = "1.1";
	public string endpoint = "http://www.surgery-game.example";
	public string moreInfoURL = "http://www.surgery-game.example";
	
	
	public string host {
		get{
			return _GetHost();
		}
	}
		
	private void Start() {
		DontDestroyOnLoad(gameObject);
	}
	
	private string _GetHost(){
		int lastIndex = endpoint.IndexOf("/", endpoint.IndexOf(@"://")+3);
		if (lastIndex>0){
			return endpoint.Substring(0, lastIndex);
		}else{
			return endpoint;
		}
	}
}
