/*
 * Holds two diathermy output keys whose strings equal OutputNames.DIATHERMY_NOT_WORKING and
 * DIATHERMY_WORKING_SLOW.
 */
using UnityEngine;

public class Diathermy {

    public static string O_NOT_WORKING = "DIATHERMY_NOT_WORKING";
    public static string O_WORKING_SLOW = "DIATHERMY_WORKING_SLOW";
}
