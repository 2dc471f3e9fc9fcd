/// <summary>
/// Fills ResourceManager with key-to-path pairs: each RegisterResource call ties a ResourceNames
/// key to a prefab path. Other code later asks ResourceManager for a path by key and loads it with
/// Resources.Load, as DebugStateController does for its select buttons. Execute therefore has to
/// run before any lookup of these keys. The entries cover screen overlays, select buttons, minigame
/// blocks and feedback, result messages, model controllers, tower actor views and their UI pieces,
/// tutorial overlays, a progress-bar divider and a surgeon popup.
/// </summary>
public class InitResourcesCommand:AbstractCommand
{
  public InitResourcesCommand()
  {
  }

  public override void Execute()
  {
    //Effects with no var
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.SMOKE_PARTICLES, "View/Effect/SmokeParticleEffect");
    // Paths are relative to a Resources folder, since, like the select-button paths, they are
    // handed to Resources.Load.
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.COLOR_OVERLAY, "View/Effect/ColorOverlay");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.CONDENSATION_OVERLAY, "View/Effect/CondensationOverlay");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.SCROLLING_IMAGE_OVERLAY, "View/Effect/ScrollingImageOverlay");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.COLLAPSED_STOMMACH_OVERLAY, "View/Effect/CollapsedStommachOverlay");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.NO_SIGNAL_OVERLAY, "View/Effect/NoSignalOverlay");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.FOGGY_SCREEN_OVERLAY, "View/Effect/FoggyScreenOverlay");

    // These two paths are looked up by key in DebugStateController and loaded when it builds its
    // scenario and level grids.
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.SCENARIO_SELECT_BUTTON, "NGUI/ScenarioSelect/ScenarioSelectButton");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.LEVEL_SELECT_BUTTON, "NGUI/LevelSelect/LevelSelectButton");

    //Blocks
    for (var i = 0; i < 5; i++)
    {
      // The key is ResourceNames.BLOCK_ with the loop index appended, and the path ends in the
      // same index. So i from 0 to 4 registers five world blocks, Block0 to Block4. The count 5 is
      // written here and is not read from NR_OF_BLOCKS.
      Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.BLOCK_ + i, "World/Minigame/Blocks/Block" + i);
    }

    for (var i = 0; i < 5; i++)
    {
      // UI block keys use the same indices 0 to 4 under UI_BLOCK_ but point into View/Game, so
      // world block i and UI block i are separate keys with separate prefabs.
      Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.UI_BLOCK_ + i, "View/Game/Blocks/Block" + i);
    }

    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.SELECTED_GRAPHIC, "World/Minigame/SelectedGraphic");

    //Score
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.SCORE_FEEDBACK, "World/Minigame/ScoreFeedback");
   
    //GameFinish
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.GAME_FINISH_MESSAGE, "View/State/Game/GameFinishMessage");

    //GameOver
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.GAME_OVER_MESSAGE, "View/State/Game/GameOverMessage");

    //Controllers
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.SCENARIO_CONTROLLER, "ModelController/ScenarioController");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.CUE_CONTROLLER, "ModelController/CueController");

    //Tower
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.ACTOR_VIEW_CAMERA, "View/Tower/ActorViewCamera");
    // One view prefab per tower actor, all under View/Tower; the keys differ only by actor name.
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.ACTOR_VIEW_DIATHERMY, "View/Tower/ActorViewDiathermy");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.ACTOR_VIEW_GAS_TANK, "View/Tower/ActorViewGasTank");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.ACTOR_VIEW_INSUFFLATOR, "View/Tower/ActorViewInsufflator");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.ACTOR_VIEW_LIGHT_SOURCE, "View/Tower/ActorViewLightSource");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.ACTOR_VIEW_MONITOR, "View/Tower/ActorViewMonitor");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.ACTOR_VIEW_TROCARS, "View/Tower/ActorViewTrocars");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.ACTOR_VIEW_VIDEO_PROCESSOR, "View/Tower/ActorViewVideoProcessor");

    //Tower UI
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.ACTOR_BUTTONS_VIEW, "View/Tower/TowerUI/ActorButtonsView");
    // Line pieces come as part and end prefabs, each with its own background and foreground key,
    // plus a separate dotted line.
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.ACTOR_PART_BUTTON, "View/Tower/TowerUI/ActorPartButton");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.ACTION_BUTTON, "View/Tower/TowerUI/ActionButton");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.LINE_PART_BACKGROUND, "View/Tower/TowerUI/LinePartBackground");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.LINE_PART_FOREGROUND, "View/Tower/TowerUI/LinePartForeground");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.LINE_END_BACKGROUND, "View/Tower/TowerUI/LineEndBackground");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.LINE_END_FOREGROUND, "View/Tower/TowerUI/LineEndForeground");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.DOTTED_LINE, "View/Tower/TowerUI/DottedLine");

    //Tutorial overlays
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.MODAL_OVERLAY_SURGEON_ONLY, "NGUI/Tutorial/ModalOverlaySurgeonOnly");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.MODAL_OVERLAY_MATCH, "NGUI/Tutorial/ModalOverlayMatch");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.MODAL_OVERLAY_NO_VITALS, "NGUI/Tutorial/ModalOverlayNoVitals");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.MODAL_OVERLAY_NO_HUD, "NGUI/Tutorial/ModalOverlayNoHUD");
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.MODAL_OVERLAY_NO_HUD_BLOCKING, "NGUI/Tutorial/ModalOverlayNoHUDBlocking");

    // The remaining tutorial overlays follow the same pattern: one key per prefab under
    // NGUI/Tutorial.
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.MODAL_OVERLAY_SURGEON_GAMEFIELD, "NGUI/Tutorial/ModalOverlaySurgeonGamefield");

    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.MODAL_OVERLAY_PATIENT_VITALS, "NGUI/Tutorial/ModalOverlayPatientVitals");

    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.MODAL_OVERLAY_ABCDE, "NGUI/Tutorial/ModalOverlayABCDE");

    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.MODAL_OVERLAY_RECIPE, "NGUI/Tutorial/ModalOverlayRecipe");

    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.MODAL_OVERLAY_TROUBLESHOOT, "NGUI/Tutorial/ModalOverlayTroubleshoot");

    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.MODAL_OVERLAY_CAMERA, "NGUI/Tutorial/ModalOverlayCamera");

    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.MODAL_OVERLAY_VIDEOPROCESSOR, "NGUI/Tutorial/ModalOverlayVideoProcessor");

    // A new resource needs a ResourceNames key and a RegisterResource line here before any code
    // can look it up.
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.MODAL_OVERLAY_PATIENT_HEALTH, "NGUI/Tutorial/ModalOverlayPatientHealth");

    //Level
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.PROGRESSBARD_LEVEL_DIVIDER, "NGUI/Score/ProgressBarDivider");
    
    //Popup
    Singleton<ResourceManager>.Instance.RegisterResource(ResourceNames.POPUP_SURGEON, "Popup/PopupComponents/PopupSurgeon");
  }
}
