// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), an ad service: an
// interstitial loads at once, showing it only says so on the log and uses it up, and Destroy
// releases it.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Debug.Log("Interstitial " + adUnitId + " shows");
            loaded = false;
        }

        public void Destroy()
        {
            loaded = false;
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
