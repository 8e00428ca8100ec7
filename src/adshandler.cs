/*
 * Shows a rewarded video ad on request and rewards the player only when the ad is watched to the
 * end. Awake loads the count of finished videos from PlayerPrefs. Each finished view raises the
 * count, saves it, and adds one energy point through the energy system.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class adshandler : MonoBehaviour {

    private int m_videosWatched;

    private void Awake(){
        m_videosWatched = PlayerPrefs.GetInt(RalneNex.ralneNexConst.KACHIEVEMENTSVIDEOCOUNT,0);
    }

    public void ShowRewardedAd(){
        GameObject.Find("soundManager").GetComponent<soundHandler>().play(30);
        // When no rewarded video is ready, nothing is shown and no reward follows, though the
        // click sound has already played.
        if (Advertisement.IsReady("rewardedVideo")) {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo",options);
        }
    }

    private void HandleShowResult(ShowResult result) {
        switch (result) {
        case ShowResult.Finished:
            Debug.Log("The ad was successfully shown.");
            m_videosWatched++;
            PlayerPrefs.SetInt(RalneNex.ralneNexConst.KACHIEVEMENTSVIDEOCOUNT,m_videosWatched);
            energysystem.instance.addEnergyFromAd();
            break;
        case ShowResult.Skipped:
            Debug.Log("The ad was skipped before reaching end.");
            break;
        case ShowResult.Failed:
            Debug.LogError("The ad failed to be shown.");
            break;
        }
    }

}
