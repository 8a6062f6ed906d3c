using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Each platform implements this interstitial contract. Check IsLoaded before ShowInterstitial.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Creates an interstitial based on the unique ad unit ID passed in.
        void CreateInterstitialAd(string adUnitId);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Returns if an ad is loaded and ready to be displayed.
        bool IsLoaded();

        // Shows the interstitial
        void ShowInterstitial();

        // Destroys the interstitial
        void DestroyInterstitial();
    }
}
