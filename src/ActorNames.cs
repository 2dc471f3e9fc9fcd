/*
 * Names the eight actors as string keys, lists them in AVAILABLE_VALUES and maps each one to a
 * numeric id. ActorPicker only sets its editor label to "Actor Name".
 */
using UnityEngine;
using System.Collections.Generic;

public class ActorNames  {

    public static string CAMERA = "CAMERA";
    public static string DIATHERMY = "DIATHERMY";
    public static string GAS_TANK = "GAS_TANK";
    public static string INSUFFLATOR = "INSUFFLATOR";
    public static string LIGHT_SOURCE = "LIGHT_SOURCE";
    public static string MONITOR = "MONITOR";
    public static string TROCARS = "TROCARS";
    public static string VIDEO_PROCESSOR = "VIDEO_PROCESSOR";

    public static string[] AVAILABLE_VALUES = { CAMERA, DIATHERMY, GAS_TANK, INSUFFLATOR, LIGHT_SOURCE, MONITOR, TROCARS, VIDEO_PROCESSOR };

    /// <summary>
    /// Ids run from 13 to 21 with 19 left unassigned, so looking up TROCARS gives 20. A name that
    /// is not in the map makes the indexer throw.
    /// </summary>
    public static Dictionary<string, int> actorIdsByName = new Dictionary<string, int>()
    {
        {CAMERA, 13},
        {DIATHERMY, 14},
        {GAS_TANK, 15},
        {INSUFFLATOR, 16},
        {LIGHT_SOURCE, 17}, 
        {MONITOR, 18},
        {TROCARS, 20},
        {VIDEO_PROCESSOR, 21}
    }; 
}

[System.Serializable]
public class ActorPicker : ConstantPicker
{
    public ActorPicker()
    {
        editorName = "Actor Name";
    }
}
