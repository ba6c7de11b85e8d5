using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Sets up Unity Ads and AdBuddiz only when ads are supported and scene index 0 is loaded, and
/// offers one call to show a Unity Ads video and one to show an AdBuddiz ad.
/// </summary>
public class UnityAdvertizer : MonoBehaviour {

    public bool TestMode;

	void Awake () 
    {
        if (Advertisement.isSupported && Application.loadedLevel == 0)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", TestMode);

            AdBuddizBinding.SetAndroidPublisherKey("YOUR_ADBUDDIZ_PUBLISHER_KEY");
            // Test mode on AdBuddiz follows the same TestMode flag as Unity Ads.
            if (TestMode)
                AdBuddizBinding.SetTestModeActive();
            AdBuddizBinding.CacheAds();
        }
	}
	
	void Update () 
    {
	
	}

    public void ShowAdVideo()
    {
        ShowOptions options = new ShowOptions();
        // The result is only logged; nothing else depends on it.
        options.resultCallback = result => {Debug.Log(result.ToString());};
        Advertisement.Show(null, options);
    }

    public void ShowAdInter()
    {
        AdBuddizBinding.ShowAd();
    }
}
