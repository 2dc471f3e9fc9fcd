/*
 * Names the eight tutorials as compile-time constants, so their values are copied into callers at
 * build time. The class derives from MonoBehaviour but holds only these constants.
 */
using UnityEngine;

public class TutorialName : MonoBehaviour {

    //All tutorial names
    public const string GAME_BASICS = "GAME_BASICS";
    public const string SOLVING_SINGLE_SOLUTIONS = "SOLVING_SINGLE_SOLUTIONS";
    public const string SURGEON_RECIPES = "SURGEON_RECIPES";
    public const string SOLVING_START_SCENARIOS = "SOLVING_START_SCENARIOS";
    public const string ABCDE_PROCEDURE = "ABCDE_PROCEDURE";
    public const string SOLVING_MULTIPLE_SOLUTIONS = "SOLVING_MULTIPLE_SOLUTIONS";
    public const string SOLVING_DIFFICULT_SCENARIOS = "SOLVING_DIFFICULT_SCENARIOS";
    public const string GAME_COMPLETED = "GAME_COMPLETED";
}
