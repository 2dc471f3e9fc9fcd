/*
 * Names the conditions that can start a tween; members have implicit values counting up from
 * OnClick as 0, so reordering them renumbers each one.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// Different tween triggering logic.
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse
	}
}
