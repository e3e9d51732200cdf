/*
 * Shows a GDPR panel and an ads-consent panel and keeps the answers in PlayerPrefs. Awake shows
 * both panels and then loads the saved answers. Start hides the panels that have already been
 * answered. The button handlers record each choice. GdprAccept only moves on to the ads panel and
 * saves nothing itself, so the "gdpr" key is written only when AdsTrue or AdsFalse later calls
 * Save.
 */
using UnityEngine;

public class GDPR : MonoBehaviour
{
    bool _gdprAccept;
    bool _adsAccept;
    [SerializeField]
    string _privacyUrl;
    [SerializeField]
    string _termsUrl;
    [SerializeField]
    GameObject _panelGdpr;
    [SerializeField]
    GameObject _panelAds;

    void Awake()
    {
        _panelGdpr.SetActive(true);
        _panelAds.SetActive(true);
        Load();
    }

// Use this for initialization
void Start () {
        // The ads panel is hidden at start once an ads choice, accepted or declined, is saved.
        if (_gdprAccept == true)
        {
            _panelGdpr.SetActive(false);

            // A saved decline reads back as false, just like a key that was never set, so HasKey
            // is what tells a real decline apart from no answer at all.
            if (_adsAccept == true || PlayerPrefs.HasKey("ads"))
            {
                _panelAds.SetActive(false);
            }
        }
    }
	
    public void GdprAccept()
    {
        _gdprAccept = true;
        _panelGdpr.SetActive(false);
        _panelAds.SetActive(true);
    }

    public void AdsTrue()
    {
        _adsAccept = true;
        _panelAds.SetActive(false);
        Save();
    }

    public void AdsFalse()
    {
        _adsAccept = false;
        _panelAds.SetActive(false);
        Save();
    }

    /// <summary>
    /// The ads choice is written either way: 1 when accepted, 0 when declined.
    /// </summary>
    void Save()
    {
        if (_gdprAccept == true)
        {
            PlayerPrefs.SetInt("gdpr", 1);
        }

        if (_adsAccept == true)
        {
            PlayerPrefs.SetInt("ads", 1);
        }
        else
        {
            PlayerPrefs.SetInt("ads", 0);
        }
    }

    void Load()
    {
        // GetInt returns 0 for a missing key, so a choice that was never saved is read as 0 here.
        int g = PlayerPrefs.GetInt("gdpr");
        int a = PlayerPrefs.GetInt("ads");

        if (g == 1)
        {
            _gdprAccept = true;
        }

        // Any value other than 1 or 0 leaves _adsAccept at its default of false.
        if (a == 1)
        {
            _adsAccept = true;
        }

        else if (a == 0)
        {
            _adsAccept = false;
        }
    }

    public void OpenPrivacy()
    {
        Application.OpenURL(_privacyUrl);
    }

    public void OpenTerms()
    {
        Application.OpenURL(_termsUrl);
    }

}
