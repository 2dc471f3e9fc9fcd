/*
 * Keeps a persistent list of strings and returns a random one; on an empty list the index lookup
 * throws.
 */
using UnityEngine;
using System.Collections;

public class RandomTextManager : Singleton<RandomTextManager> {
    ArrayList _texts = new ArrayList();

    private void Start() {
	    DontDestroyOnLoad( gameObject );
    }

    public void AddText(string text){
        _texts.Add(text);
    }

    public string GetText(){
        return (string)_texts[Random.Range(0,_texts.Count)];
    }
}
