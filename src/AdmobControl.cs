/*
 * Shows a banner ad at start, only while MotoState.check_ads is set.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class AdmobControl : MonoBehaviour
{
    public string adUnitId = "ADMOB_BANNER_UNIT_ID";

    public BannerView bannerView;

    private void Start()
    {
        if (MotoState.check_ads)
        {
            // bannerView stays null when ads are off.
            bannerView = new BannerView(adUnitId);
            bannerView.Show();
        }
    }
}
