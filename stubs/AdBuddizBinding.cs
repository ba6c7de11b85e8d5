// Stand-in for the interstitial-ad service: no ads are fetched or shown; what would show is logged.
using UnityEngine;

public static class AdBuddizBinding
{
    static string publisherKey;
    static bool cached;

    public static void SetAndroidPublisherKey(string key) { publisherKey = key; }

    public static void SetTestModeActive() { }

    public static void CacheAds() { cached = publisherKey != null; }

    public static void ShowAd() { Player.Log(cached ? "ad interstitial" : "ad interstitial not cached"); }
}
