using UnityEngine;

namespace GoogleMobileAds.Common
{
    // Interface that describes the callback handlers for the mobile ads SDK. Allows platform-
    // specific implementations in native code, or simple delegation.
    internal interface IAdListener
    {
        /// <summary>
        /// Each method raises one ad event. Only a failed load passes data, a message.
        /// </summary>
        void FireAdLoaded();
        void FireAdFailedToLoad(string message);
        void FireAdOpened();
        void FireAdClosing();
        void FireAdClosed();
        void FireAdLeftApplication();
    }
}
