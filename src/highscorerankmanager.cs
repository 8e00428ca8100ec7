/*
 * Fills in every object tagged highscorerankobject with rank and level labels when the scene
 * starts. The object named myRank shows this device's global rank and its own level. Every other
 * object shows rank 1 with the level of the top score.
 */
using UnityEngine;

public class highscorerankmanager : MonoBehaviour {

    // Use this for initialization
    void Start () {
        var rankObjects = GameObject.FindGameObjectsWithTag("highscorerankobject");
        foreach(GameObject rankObject in rankObjects){
            highscorerankplayer rankPlayer = rankObject.GetComponent<highscorerankplayer>();
            string rankText = "1";
            string levelText = string.Empty;

            if(rankObject.name.Equals("myRank")){
                rankText = localizationManager.instance.getString("HS_RANK") +": ";
                // Shows -1 before the list has loaded and 0 when the device is not listed.
                rankText += highScoreUtils.instance.getMyGlobalRank(SystemInfo.deviceUniqueIdentifier).ToString();
                // The level is the score divided by 19, floored: 57 gives 3 and 56 gives 2.
                levelText = Mathf.FloorToInt(PlayerPrefs.GetInt(singlePlayerScore.KPLAYERSCOREKEY,0)/19f).ToString();

            } else {
                rankText = localizationManager.instance.getString("HS_RANK") +": 1";
                levelText = Mathf.FloorToInt(float.Parse(highScoreUtils.instance.getScoreByRank(0))/19f).ToString();

            }
            rankPlayer.setValues(rankText,levelText);
        }
	}
}
