/*
 * Hides the splash screen on Awake, then slides this object to x = 0 over 2.5 seconds after a
 * 0.3-second wait. After a further 2.5 seconds plus 0.3 seconds, it slides the object out to x =
 * 20.
 */
using UnityEngine;
using System.Collections;

public class Move : MonoBehaviour {
	void Awake(){
		
		SplashScreen.Hide();
	}
	void Start () {
		call();
	}
	void call(){
		StartCoroutine("slideIn");
	}
	IEnumerator slideIn(){
		yield return new WaitForSeconds(0.3f);
		iTween.MoveTo(this.gameObject,iTween.Hash("x",0,"time",2.5));
		yield return new WaitForSeconds(2.5f);
		StartCoroutine("slideOut");
	}
	IEnumerator slideOut(){
		
		yield return new WaitForSeconds(0.3f);
		iTween.MoveTo(this.gameObject,iTween.Hash("x" ,20,"easetype","easeOutExpo","time",1));
	}
}
