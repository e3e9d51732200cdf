/*
 * Shows a canvas banner once, about one second after start, and sends a click to a store page.
 */
using UnityEngine;

public class Banner : MonoBehaviour
{
    public Canvas banner;
    string bundle_banner;
    float time_banner;

    void Start()
    {
        bundle_banner = "com.example.catchgame";
        time_banner = 0;
        banner.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        time_banner += Time.deltaTime;
        if (time_banner >= 1f && !banner.enabled)
        {
            banner.enabled = true;
            // Pushing the timer far below zero stops the banner from coming back soon: from -1000
            // the timer needs about 1001 more seconds to reach 1, and then it shows again only if
            // the banner was closed.
            time_banner = -1000f;
        }
    }

    public void OnCloseButton()
    {
        banner.enabled = false;
    }

    public void OnBannerClick()
    {
        // The store link is built from the bundle id, and the banner then closes.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + bundle_banner + "&hl=ru");
        banner.enabled = false;
        
    }

}
