/*
 * Holds one leaderboard entry's score, display text and player name.
 */
using UnityEngine;

public class ScoreData {

    public int score;
    public string formattedScore;
    public string userName;
}
