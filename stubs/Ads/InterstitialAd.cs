// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), the parts the game does not vendor in src/: an ad
// service that is not rebuilt. An interstitial is loaded as soon as it is asked for, and showing it uses it up.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => loaded = request != null;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine($"ad interstitial {adUnitId}");
        }
    }
}
