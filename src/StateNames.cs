using UnityEngine;

/// <summary>
/// List of all state names.
/// These are only strings so can't be compiled :/
/// </summary>
public class StateNames {

    /// <summary>
    /// Lower-case ids passed to ChangeState; each must match a controller's _stateName.
    /// </summary>
    public static string INIT = "init";
    public static string TITLE = "title";
    public static string GAME = "game";
    public static string RESTART = "restart";
    public static string SCORE = "score";
    public static string TUTORIAL = "tutorial";
    public static string DEBUG = "debug";
}
