// Stand-in for Easy Mobile (EasyMobile), the ad service and the phone's share sheet: it reports the ads
// and shares through the engine's log. The runtime lives on an object kept across scene loads; an
// interstitial is ready once it is initialized, and closes at once when shown.
using System;
using UnityEngine;

namespace EasyMobile
{
    public enum BannerAdPosition { Top, Bottom }

    public enum InterstitialAdNetwork { None }

    public enum AdLocation { Default }

    public static class RuntimeManager
    {
        static GameObject runtime;

        public static bool IsInitialized() => runtime != null && !runtime.destroyed;

        public static void Init()
        {
            runtime = new GameObject("EasyMobile");
            UnityEngine.Object.DontDestroyOnLoad(runtime);
        }
    }

    public static class Advertising
    {
        public static event Action<InterstitialAdNetwork, AdLocation> InterstitialAdCompleted;

        public static void ShowBannerAd(BannerAdPosition position) => Debug.Log("Banner ad at the " + position);

        public static bool IsInterstitialAdReady() => RuntimeManager.IsInitialized();

        public static void ShowInterstitialAd()
        {
            Debug.Log("Interstitial ad shown and closed");
            InterstitialAdCompleted?.Invoke(InterstitialAdNetwork.None, AdLocation.Default);
        }
    }

    public static class Sharing
    {
        public static void ShareText(string text, string subject) => Debug.Log($"Shared \"{text}\" with the subject \"{subject}\"");
    }
}
