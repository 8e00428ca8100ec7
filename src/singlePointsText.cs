/*
 * Shows the saved score from PlayerPrefs under the key inherited from singlePlayerScore, shows "0"
 * if the key is null, and reads the score again when updateAcquiredScore is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class singlePointsText : singlePlayerScore {
    string m_playerScore;

    void Start() {
        if (KPLAYERSCOREKEY != null)
            GetComponent<Text>().text = PlayerPrefs.GetInt(KPLAYERSCOREKEY, 0).ToString();
        else
            GetComponent<Text>().text = "0";
    }

    public void updateAcquiredScore() {
        GetComponent<Text>().text = PlayerPrefs.GetInt(KPLAYERSCOREKEY, 0).ToString();
    }
}
