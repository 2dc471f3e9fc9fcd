/*
 * Holds the string keys for sound clips: device alarms and sounds, five numbered beeps and
 * background talking. Some values match keys in OutputNames, but the two classes are declared
 * independently.
 */
using UnityEngine;

public class AudioName
{
    public static string DIATHERMY_CUT = "DIATHERMY_CUT";
    public static string INSUFFLATOR_NO_GAS_ALARM = "INSUFFLATOR_NO_GAS_ALARM";
    public static string INSUFFLATOR_HISSING = "INSUFFLATOR_HISSING";
    public static string DIATHERMY_ALARM = "DIATHERMY_ALARM";
    public static string SATURATION_ALARM = "SATURATION_ALARM";
    
    public static string BEEP_MIN_1 = "BEEP_MIN_1";
    public static string BEEP_MIN_2 = "BEEP_MIN_2";
    public static string BEEP_MIN_3 = "BEEP_MIN_3";
    public static string BEEP_MIN_4 = "BEEP_MIN_4";
    public static string BEEP_MIN_5 = "BEEP_MIN_5";

    public static string PEOPLE_TALKING = "PEOPLE_TALKING";
}
