/*
 * Lists the string keys of resources: effect overlays and particles, UI pieces, actor and button
 * views, cut-line parts, tutorial overlays, a progress bar divider and a title popup. Although it
 * is a MonoBehaviour, it holds only static strings and needs no instance. Most values equal their
 * field names, but two do not, and the value is what gets passed on.
 */
using System;
using UnityEngine;

//Could be changed with a Dictionary through an init script
public class ResourceNames : MonoBehaviour
{
    //Resources
    public static string SMOKE_PARTICLES = "SMOKE_PARTICLES";
    public static string COLOR_OVERLAY = "COLOR_OVERLAY";
    public static string NO_SIGNAL_OVERLAY =  "NO_SIGNAL_OVERLAY";
    public static string FOGGY_SCREEN_OVERLAY = "FOGGY_SCREEN_OVERLAY";
    public static string CONDENSATION_OVERLAY = "CONDENSATION_OVERLAY";
    public static string SCROLLING_IMAGE_OVERLAY = "SCROLLING_IMAGE_OVERLAY";
    public static string COLLAPSED_STOMMACH_OVERLAY = "COLLAPSED_STOMMACH_OVERLAY";
    public static string DARKEN_EFFECT_TEXTURE = "DARKEN_EFFECT_TEXTURE";

    //UI
    public static string SCENARIO_SELECT_BUTTON = "SCENARIO_SELECT_BUTTON";
    public static string LEVEL_SELECT_BUTTON = "LEVEL_SELECT_BUTTON";
    
    /// <summary>
    /// BLOCK_ and UI_BLOCK_ end with an underscore, so as they stand they are the start of a key
    /// rather than a whole one.
    /// </summary>
    public static string BLOCK_ = "BLOCK_";
    public static string SELECTED_GRAPHIC = "SELECTED_GRAPHIC";
    public static string SCORE_FEEDBACK = "SCORE_FEEDBACK";
    public static string SCENARIO_CONTROLLER = "SCENARIO_CONTROLLER";
    public static string CUE_CONTROLLER = "CUE_CONTROLLER";
    public static string UI_BLOCK_ = "UI_BLOCK_";
    public static string GAME_FINISH_MESSAGE = "GAME_FINISH_MESSAGE";
    public static string GAME_OVER_MESSAGE = "GAME_OVER_MESSAGE";

    //ActorViews
    public static string ACTOR_VIEW_CAMERA = "ACTOR_VIEW_CAMERA";
    /// <summary>
    /// Each ACTOR_VIEW_ value is that prefix joined to one of the eight ActorNames strings; for
    /// example, "ACTOR_VIEW_" plus "TROCARS" gives ACTOR_VIEW_TROCARS.
    /// </summary>
    public static string ACTOR_VIEW_DIATHERMY = "ACTOR_VIEW_DIATHERMY";
    public static string ACTOR_VIEW_GAS_TANK = "ACTOR_VIEW_GAS_TANK";
    public static string ACTOR_VIEW_INSUFFLATOR = "ACTOR_VIEW_INSUFFLATOR";
    public static string ACTOR_VIEW_LIGHT_SOURCE = "ACTOR_VIEW_LIGHT_SOURCE";
    public static string ACTOR_VIEW_MONITOR = "ACTOR_VIEW_MONITOR";
    public static string ACTOR_VIEW_TROCARS = "ACTOR_VIEW_TROCARS";
    public static string ACTOR_VIEW_VIDEO_PROCESSOR = "ACTOR_VIEW_VIDEO_PROCESSOR";

    //ButtonView
    public static string ACTOR_BUTTONS_VIEW = "ACTOR_BUTTONS_VIEW";
    /// <summary>
    /// The value is spelled "ACTOR_PART_BUTON", with one T, unlike the field name, so anything
    /// matching this resource must use that spelling.
    /// </summary>
    public static string ACTOR_PART_BUTTON = "ACTOR_PART_BUTON";
    public static string ACTION_BUTTON = "ACTION_BUTTON";

    //Cut effect
    public static string LINE_PART_BACKGROUND = "LINE_PART_BACKGROUND";
    public static string LINE_PART_FOREGROUND = "LINE_PART_FOREGROUND";
    public static string LINE_END_BACKGROUND = "LINE_END_BACKGROUND";
    public static string LINE_END_FOREGROUND = "LINE_END_FOREGROUND";
    public static string DOTTED_LINE = "DOTTED_LINE";

    //Tutorial
    public static string MODAL_OVERLAY_SURGEON_ONLY = "TUTORIAL_MODAL_GAME_BASICS";
    /// <summary>
    /// MODAL_OVERLAY_SURGEON_ONLY just above is the other key whose value differs from its name: it
    /// yields "TUTORIAL_MODAL_GAME_BASICS".
    /// </summary>
    public static string MODAL_OVERLAY_SURGEON_GAMEFIELD = "MODAL_OVERLAY_SURGEON_GAMEFIELD";
    public static string MODAL_OVERLAY_MATCH = "MODAL_OVERLAY_MATCH";
    public static string MODAL_OVERLAY_PATIENT_VITALS = "MODAL_OVERLAY_PATIENT_VITALS";
    public static string MODAL_OVERLAY_ABCDE = "MODAL_OVERLAY_ABCDE";
    public static string MODAL_OVERLAY_NO_VITALS = "MODAL_OVERLAY_NO_VITALS";
    public static string MODAL_OVERLAY_NO_HUD = "MODAL_OVERLAY_NO_HUD";
    public static string MODAL_OVERLAY_NO_HUD_BLOCKING = "MODAL_OVERLAY_NO_HUD_BLOCKING";
    public static string MODAL_OVERLAY_RECIPE = "MODAL_OVERLAY_RECIPE";
    public static string MODAL_OVERLAY_TROUBLESHOOT = "MODAL_OVERLAY_TROUBLESHOOT";
    public static string MODAL_OVERLAY_CAMERA = "MODAL_OVERLAY_CAMERA";
    public static string MODAL_OVERLAY_VIDEOPROCESSOR = "MODAL_OVERLAY_VIDEOPROCESSOR";
    public static string MODAL_OVERLAY_PATIENT_HEALTH = "MODAL_OVERLAY_PATIENT_HEALTH";

    //Progress Slider
    public static string PROGRESSBARD_LEVEL_DIVIDER = "PROGRESSBARD_LEVEL_DIVIDER";

    //Title Screen
    public static string POPUP_SURGEON = "POPUP_SURGEON";
}
