/*
 * Runs the race finish: a 2D trigger records each car that crosses it on lap 6, in crossing order,
 * and when the player crosses, initFinish locks input, shows rank, ordinal and comment, stores the
 * result through MyRaceManager and turns on the end-of-race GUI. OnGUI and Update act only after
 * initFinish has set guiOn and checkBack. An interstitial ad is requested in Start and shown on
 * every third player finish. The finish counter is read from PlayerPrefs key "ad" at start and
 * written back in OnDisable.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class Finish : MonoBehaviour {
	
	public GameObject Overlay;
	public GUISkin myskin;
	/// <summary>
	/// Ids of finished cars in the order they crossed; the player's rank is its index plus one.
	/// </summary>
	public List<string> _cars = new List<string>();
	bool guiOn;
	int rank;
	GUIText youFinished;
	GUIText finalPosition;
	GUIText comment;
	GUIText ordinal;
	private InterstitialAd interstitial;
	private string adUnitId = "ca-app-pub-0000000000000000/0000000000";
	GameObject wrong;
	bool checkBack;
	private AudioController myAudio;
	/// <summary>
	/// Count of player finishes across sessions, restored from and saved to PlayerPrefs "ad";
	/// drives the every-third-finish ad rule.
	/// </summary>
	private int adCount;
	// Use this for initialization
	void Start () {
		myAudio = Camera.main.GetComponent<AudioController>();
		youFinished = GameObject.Find("YouFinished").GetComponent<GUIText>();
		finalPosition = GameObject.Find("FinalPosition").GetComponent<GUIText>();
		comment = GameObject.Find("Comment").GetComponent<GUIText>();
		ordinal = GameObject.Find("Ordinal").GetComponent<GUIText>();
		// The wrong-way text object is cached so it can be hidden once the player has finished.
		wrong = GameObject.Find("txtWrongWay");
		RequestInterstitial();
		if(PlayerPrefs.HasKey("ad")){
			adCount = PlayerPrefs.GetInt("ad");
		}
		else{
			PlayerPrefs.SetInt("ad",1);
		}
	}

	private void RequestInterstitial()
	{
		this.interstitial = new InterstitialAd(adUnitId);
		// Called when an ad request has successfully loaded.
		this.interstitial.AdLoaded += HandleInterstitialLoaded;
		// Called when an ad request failed to load.
		this.interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		// Called when an ad is shown.
		this.interstitial.AdOpened += HandleInterstitialOpened;
		// Called when the ad is closed.
		this.interstitial.AdClosing += HandleInterstitialClosing;
		// Called when the ad is closed.
		this.interstitial.AdClosed += HandleInterstitialClosed;
		// Called when the ad click caused the user to leave the application.
		this.interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
		// Loading starts as soon as the scene begins, so the ad has the whole race to become ready
		// before initFinish checks IsLoaded.
		this.interstitial.LoadAd(this.createAdRequest());

		
	}
	
	// Returns an ad request with custom ad targeting.
	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder().Build();
	}

	private void ShowInterstitial()
	{
		// If the ad is not ready, nothing is shown and the race end goes on without it.
		if (this.interstitial.IsLoaded()) {
			this.interstitial.Show();
		}
		else {
			
		}
	}


	void OnTriggerEnter2D (Collider2D other) {
		// A car counts only on lap 6 and only once, because the Contains check blocks a car that
		// stays in or re-enters the trigger from being added twice.
		if ((other.CompareTag("Car")) && other.GetComponent<Car>().currentLap==6 && !_cars.Contains(other.GetComponent<Car>().id)) {
			_cars.Add(other.GetComponent<Car>().id);
			if(other.GetComponent<Car>().isPlayer){
				NewCarScript script = other.GetComponent<NewCarScript>();
				// The player's car keeps a reduced drive power of 10 and the camera switches from
				// follow to zoom for the finish view.
				script.power = 10;
				ZoomEffect.instance.isEnable = true;
				SmoothFollow2D.instance.isEnable = false;
				StartCoroutine(initFinish());
				WrongWay.instance.wrongwa = false;
				if(wrong.activeSelf){
					wrong.SetActive(false);
				}
			}
			else
				StartCoroutine(DisableAI(other));
			
		}
	}
	/// <summary>
	/// A finished AI car is not stopped, only slowed to a very low acceleration.
	/// </summary>
	IEnumerator DisableAI(Collider2D other){
		other.GetComponent<AICarMovement>().acceleration = 0.02f;
			yield return new WaitForEndOfFrame();
	}
	IEnumerator initFinish(){
		MyRaceManager.instance.hasFinished = true;
		touchUI.instance.DisableView();
		Pause.instance.enabled = false;
		youFinished.text = "YOU FINISHED: ";
		
 		// Rank comes from the player's position in _cars, so AI cars that crossed earlier push it
 		// down. For example, two AI finishes before the player give index 2 and rank 3. This
 		// expects the player car's id to be "Player"; otherwise IndexOf returns -1 and rank
 		// becomes 0.
 		rank = _cars.IndexOf("Player")+1;
		finalPosition.text = rank.ToString();
		ordinal.text = AddOrdinal(rank);
		myAudio.EndGame();
		// The counter goes up on every player finish, and the ad shows only when the new value is
		// a multiple of 3. For example, 2 becomes 3 and the ad shows, while 4 becomes 5 and it
		// does not.
		adCount++;
		// The one-second pause lets the result text be seen before the ad covers the screen.
		yield return new WaitForSeconds(1);
		if(adCount % 3 == 0 && this.interstitial.IsLoaded()){
		ShowInterstitial();}
		yield return new WaitForSeconds(0.2f);
		AddComment(rank);
		ZoomEffect.instance.isEnable = false;
		//add in highscore list
		MyRaceManager.instance.Finish(rank);
		RaceTimer.instance.EndRace();
		guiOn = true;
		Camera.main.GetComponent<Pause>().enabled = false;
		checkBack = true;
		Camera.main.GetComponent<FacebookShare>().isOn=true;
		Camera.main.GetComponent<TwitterShare>().isOn=true;
		Overlay.SetActive(true);
		
		Camera.main.orthographicSize = 10f;
	}

	void OnGUI(){
		if(guiOn){
			GUI.skin = myskin;
			myskin.button.fontSize = (int)(Screen.height*0.03f);
			// Key Application.loadedLevel-1 is the next level's entry, the same one MyRaceManager
			// unlocks. Any value but -1 shows RETRY, MAIN and NEXT; -1 means the next level is
			// still locked and shows only RETRY and MAIN.
			if(PlayerPrefs.GetInt((Application.loadedLevel-1).ToString())!=-1){
			if(GUI.Button(new Rect((Screen.width)*0.05f,(Screen.height)*0.82f,(Screen.width)*0.2f,(Screen.height)*0.08f),"RETRY"))
				Application.LoadLevel(Application.loadedLevel);
			if(GUI.Button(new Rect((Screen.width)*0.4f,(Screen.height)*0.82f,(Screen.width)*0.2f,(Screen.height)*0.08f),"MAIN"))
				Application.LoadLevelAsync("main");
			if(GUI.Button(new Rect((Screen.width)*0.75f,(Screen.height)*0.82f,(Screen.width)*0.2f,(Screen.height)*0.08f),"NEXT"))
				Application.LoadLevel(Application.loadedLevel+1);
			}
			else{
				if(GUI.Button(new Rect((Screen.width)*0.2f,(Screen.height)*0.82f,(Screen.width)*0.2f,(Screen.height)*0.08f),"RETRY"))
					Application.LoadLevel(Application.loadedLevel);
				if(GUI.Button(new Rect((Screen.width)*0.6f,(Screen.height)*0.82f,(Screen.width)*0.2f,(Screen.height)*0.08f),"MAIN"))
					Application.LoadLevelAsync("main");
			}
			GUI.Label(new Rect((Screen.width)*0.0425f,(Screen.height)*0.32f,(Screen.width)*0.20f,(Screen.width)*0.08f),"SHARE");
			GUI.Label(new Rect((Screen.width)*0.745f,(Screen.height)*0.32f,(Screen.width)*0.20f,(Screen.width)*0.08f),"TWEET");
		}
	}
	void Update () {
		// Escape, which is the Android back key, returns to the main menu only after the finish
		// screen is up.
		if(checkBack && Input.GetKeyUp(KeyCode.Escape)){
			Application.LoadLevelAsync("main");
		}
	}
	void OnDisable(){
		
		// Saving here keeps the ad counter across scene reloads, because RETRY, MAIN and NEXT all
		// unload this object.
		PlayerPrefs.SetInt("ad",adCount);
		interstitial.Destroy();
	}
	void AddComment(int rank){
		// Rank 1 to 3 each get their own message; every other rank, including 0, gets the last
		// one.
		if(rank==1){
			comment.text = "EXCELLENT!";
		}
		else if(rank==2){
			comment.text = "GOOD JOB!";
		}
		else if(rank==3){
			comment.text = "NOT BAD, CAN DO BETTER";
		}
		else{
			comment.text = "BETTER LUCK NEXT TIME";
		}
	}

	string AddOrdinal(int num)
	{
		// The teens are checked first because 11, 12 and 13 take "TH" although their last digit is
		// 1 to 3. For example, 12 gives "TH", 22 gives "ND" and 1 gives "ST".
		switch( num % 100 )
		{
		case 11:
		case 12:
		case 13:
			return "TH";
		}
		
		switch( num % 10 )
		{
		case 1:
			return "ST";
		case 2:
			return "ND";
		case 3:
			return "RD";
		default:
			return "TH";
		}
	}


	// Handle the events
	public void HandleInterstitialLoaded (object sender, EventArgs args) {
		
	}	
	
	public void HandleInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args) {
	}
	
	public void HandleInterstitialOpened (object sender, EventArgs args) {
	}
	
	void HandleInterstitialClosing (object sender, EventArgs args) {
	}
	
	public void HandleInterstitialClosed (object sender, EventArgs args) {
	}
	
	public void HandleInterstitialLeftApplication (object sender, EventArgs args) {
	}

}
