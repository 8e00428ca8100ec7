using UnityEngine;

/// <summary>
/// Fills each tagged rank row: "myRank" shows the player, the rest show the top score.
/// </summary>
public class highscorerankmanager : MonoBehaviour {

    // Use this for initialization
    void Start () {
        var tempG = GameObject.FindGameObjectsWithTag("highscorerankobject");
        foreach(GameObject kk in tempG){
            highscorerankplayer tempHS = kk.GetComponent<highscorerankplayer>();
            string temp2 = "1";
            string temp3 = string.Empty;

            if(kk.name.Equals("myRank")){
                temp2 = localizationManager.instance.getString("HS_RANK") +": ";
                temp2 += highScoreUtils.instance.getMyGlobalRank(SystemInfo.deviceUniqueIdentifier).ToString();
                // Level is score divided by 19, rounded down: 57 points gives level 3.
                temp3 = Mathf.FloorToInt(PlayerPrefs.GetInt(singlePlayerScore.KPLAYERSCOREKEY,0)/19f).ToString();

            } else {
                temp2 = localizationManager.instance.getString("HS_RANK") +": 1";
                temp3 = Mathf.FloorToInt(float.Parse(highScoreUtils.instance.getScoreByRank(0))/19f).ToString();

            }
            tempHS.setValues(temp2,temp3);
        }
	}
}
