using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsInitializer : MonoBehaviour {
    [SerializeField] bool testMode;
    [SerializeField] private string androidGameId = "YOUR_ANDROID_GAME_ID";
    [SerializeField] private string iosGameId = "YOUR_IOS_GAME_ID";
    
    private void Start()
    {
        string gameId = null;

#if UNITY_IOS
        gameId = iosGameId;
#else
        gameId = androidGameId;
#endif

        if (Advertisement.isSupported)
		{
            if(!Advertisement.isInitialized)
            {
                Advertisement.Initialize(gameId, testMode);
            }
		}
    }
}
