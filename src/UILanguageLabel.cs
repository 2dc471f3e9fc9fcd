/*
 * Sets the sibling UILabel's text once at Start from the language id.
 */
using UnityEngine;

public class UILanguageLabel : MonoBehaviour
{
	public string languageID;
	private UILabel _label;

	private void Start ()
	{
		_label = GetComponent<UILabel>();
		_label.text = Singleton<LanguageManager>.Instance.GetById(languageID);
	}
}
