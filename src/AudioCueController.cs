/*
 * Plays a looping sound while a registered float variable is above zero. RegisterAudio maps a
 * variable name to a sound name and subscribes _handleVarChanged to that variable's event. The
 * handler starts the loop on a positive value and stops it on exactly zero. It uses
 * _audioControllerByVarName to know which loops are already playing, so repeated positive values
 * start nothing new.
 */
using UnityEngine;
using System.Collections.Generic;
public class AudioCueController : Singleton<AudioCueController>
{
  Dictionary<string, string> _soundNameByVarName = new Dictionary<string, string>();

  Dictionary<string, AudioClipController> _audioControllerByVarName = new Dictionary<string, AudioClipController>();

  // Use this for initialization
  void Start ()
  {
    DontDestroyOnLoad(gameObject);
  }

	public void RegisterAudio(string varName, string audioName)
  {
    // Dictionary.Add throws ArgumentException if varName is already registered, so each variable
    // can map to only one sound.
    _soundNameByVarName.Add(varName, audioName);
    Singleton<EventManager>.Instance.AddEventListener(varName, _handleVarChanged);
  }

  void _handleVarChanged(BaseEvent e)
  {
    VarEvent<float> ve = e as VarEvent<float>;
    string varName = ve.varData.varName;
    if (ve.varData.val > 0 && !_audioControllerByVarName.ContainsKey(varName))
    {
      AudioClipController audioController = Singleton<AudioManager>.Instance.PlayLoopingClip(_soundNameByVarName[varName]);
      _audioControllerByVarName.Add(varName, audioController);
    }

    // A negative value matches neither branch and leaves the sound as it is.
    if (ve.varData.val == 0 && _audioControllerByVarName.ContainsKey(varName))
    {
      Singleton<AudioManager>.Instance.StopLoopingClip(_soundNameByVarName[varName]);
      _audioControllerByVarName.Remove(varName);
    }
  }
}
