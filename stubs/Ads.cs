// Stand-ins for Google Analytics and Google Mobile Ads: they record what was asked, no network.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics instance;

    private void Awake()
    {
        instance = this;
    }

    public void LogScreen(string title) => Debug.Log("GoogleAnalytics: " + title);
}

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        public readonly string adUnitId;
        public bool isShown;

        public BannerView(string adUnitId) { this.adUnitId = adUnitId; }

        public void Show() => isShown = true;

        public void Hide() => isShown = false;
    }
}
