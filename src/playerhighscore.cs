/*
 * Shows the player's current experience and a level derived from the score saved at launch. It
 * reads both values from PlayerPrefs in Awake and again in Start, and writes them to the labels
 * only in Start.
 */
using UnityEngine;
using UnityEngine.UI;


public class playerhighscore : MonoBehaviour {

    public int player_level;
    public int player_xp_init;
    public int player_xp_current;

    public Text playerTextExp;
    public Text playerTextLevel;

    public Text facebookName;

    void Awake () {
        player_xp_init = PlayerPrefs.GetInt(singlePlayerScore.KINITIALSCORE,0);
        player_xp_current = PlayerPrefs.GetInt(singlePlayerScore.KPLAYERSCOREKEY,0);

        // Integer division by 19 floors the level, so an initial score of 40 gives level 2.
        player_level = player_xp_init/19;
    }

    void Start() {

        player_xp_init = PlayerPrefs.GetInt(singlePlayerScore.KINITIALSCORE,0);
        player_xp_current = PlayerPrefs.GetInt(singlePlayerScore.KPLAYERSCOREKEY,0);

        player_level = player_xp_init/19;

        playerTextExp.text = player_xp_current.ToString();
        playerTextLevel.text = player_level.ToString();

        facebookName.text = "Player";
    }
}
