/*
 * Starts Appodeal with interstitial and rewarded video ads, both set to auto-cache. Consent comes
 * from the saved "ads" choice. The object is then kept alive across scene loads.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;

public class myAds : MonoBehaviour
{
    public string AppKey;
    private bool _consentValue;

    private void Start()
    {
        // Consent is true only when the saved value is exactly 1, so a declined choice and one
        // never saved both give false.
        if (PlayerPrefs.GetInt("ads") == 1)
        {
            _consentValue = true;
        }
        else
        {
            _consentValue = false;
        }

        Appodeal.setAutoCache(Appodeal.INTERSTITIAL, true);
        Appodeal.setAutoCache(Appodeal.REWARDED_VIDEO, true);
        Appodeal.initialize(
           AppKey, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO,
           _consentValue);


        // Keeping the object alive across scenes lets OnApplicationFocus go on passing resumes to
        // Appodeal.
        DontDestroyOnLoad(gameObject);
    }

    //Сделал для того чтобы устранить проблему с ресюмом при нажатии на Home
    private void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
            Appodeal.onResume();
        }
    }
}
