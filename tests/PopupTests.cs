/*
 * Drives the popup manager through its calls and button presses. Results are read from the
 * children of the popup layer, the open popup count and recorded popup events. Each check runs
 * InitPopupsCommand after Harness.Reset so the popup UI exists before anything opens. The pause
 * check also runs the model and var commands, so PAUSE and GAME_OVER can be set and read.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Popups on the persistent popup layer: opening and closing, the yes/no prompt and the pause popup.
/// </summary>
public class PopupTests
{
	/// <summary>
	/// Names of the popup layer's children, in order. An open popup is listed after the modal layer
	/// placed under it.
	/// </summary>
	static string[] PopupLayer()
	{
		return GameObject.Find("PopupUI(Clone)/PopupLayer").transform.Cast<Transform>().Select(t => t.gameObject.name).ToArray();
	}

	[Fact]
	public void APopupOpensOverAModalLayerAndItsCloseButtonClosesIt()
	{
		Harness.Reset();
		new InitPopupsCommand().Execute();
		var events = Harness.Record(PopupEvent.OPEN, PopupEvent.CLOSED);

		GameObject popup = Singleton<PopupManager>.Instance.openPopup(PopupName.LEVEL_UP);
		Harness.Run(0.1f);

		Assert.Single(popup.GetComponents<LevelUpPopup>());
		Assert.Equal(new[] { "ModalLayer(Clone)", "LevelUpPopup(Clone)" }, PopupLayer());
		Assert.Equal(1, Singleton<PopupManager>.Instance.openPopupCount);
		Assert.Equal(new[] { PopupEvent.OPEN }, events.Select(e => e.type));

		Harness.Press(popup.transform.Find("PopupContainer/CloseButton").gameObject);
		Harness.Run(0.1f);

		// Unity's overloaded equality reports a destroyed object as null. This shows the close
		// button destroyed the popup while the variable still holds a reference.
		Assert.True(popup == null);
		Assert.Empty(PopupLayer());
		Assert.Equal(0, Singleton<PopupManager>.Instance.openPopupCount);
		Assert.Equal(new[] { PopupEvent.OPEN, PopupEvent.CLOSED }, events.Select(e => e.type));
	}

	[Fact]
	public void AButtonThatAsksFirstOpensThePromptAndActsOnlyOnYes()
	{
		Harness.Reset();
		Singleton<LanguageManager>.Instance.LoadLanguage("en");
		new InitPopupsCommand().Execute();
		var button = new GameObject("ResetButton").AddComponent<UIEventButton>();
		button.promptToConfirm = true;
		button.promptId = "RESET_DATA";
		button.eventPicker.selected = GameEvent.NEXT;
		var acted = Harness.Record(GameEvent.NEXT);

		// The first press only opens the prompt. No closes the prompt and its modal layer without
		// dispatching NEXT; only Yes dispatches it, and only once.
		Harness.Press(button.gameObject);
		Transform prompt = GameObject.Find("PromptPopup(Clone)").transform;
		Assert.Equal("Reset progress", prompt.Find("Title").GetComponent<UILabel>().text);
		Assert.Equal("Do you want to remove all your progress?", prompt.Find("Message").GetComponent<UILabel>().text);
		Assert.Equal("Yes", prompt.Find("YesButton/Label").GetComponent<UILabel>().text);
		Harness.Press(prompt.Find("NoButton").gameObject);
		Harness.Run(0.1f);

		Assert.Empty(acted);
		Assert.Empty(PopupLayer());

		Harness.Press(button.gameObject);
		Harness.Press(GameObject.Find("PromptPopup(Clone)").transform.Find("YesButton").gameObject);
		Harness.Run(0.1f);

		Assert.Single(acted);
		Assert.Equal(0, Singleton<PopupManager>.Instance.openPopupCount);
		Assert.Empty(PopupLayer());
	}

	[Fact]
	public void PauseOpensOnlyWhenNothingElseIsOpenAndTheGameIsNotOver()
	{
		Harness.Reset();
		new InitModelCommand().Execute();
		new InitVarsCommand().Execute();
		new InitPopupsCommand().Execute();
		VarManager vars = Singleton<VarManager>.Instance;
		GameObject pauseButton = new GameObject("PauseButton");
		pauseButton.AddComponent<PauseButton>();

		// Both blocked presses are checked together below, one while the game is over and one
		// while another popup is open. No PausePopup joins the layer and PAUSE stays false.
		vars.SetVar(VarName.GAME_OVER, true);
		Harness.Press(pauseButton);
		vars.SetVar(VarName.GAME_OVER, false);
		GameObject levelUp = Singleton<PopupManager>.Instance.openPopup(PopupName.LEVEL_UP);
		Harness.Run(0.1f);
		Harness.Press(pauseButton);
		Assert.Equal(new[] { "ModalLayer(Clone)", "LevelUpPopup(Clone)" }, PopupLayer());
		Assert.False(vars.GetVar<bool>(VarName.PAUSE));

		// Once the level-up popup is closed, the same press opens the pause popup over a modal
		// layer and sets PAUSE.
		Singleton<PopupManager>.Instance.closePopup(levelUp, false);
		Harness.Press(pauseButton);
		Harness.Run(0.1f);
		Assert.Equal(new[] { "ModalLayer(Clone)", "PausePopup(Clone)" }, PopupLayer());
		Assert.True(vars.GetVar<bool>(VarName.PAUSE));
	}
}
