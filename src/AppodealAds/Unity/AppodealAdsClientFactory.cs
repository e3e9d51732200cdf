/*
 * Supplies the Appodeal ads client, and every call returns a new Android client, whatever the
 * platform.
 */
using UnityEngine;
using AppodealAds.Unity.Android;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity
{
    class AppodealAdsClientFactory
    {
        internal static IAppodealAdsClient GetAppodealAdsClient()
        {
            return new AndroidAppodealClient();
        }
    }

}
