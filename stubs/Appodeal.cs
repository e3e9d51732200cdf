// Stand-in for the Appodeal ads SDK: the facade hands each call to the client that
// AppodealAdsClientFactory returns, and that client writes the call to the engine's log.
// No ad network is reached.
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int REWARDED_VIDEO = 2;
        static Common.IAppodealAdsClient client;

        static Common.IAppodealAdsClient Client => client ??= AppodealAdsClientFactory.GetAppodealAdsClient();
        public static void setAutoCache(int adTypes, bool autoCache) => Client.setAutoCache(adTypes, autoCache);
        public static void initialize(string appKey, int adTypes, bool hasConsent) => Client.initialize(appKey, adTypes, hasConsent);
        public static void onResume() => Client.onResume();
    }
}

namespace AppodealAds.Unity.Common
{
    public interface IAppodealAdsClient
    {
        void setAutoCache(int adTypes, bool autoCache);
        void initialize(string appKey, int adTypes, bool hasConsent);
        void onResume();
    }
}

namespace AppodealAds.Unity.Android
{
    public class AndroidAppodealClient : Common.IAppodealAdsClient
    {
        public void setAutoCache(int adTypes, bool autoCache) => Engine.Log($"Appodeal.setAutoCache {adTypes} {autoCache}");
        public void initialize(string appKey, int adTypes, bool hasConsent) => Engine.Log($"Appodeal.initialize {appKey} {adTypes} {hasConsent}");
        public void onResume() => Engine.Log("Appodeal.onResume");
    }
}
