/// <summary>
/// Registers fourteen screen effects with EffectManager, pairing an effect key with a second name.
/// For example, SCREEN_FOGGY is paired with FoggyScreenOverlayEffect. The keys are string literals,
/// not constants, so any code that refers to an effect needs exactly the same text.
/// </summary>
public class InitVisualEffectsCommand:AbstractCommand
{
  public InitVisualEffectsCommand()
  {
  }

  public override void Execute()
  {
    //Effects with no output var name
    Singleton<EffectManager>.Instance.RegisterEffect("SCREEN_DIVERGING_COLORS_WHITE", "ColorDistortionYellowScreenEffect");
    Singleton<EffectManager>.Instance.RegisterEffect("SCREEN_DIVERGING_COLORS_RED", "ColorDistortionRedScreenEffect");
    Singleton<EffectManager>.Instance.RegisterEffect("SCREEN_DIVERGING_COLORS_GREEN", "ColorDistortionGreenScreenEffect");
    Singleton<EffectManager>.Instance.RegisterEffect("SCREEN_DIVERGING_COLORS_BLUE", "ColorDistortionBlueScreenEffect");

    // The four diverging-color entries above differ only by colour suffix; these ten are single
    // effects, one per screen condition.
    Singleton<EffectManager>.Instance.RegisterEffect("SCREEN_FATTY_LENS", "FatLensEffect");
    Singleton<EffectManager>.Instance.RegisterEffect("SCREEN_FLICKERING", "FlickerEffect");
    Singleton<EffectManager>.Instance.RegisterEffect("SCREEN_FOGGY", "FoggyScreenOverlayEffect");
    Singleton<EffectManager>.Instance.RegisterEffect("SCREEN_LIMITED_VISION", "CollapsedStomachEffect");
    Singleton<EffectManager>.Instance.RegisterEffect("SCREEN_NO_IMAGE", "NoImageEffect");
    Singleton<EffectManager>.Instance.RegisterEffect("SCREEN_RUNNING", "ScrollingImageEffect");
    Singleton<EffectManager>.Instance.RegisterEffect("SCREEN_SMOKE", "SmokeEffect");
    Singleton<EffectManager>.Instance.RegisterEffect("SCREEN_TOO_DARK", "DarkenScreenEffect");
    Singleton<EffectManager>.Instance.RegisterEffect("SCREEN_TOO_LIGHT", "LightenScreenEffect");
    Singleton<EffectManager>.Instance.RegisterEffect("SCREEN_NO_SIGNAL", "NoSignalEffect");
  }

}
