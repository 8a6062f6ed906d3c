/*
 * While isOn, draws a share button whose click opens the share page with a fixed game address
 * escaped into it.
 */
using UnityEngine;

public class FacebookShare : MonoBehaviour {
	private const string Address = "https://www.facebook.com/sharer/sharer.php";

	public Texture facebook;
	public bool isOn;

	void OnGUI () {
		if(isOn){
			if(GUI.Button(new Rect(Screen.width*0.0975f,Screen.height*0.225f,Screen.width*0.08f,Screen.width*0.08f),facebook)){
				Application.OpenURL(Address+"?u="+WWW.EscapeURL("http://www.racergame.example"));
			}
		}
	}
}
