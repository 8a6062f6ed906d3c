/*
 * Pages the level-select screen: the right and left arrows tween this object 20 units along x, and
 * group tracks the page from 0 to 3. Update sets prev from group, so the left arrow appears only
 * past page 0. visible hides both arrows until flip turns them back on one second later, which
 * matches the tween time.
 */
using UnityEngine;
using System.Collections;

public class LevelUI : MonoBehaviour {

	bool visible = true;
	public Texture right;
	public Texture left;
	private bool prev;
	public GUISkin mySkin;
	private int group;
	private float posminx;
	float posx = -20;
	// Use this for initialization
	void Start () {
		prev = false;
	}
	void OnGUI(){
		GUI.skin = mySkin;
		mySkin.button.fontSize = (int)(Screen.height*0.03f);
		if(GUI.Button(new Rect((Screen.width)*0.4f,(Screen.height)*0.82f,(Screen.width)*0.2f,(Screen.height)*0.08f),"Back"))
				Application.LoadLevelAsync("main");
		if(group!=0 || prev!= true){
		if(visible && group<3){
			GUI.backgroundColor = Color.clear;
			if(GUI.Button(new Rect((Screen.width)*0.92f,(Screen.height)*0.42f,(Screen.width)*0.08f,(Screen.height)*0.12f),right)){
				// This moves to posx and then steps it back. Starting from -20, the first press
				// moves to -20 and leaves posx at -40 and posminx at 0.
				iTween.MoveTo(this.gameObject,iTween.Hash("x",posx,"time",1,"easetype",iTween.EaseType.easeInOutSine));
				posx-=20;
				posminx = posx + 40;
				group = group + 1;
				visible = false;
				StartCoroutine("flip");
			}
		}
		}
		if(prev && visible){
		GUI.backgroundColor = Color.clear;
			if(GUI.Button(new Rect((Screen.width)*0.004f,(Screen.height)*0.42f,(Screen.width)*0.08f,(Screen.height)*0.12f),left))
			{
				// The move goes to posminx, which is 20 to the right of the current page. From
				// page 1, it goes to 0 and group returns to 0.
				iTween.MoveTo(this.gameObject,iTween.Hash("x",posminx,"time",1,"easetype",iTween.EaseType.easeInOutSine));
				posx+=20;
				posminx = posx + 40;
				group = group - 1;
				visible = false;
				StartCoroutine("flip");
			}
		}
	}
	// Update is called once per frame
	void Update () {
	if(group!=0){
		prev = true;}
	else{
		prev = false;}
	}
	IEnumerator flip(){
		yield return new WaitForSeconds(1.0f);
		visible = !visible;
		}
}
