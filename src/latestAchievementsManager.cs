/*
 * At start, fills up to three display slots with the most recently gained achievements, setting
 * each slot's text and marking its star achieved; slots whose ID is -1 are left as they are.
 */
using UnityEngine;
using UnityEngine.UI;

public class latestAchievementsManager : MonoBehaviour {
    public GameObject[] latestAchievements;

	// Use this for initialization
	void Start () {
		int[] achs = RalneNex.achievementmanager.instance.getLast3Achievements();

		for (int i = 0; i < 3; i++) {
			
			if (achs[i] != -1) {
				string achievementText = string.Empty;
				Sprite achievementSprite = null;

				RalneNex.achievementmanager.instance.getTextAndImageForId(achs[i], out achievementText, out achievementSprite);

				latestAchievements[i].GetComponentInChildren<Text>().text = achievementText;
				latestAchievements[i].GetComponent<achStar>().setAchieved();
			}
		}
	}
}
