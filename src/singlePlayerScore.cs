using UnityEngine;

/// <summary>
/// Saves the player's total score in PlayerPrefs and refreshes the points label.
/// </summary>
public class singlePlayerScore : MonoBehaviour {
    public static string KPLAYERSCOREKEY = "playerscore";
    /// <summary>
    /// PlayerPrefs key for the score snapshot taken at boot.
    /// </summary>
    public static string KINITIALSCORE = "initialscore";

    /// <summary>
    /// Adds aScore to the saved score, then updates the points label if one exists.
    /// </summary>
    public void setScore(int aScore) {
        PlayerPrefs.SetInt(KPLAYERSCOREKEY, PlayerPrefs.GetInt(KPLAYERSCOREKEY, 0) + aScore);
        singlePointsText pointsText = FindObjectOfType<singlePointsText>();
        if (pointsText != null) {
            pointsText.updateAcquiredScore();
        }
    }
}
