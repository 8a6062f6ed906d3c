// Stand-in for the web view plug-in: no browser; a page loads at once and the callback hears it start and finish.
using UnityEngine;
using Valtatra.WebView;

namespace Valtatra.WebView
{
	public interface IWebViewCallback {
		void onLoadStart(string url);
		void onLoadFinish(string url);
		void onLoadFail(string url);
	}
}

public class WebViewBehavior : MonoBehaviour {
	public bool visible;
	IWebViewCallback callback;

	public void LoadURL(string url) {
		if (callback != null) {
			callback.onLoadStart(url);
			callback.onLoadFinish(url);
		}
	}
	public void setCallback(IWebViewCallback callback) { this.callback = callback; }
	public void SetMargins(int left, int top, int right, int bottom) { }
	public void SetVisibility(bool visible) { this.visible = visible; }
}
