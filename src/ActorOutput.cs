/*
 * Declares the output keys that name entries in the language tsv file, grouped by device and
 * followed by anesthesia readings. Most of these keys are also collected in AVAILABLE_VALUES.
 * OutputPicker shows these outputs under the editor label "Output Name". The string value of every
 * key equals its field name, so a key can be matched either way.
 */
using UnityEngine;


public class OutputNames
{
    //All the available outputs to name the keys in the language tsv file.
    public static string DIATHERMY_NOT_WORKING = "DIATHERMY_NOT_WORKING";
    /// <summary>
    /// These fields are static strings, not const, so they can be reassigned at runtime.
    /// </summary>
    public static string DIATHERMY_NO_SOUND = "DIATHERMY_NO_SOUND";
    public static string DIATHERMY_ALARM = "DIATHERMY_ALARM";
    public static string DIATHERMY_WORKING_SLOW = "DIATHERMY_WORKING_SLOW";
    public static string DIATHERMY_SETTING = "DIATHERMY_SETTING";
    public static string DIATHERMY_POWER = "DIATHERMY_POWER";
    
    public static string INSUFFLATOR_PRESSURE = "INSUFFLATOR_PRESSURE";
    public static string INSUFFLATOR_SET_PRESSURE = "INSUFFLATOR_SET_PRESSURE";
    public static string INSUFFLATOR_TUBE_OBSTRUCTED = "INSUFFLATOR_TUBE_OBSTRUCTED";
    public static string INSUFFLATOR_GAS_SUPPLY = "INSUFFLATOR_GAS_SUPPLY";
    public static string INSUFFLATOR_GAS_FLOW = "INSUFFLATOR_GAS_FLOW";
    public static string INSUFFLATOR_HISSING = "INSUFFLATOR_HISSING";
    public static string INSUFFLATOR_POWER = "INSUFFLATOR_POWER";
    public static string INSUFFLATOR_EXCESSIVE_PRESSURE = "INSUFFLATOR_EXCESSIVE_PRESSURE";
    public static string INSUFFLATOR_NO_GAS_ALARM = "INSUFFLATOR_NO_GAS_ALARM";
    
    public static string LIGHTSOURCE_BULB_ALARM = "LIGHTSOURCE_BULB_ALARM";
    public static string LIGHTSOURCE_STANDBY = "LIGHTSOURCE_STANDBY";
    public static string LIGHTSOURCE_POWER = "LIGHTSOURCE_POWER";
    public static string LIGHTSOURCE_INTENSITY = "LIGHTSOURCE_INTENSITY";
    public static string LIGHTSOURCE_INTENSITY_MANUAL = "LIGHTSOURCE_INTENSITY_MANUAL";
    
    public static string MONITOR_POWER = "MONITOR_POWER";
    public static string MONITOR_NO_SIGNAL = "MONITOR_NO_SIGNAL";
    public static string MONITOR_STANDBY = "MONITOR_STANDBY";

    public static string VIDEOPROCESSOR_POWER = "VIDEOPROCESSOR_POWER";
    public static string VIDEOPROCESSOR_RGB = "VIDEOPROCESSOR_RGB";
    public static string VIDEOPROCESSOR_MONITOR_CABLE_CONNECTED = "VIDEOPROCESSOR_MONITOR_CABLE_CONNECTED";
    public static string VIDEOPROCESSOR_AUTOMATIC_IRIS = "VIDEOPROCESSOR_AUTOMATIC_IRIS";
    public static string VIDEOPROCESSOR_NBI = "VIDEOPROCESSOR_NBI";
    public static string VIDEOPROCESSOR_ENHANCE = "VIDEOPROCESSOR_ENHANCE";


    /// <summary>
    /// The anesthesia keys below are declared but not placed in AVAILABLE_VALUES, so code that
    /// reads only that array never sees them.
    /// </summary>
    public static string ANESTHESIA_MONITOR_HEARTRATE = "ANESTHESIA_MONITOR_HEARTRATE";
    public static string ANESTHESIA_MONITOR_BLOOD_PRESSURE_LOW = "ANESTHESIA_MONITOR_BLOOD_PRESSURE_LOW";
    public static string ANESTHESIA_MONITOR_BLOOD_PRESSURE_HIGH = "ANESTHESIA_MONITOR_BLOOD_PRESSURE_HIGH";
    public static string ANESTHESIA_MONITOR_SATURATION = "ANESTHESIA_MONITOR_SATURATION";


    public static string ANESTHESIA_BREATH_FREQUENCY = "ANESTHESIA_BREATH_FREQUENCY";
    public static string ANESTHESIA_SATURATION_ALARM = "ANESTHESIA_SATURATION_ALARM";

    /// <summary>
    /// Static initializers run in declaration order, so this array must stay below every key it
    /// lists; placed above them, it would be filled with nulls. Its entries keep the values from
    /// type initialization, so reassigning a field later does not change them.
    /// </summary>
    public static string[] AVAILABLE_VALUES = {
        DIATHERMY_NOT_WORKING,
        DIATHERMY_NO_SOUND,
        DIATHERMY_ALARM,
        DIATHERMY_WORKING_SLOW,
        DIATHERMY_SETTING,
        DIATHERMY_POWER,      
        INSUFFLATOR_PRESSURE,
        INSUFFLATOR_SET_PRESSURE,
        INSUFFLATOR_TUBE_OBSTRUCTED,
        INSUFFLATOR_GAS_SUPPLY,
        INSUFFLATOR_GAS_FLOW,
        INSUFFLATOR_HISSING,
        INSUFFLATOR_POWER,
        INSUFFLATOR_EXCESSIVE_PRESSURE,
        INSUFFLATOR_NO_GAS_ALARM,
        LIGHTSOURCE_BULB_ALARM,
        LIGHTSOURCE_STANDBY,
        LIGHTSOURCE_POWER,
        LIGHTSOURCE_INTENSITY,
        LIGHTSOURCE_INTENSITY_MANUAL,
        MONITOR_POWER,
        MONITOR_NO_SIGNAL,
        MONITOR_STANDBY,
        VIDEOPROCESSOR_POWER,
        VIDEOPROCESSOR_RGB,
        VIDEOPROCESSOR_MONITOR_CABLE_CONNECTED,
        VIDEOPROCESSOR_AUTOMATIC_IRIS,
        VIDEOPROCESSOR_NBI,
        VIDEOPROCESSOR_ENHANCE
    };
}


/// <summary>
/// Serializable, so Unity can store the picker as a field of the objects that hold it.
/// </summary>
[System.Serializable]
public class OutputPicker : ConstantPicker
{
    public OutputPicker()
    {
        // The constructor only sets the label inherited from ConstantPicker; nothing else sets
        // this picker apart from ActorPicker.
        editorName = "Output Name";
    }
}
