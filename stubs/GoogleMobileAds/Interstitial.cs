// Stand-in for the mobile ads service: no ad network is reached; a request always loads, and showing an
// interstitial prints a line.
using System;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest {
		public class Builder {
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize { }

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message;
	}

	public class InterstitialAd : IAdListener {
		readonly IGoogleMobileAdsInterstitialClient client;
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public InterstitialAd(string adUnitId) {
			client = new InterstitialClient(this);
			client.CreateInterstitialAd(adUnitId);
		}
		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public bool IsLoaded() { return client.IsLoaded(); }
		public void Show() { client.ShowInterstitial(); }
		public void Destroy() { client.DestroyInterstitial(); }

		void Fire(EventHandler<EventArgs> e) { if (e != null) e(this, EventArgs.Empty); }
		void IAdListener.FireAdLoaded() { Fire(AdLoaded); }
		void IAdListener.FireAdFailedToLoad(string message) { if (AdFailedToLoad != null) AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = message }); }
		void IAdListener.FireAdOpened() { Fire(AdOpened); }
		void IAdListener.FireAdClosing() { Fire(AdClosing); }
		void IAdListener.FireAdClosed() { Fire(AdClosed); }
		void IAdListener.FireAdLeftApplication() { Fire(AdLeftApplication); }
	}
}

namespace GoogleMobileAds.Common
{
	class InterstitialClient : IGoogleMobileAdsInterstitialClient {
		readonly IAdListener listener;
		string adUnitId;
		bool loaded;

		public InterstitialClient(IAdListener listener) { this.listener = listener; }
		public void CreateInterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		/// <summary>
		/// Loads at once, raising AdLoaded before returning; the real SDK fetches the ad over the
		/// network and may raise AdFailedToLoad later.
		/// </summary>
		public void LoadAd(AdRequest request) {
			loaded = true;
			listener.FireAdLoaded();
		}
		public bool IsLoaded() { return loaded; }
		/// <summary>
		/// AdClosed never fires here; the real SDK raises it when the user dismisses the ad.
		/// </summary>
		public void ShowInterstitial() {
			Debug.Log("ad: interstitial shown (" + adUnitId + ")");
			listener.FireAdOpened();
		}
		public void DestroyInterstitial() { loaded = false; }
	}
}
