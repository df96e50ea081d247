// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), the parts the game does not vendor in src/: an ad
// service that is not rebuilt. An interstitial is loaded as soon as it is asked for, and showing it uses it up,
// unless a test says the network has none (NoFill).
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

        /// <summary>While set, the network has no interstitial to show; tests set it, nothing else does.</summary>
        public static bool NoFill;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => loaded = request != null;

        public bool IsLoaded() => loaded && !NoFill;

        public void Show()
        {
            if (!IsLoaded()) return;
            loaded = false;
            Console.WriteLine($"ad interstitial {adUnitId}");
        }
    }
}
