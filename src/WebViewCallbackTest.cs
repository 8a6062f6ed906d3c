/*
 * Implements the web view callback by logging each load start, finish or failure with its URL.
 */
using UnityEngine;
using Valtatra.WebView;

class WebViewCallbackTest : IWebViewCallback {
	
	public void onLoadStart(string url){
		Debug.Log("call onLoadStart : " + url);
	}

	public void onLoadFinish(string url){
		Debug.Log("call onLoadFinish : " + url);
	}

	public void onLoadFail(string url){
		Debug.Log("call onLoadFail : " + url);
	}
}
