/*
 * Plays an intro: it fades the camera in, slides this object to x = 0 over 2.5 seconds, then
 * slides it off to x = -20 while fading, and finally hides g1 and shows g2 and g3 through
 * SwitchToTitleScreen.
 */
using UnityEngine;
using System.Collections;

public class InvMove : MonoBehaviour {
	public GameObject g1;
	public GameObject g2;
	public GameObject g3;
	public Texture2D cameraTexture;
	void Start () {
		iTween.CameraFadeAdd(cameraTexture, 200);
		iTween.CameraFadeTo(1,1);
		StartCoroutine("slideIn");
	}
	IEnumerator slideIn(){
	
		iTween.CameraFadeTo(0,1);
		yield return new WaitForSeconds(0.3f);
		iTween.MoveTo(this.gameObject,iTween.Hash("x",0,"time",2.5));
		yield return new WaitForSeconds(2.5f);
		StartCoroutine("slideOut");
	}
	IEnumerator slideOut(){
		yield return new WaitForSeconds(0.3f);
		// The move is started, and after the half-second fade SwitchToTitleScreen is also called
		// directly, without waiting for the one-second move to end.
		iTween.MoveTo(this.gameObject,iTween.Hash("x" ,-20,"time",1,"easetype","easeOutExpo","Oncomplete" ,"SwitchToTitleScreen"));
		iTween.CameraFadeTo(1,0.5f);
		yield return new WaitForSeconds(0.5f);
		iTween.CameraFadeTo(0,1);
		SwitchToTitleScreen();
	}
	
	void SwitchToTitleScreen(){
		g1.SetActive(false);
		g2.SetActive(true);
		g3.SetActive(true);
	}
}
