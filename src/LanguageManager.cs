/*
 * Keeps a persistent map from string ids to text. LoadLanguage reads an XML resource under
 * Language/ and registers each lookup key. GetById returns the text with %KEY% placeholders filled
 * in, and Gets is a static shortcut through the singleton. An unknown id logs a warning and
 * returns the id wrapped in percent signs, so missing texts stay visible.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class LanguageManager : Singleton<LanguageManager>
{
	private Hashtable _langStrings = new Hashtable();
	
	// Use this for initialization
	private void Start ()
	{
		DontDestroyOnLoad(transform.gameObject);
	}
	
	public void LoadLanguage (string language) 
	{
		TextAsset textAsset = (TextAsset)Resources.Load("Language/" + language);

		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(textAsset.text);
		
		XmlNodeList nodeList = xmlDoc.SelectNodes("/language/lookup");
		foreach (XmlNode node in nodeList) {
			// Literal backslash-n pairs become newlines. A lookup with no translation element is
			// registered as empty text.
			if (node["translation"] != null) {
				RegisterLanguage (node["key"].InnerText, node["translation"].InnerText.Replace("\\n", "\n"));
			}
			else {
				RegisterLanguage (node["key"].InnerText, string.Empty);
			}
		}
	}

	public string GetById (string id, Dictionary<string, string> replacements = null)
	{
		if (_langStrings.ContainsKey (id)) {
			string str = (string)_langStrings[id];
			if (replacements != null) {
				foreach (string replacementKey in replacements.Keys) {
					// Keys are upper-cased, so the replacement key "name" fills "%NAME%" but not
					// "%name%".
					str = str.Replace("%" + replacementKey.ToUpper() + "%", replacements[replacementKey]);
				}
			}

			return str;
		} else {
			Debug.LogWarning(id + " does not exist in the LanguageManager");
			return "%" + id + "%";
		}
	}

	public bool HasId (string id)
	{
		return _langStrings.ContainsKey(id);
	}

	public static string Gets (string id)
	{
		return Singleton<LanguageManager>.Instance.GetById(id);
	}
	
	public void RegisterLanguage (string id, string text) 
	{
		// If an id is registered twice, the later text overwrites the earlier one.
		_langStrings[id] = text;
	}
}
