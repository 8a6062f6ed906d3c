/*
 * Runs the race's pause menu from a public paused flag: Update freezes time with timeScale 0,
 * shows the overlay and hides the wrong-way and countdown texts, while OnGUI draws Resume,
 * Restart, Quit and a mute toggle. The mute choice is loaded from the "audio" PlayerPrefs key in
 * Awake and saved in OnDisable.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Pause : MonoBehaviour {

	public GameObject Overlay;
	public GUISkin mySkin;
	public Texture audioOn;
	public Texture audioOff;
	[HideInInspector]
	public bool paused;
	private Texture buttonTexture;
	private bool muted;
	public static Pause instance;
	private GUIText countdown;
	private GUIText wrong;

	// Use this for initialization
	void Awake () {
		instance = this;
		Application.runInBackground = false;
		// A stored 0 mutes the listener at startup. A missing key is written as 1, and because
		// muted is still false at that point, the audio-on texture is shown.
		if (PlayerPrefs.HasKey("audio")) {
			if (PlayerPrefs.GetInt("audio").Equals(0)) {
				buttonTexture = audioOff;
				muted = true;
				AudioListener.volume = 0;
			} else if (PlayerPrefs.GetInt("audio").Equals(1)) {
				buttonTexture = audioOn;
			}
		} else {
			PlayerPrefs.SetInt("audio", 1);
			if (!muted) {
				buttonTexture = audioOn;
			} else {
				buttonTexture = audioOff;
			}
		}
	}

	void Start() {
		wrong = GameObject.Find("txtWrongWay").GetComponent<GUIText>();
		countdown = GameObject.Find("CountdownTimer").GetComponent<GUIText>();
	}
	
	// Update is called once per frame
	void Update () {
		if (paused) {

			if(wrong.enabled) {
				wrong.enabled = false;
			}

			if(countdown.enabled) {
				countdown.enabled = false;
			}

			Time.timeScale = 0f;
			if (!Overlay.activeSelf) {
				Overlay.SetActive(true);
			}
		} else {
			// The countdown text stays hidden while RaceTimer reports its countdown showing.
			if(!RaceTimer.instance.countdownShowing) {
				countdown.enabled = true;
			}
			Time.timeScale = 1f;
			if (Overlay.activeSelf) {
				Overlay.SetActive(false);
			}
		}
	}

	void OnGUI() {
		if (paused) {
			GUI.skin = mySkin;
			mySkin.button.fontSize = (int)(Screen.height*0.04f);
			//2) RESUME BUTTON
			if(GUI.Button(new Rect((Screen.width*0.35f), (Screen.height*0.25f), (Screen.width*0.3f), (Screen.height*0.11f)), "Resume")){
				// Time and the overlay are restored right away, not on the next Update.
				Time.timeScale = 1f; 
				if(Overlay.activeSelf){
					Overlay.SetActive(false);
				}
				paused=!paused;
				// Hands control back to touchUI and flips its guiOn flag.
				gameObject.GetComponent<touchUI>().DisableView();
				gameObject.GetComponent<touchUI>().guiOn=!gameObject.GetComponent<touchUI>().guiOn;
			}
			//3) RESET BUTTON
			if(GUI.Button(new Rect((Screen.width*0.35f), (Screen.height*0.45f), (Screen.width*0.3f), (Screen.height*0.11f)), "Restart")){
				Application.LoadLevel(Application.loadedLevel);
			}
			//4) QUIT BUTTON
			if(GUI.Button(new Rect((Screen.width*0.35f), (Screen.height*0.65f), (Screen.width*0.3f), (Screen.height*0.11f)), "Quit")){
				// timeScale is global, so it is reset to 1 before "main" loads.
				Time.timeScale = 1f;
				Application.LoadLevelAsync("main");
			}	
			GUI.backgroundColor = Color.clear;
			if(GUI.Button(new Rect((Screen.width - Screen.width*0.1f), 15, (Screen.width*0.08f), (Screen.width*0.08f)),buttonTexture)){
				if(!muted){
					AudioListener.volume = 0;
					muted = true;
					buttonTexture = audioOff;
				}
				else{
					AudioListener.volume = 1;
					muted = false;
					buttonTexture = audioOn;
				}
			}
		}
	}

	void OnDisable() {
		// Awake always creates the key, so this saves the mute choice for the next session.
		if(PlayerPrefs.HasKey("audio")){
			if(muted){
				PlayerPrefs.SetInt("audio", 0);
			}
			else if (!muted){
				PlayerPrefs.SetInt("audio", 1);
			}
		}
	}
}
