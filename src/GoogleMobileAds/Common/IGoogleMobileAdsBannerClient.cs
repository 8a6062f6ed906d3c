using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Each platform implements this banner contract. The ad unit ID, size and position are set at
    /// creation, and later calls only load, show, hide or destroy.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        // Creates a banner based on the unique ad unit ID, ad size and position passed in. For pubs
        // who don't want to specify a custom position, they can use AdPosition.TopLeft as a default.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows the banner if it is previously hidden.
        void ShowBannerView();

        // Hides the banner if it is currently visible.
        void HideBannerView();

        // Destroys the banner.
        void DestroyBannerView();
    }
}
