/*
 * Counts 3, 2, 1 on the CountdownTimer text one second apart, then enables touch input and shows
 * the race time as minutes and seconds until EndRace; instance holds the last one awoken.
 */
using UnityEngine;
using System.Collections;

public class RaceTimer : MonoBehaviour {

	public static RaceTimer instance;
	public bool countdownShowing = true;
	private GUIText timer;
	private float raceTime;
	private bool running;

	void Awake () {
		instance = this;
	}

	void Start () {
		timer = GameObject.Find("CountdownTimer").GetComponent<GUIText>();
		StartCoroutine(countdown());
	}

	IEnumerator countdown(){
		for(int i = 3; i > 0; i--){
			timer.text = i.ToString();
			yield return new WaitForSeconds(1);
		}
		countdownShowing = false;
		touchUI.instance.isEnabled = true;
		running = true;
	}

	void Update () {
		if(running){
			raceTime += Time.deltaTime;
			// For example, 75.5 seconds shows as 1:15.50.
			timer.text = string.Format("{0}:{1:00.00}", (int)raceTime / 60, raceTime % 60);
		}
	}

	public void EndRace(){
		running = false;
	}
}
