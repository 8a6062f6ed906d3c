/*
 * Shows a share button while isOn is set. Clicking it opens the tweet-compose address in the
 * system browser with a prefilled, URL-escaped message, then shows a quit button. Start stores
 * this instance in a static field, loads a GUI skin from Resources, and looks up a WebViewBehavior
 * on the same object. ActivateWebView loads the same prefilled address into that web view with
 * fixed margins and shows it. DeactivateWebView blanks the view and hides it.
 */
using UnityEngine;

public class TwitterShare : MonoBehaviour {
	private const string Address = "http://twitter.com/intent/tweet";
	
	public Texture twitter;
	public Texture quit;
	
	bool actview;
	string note;

	public static TwitterShare  myInstance;
	public bool isOn;
	
	private WebViewCallbackTest m_callback;
	private WebViewBehavior webview = null;
	
	private GUISkin skin;
	
	void Start(){
		myInstance = this;
		skin = Resources.Load("guiSkins/square", typeof(GUISkin)) as GUISkin;
		m_callback = new WebViewCallbackTest();
		webview = GetComponent<WebViewBehavior>();
	}
	
	void ActivateWebView()
	{
		// The web view is only touched when the component was found in Start.
		if(webview != null)
		{
			webview.LoadURL(Address+"?text="+
				WWW.EscapeURL("Check Out Super Sprint Racer..!!\nRe-live the Ultimate Racing Experience! #SuperSprintRacer\nhttp://www.racergame.example"));
			webview.setCallback(m_callback);
			
			webview.SetMargins(75, 50, 75, 50);
			webview.SetVisibility(true);
		}
	}
	
	void DeactivateWebView()
	{
		webview.LoadURL("about:blank");
		webview.SetVisibility(false);
	}
	
	void OnGUI () {
		GUI.skin=skin;
		if(isOn){
			// Position and size scale with the screen: on 1920x1080 the square button sits at x
			// 1536, y 243, and is 153.6 pixels on each side.
			if(GUI.Button(new Rect(Screen.width*0.8f,Screen.height*0.225f,Screen.width*0.08f,Screen.width*0.08f),twitter)){
				Application.OpenURL(Address+"?text="+
				WWW.EscapeURL("Check Out Super Sprint Racer..!!\nRe-live the Ultimate Racing Experience! #SuperSprintRacer\nhttp://www.racergame.example"));
				actview=true;
			}

			if(actview){
				// This top-left button only clears actview, which hides the button itself.
				if(GUI.Button(new Rect(10,10,Screen.width*0.05f,Screen.width*0.05f),quit)){
					actview=false;
				}
			}
		}
	}
}
