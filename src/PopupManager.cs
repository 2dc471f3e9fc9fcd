using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the registered popup prefabs on the popup layer, each with a modal layer behind it, and
/// keeps them in opening order so the top one can be closed. Also answers the prompt requests of
/// UIEventButton.
/// </summary>
public class PopupManager : Singleton<PopupManager>
{
	// A prompt id names its texts: "<id>_INTRO" is the title and "<id>_TEXT" the message, as
	// RESET_DATA_INTRO and RESET_DATA_TEXT are for the reset prompt.
	private const string _PROMPT_TITLE_SUFFIX = "_INTRO";
	private const string _PROMPT_TEXT_SUFFIX = "_TEXT";

	private Dictionary<string, string> _popups = new Dictionary<string, string>();
	private List<GameObject> _openPopups = new List<GameObject>();
	private Dictionary<GameObject, GameObject> _modalLayers = new Dictionary<GameObject, GameObject>();
	private string _modalLayerPath;
	private GameObject _layer;

	public GameObject layer
	{
		set { _layer = value; }
	}

	public int openPopupCount
	{
		get { return _openPopups.Count; }
	}

	/// <summary>
	/// Registers the prefab that openPopup(name) opens. flag is not used.
	/// </summary>
	public void RegisterPopup(string name, string resourcePath, bool flag)
	{
		_popups[name] = resourcePath;
	}

	public void RegisterModallayer(string resourcePath)
	{
		_modalLayerPath = resourcePath;
	}

	public void Init()
	{
		Singleton<EventManager>.Instance.AddEventListener(PopupEvent.OPEN_PROMPT, _HandleOpenPrompt);
		Singleton<EventManager>.Instance.AddEventListener(PopupEvent.CLOSE_TOP_POPUP, _HandleCloseTopPopup);
	}

	private void OnDestroy()
	{
		if (Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.OPEN_PROMPT, _HandleOpenPrompt);
			Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.CLOSE_TOP_POPUP, _HandleCloseTopPopup);
		}
	}

	/// <summary>
	/// The modal layer is added first, so the popup lies on top of it.
	/// </summary>
	public GameObject openPopup(string name)
	{
		string resourcePath;
		if (!_popups.TryGetValue(name, out resourcePath)) {
			Debug.LogWarning("PopupManager: Unknown popup name: " + name);
			return null;
		}

		GameObject modalLayer = NGUITools.AddChild(_layer, (GameObject)Resources.Load(_modalLayerPath, typeof(GameObject)));
		GameObject popup = NGUITools.AddChild(_layer, (GameObject)Resources.Load(resourcePath, typeof(GameObject)));
		_modalLayers[popup] = modalLayer;
		_openPopups.Add(popup);

		// Not every popup prefab carries a Popup script (TimeUpPopup does not).
		Popup popupScript = popup.GetComponent<Popup>();
		if (popupScript != null) {
			popupScript.HandlePopupOpen();
			popupScript.HandlePopupOpened();
		}

		Singleton<EventManager>.Instance.DispatchEvent(new PopupEvent(PopupEvent.OPEN, popup));
		return popup;
	}

	/// <summary>
	/// A popup that is not open is ignored, so a popup closed twice (a prompt answered through
	/// UIEventButton) counts once. immediate skips the closing animation. CLOSED is sent after
	/// the count has dropped.
	/// </summary>
	public void closePopup(GameObject popup, bool immediate)
	{
		if (!_openPopups.Contains(popup)) {
			return;
		}
		_openPopups.Remove(popup);

		Popup popupScript = popup.GetComponent<Popup>();
		if (popupScript != null) {
			if (!immediate) {
				popupScript.HandlePopupClose();
			}
			popupScript.HandlePopupClosed();
		}

		Destroy(_modalLayers[popup]);
		_modalLayers.Remove(popup);
		Destroy(popup);

		Singleton<EventManager>.Instance.DispatchEvent(new PopupEvent(PopupEvent.CLOSED, popup));
	}

	private void _HandleCloseTopPopup(BaseEvent evt)
	{
		if (_openPopups.Count > 0) {
			closePopup(_openPopups[_openPopups.Count - 1], false);
		}
	}

	/// <summary>
	/// Opens the prompt with the texts of the prompt id; its answer goes out as YES or NO.
	/// </summary>
	private void _HandleOpenPrompt(BaseEvent evt)
	{
		string promptId = (string)evt.data;
		LapCholPromptPopup prompt = openPopup(PopupName.PROMPT).GetComponent<LapCholPromptPopup>();
		prompt.confirm += _HandlePromptConfirm;
		prompt.Init(LanguageManager.Gets(promptId + _PROMPT_TITLE_SUFFIX), LanguageManager.Gets(promptId + _PROMPT_TEXT_SUFFIX), LanguageManager.Gets(LanguageID.YES), LanguageManager.Gets(LanguageID.NO));
	}

	private void _HandlePromptConfirm(LapCholPromptPopup prompt, bool confirm)
	{
		prompt.confirm -= _HandlePromptConfirm;
		Singleton<EventManager>.Instance.DispatchEvent(new PopupEvent(confirm ? PopupEvent.YES : PopupEvent.NO));
	}
}
