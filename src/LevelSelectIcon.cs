/*
 * Shows one level's button on the level-select screen from its PlayerPrefs entry, keyed by
 * levelNumber: -1 means locked, 1 to 3 is the best rank, which shows a cup and 3, 2 or 1 stars,
 * and any other value, such as the 4 given on unlock, means open with no result. Awake creates the
 * entry if it is missing, with level "1" starting open. LateUpdate redraws the state each frame,
 * and a single touch on an unlocked icon loads scene "Track" plus levelNumber.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectIcon : MonoBehaviour {
	
	public string levelNumber;
	public GameObject greenSprite;
	public GameObject redSprite;
	bool islocked;
	public GameObject[] stars;
	public GameObject[] cups;
	bool inAnimation;
	int numberOfStars;
	
	void Awake(){
		if(!PlayerPrefs.HasKey(levelNumber)){
			if(levelNumber=="1"){
				// Level 1 starts at 4, which means open with no cup, so there is always a playable
				// level.
				PlayerPrefs.SetInt(levelNumber,4);
				PlayerPrefs.Save();
			}
			else
				CreateData();
		}
		else if(PlayerPrefs.HasKey(levelNumber)){
			StartCoroutine("check");
		}
	}

	IEnumerator check(){
		if(PlayerPrefs.GetInt(levelNumber)==-1){
			Locked();		
		}
		else{
			Unlocked();
		}
		yield break;
	}
	void CreateData(){
		
		// Every other new level starts locked, until MyRaceManager.Finish sets its key to 4.
		PlayerPrefs.SetInt(levelNumber,-1);
		PlayerPrefs.Save();
		StartCoroutine("check");

	}

	void Unlocked(){
		islocked =false;
		if(greenSprite){
			if(!greenSprite.activeSelf)
				greenSprite.SetActive(true);
		}
		if(redSprite){
			if(redSprite.activeSelf)
				redSprite.SetActive(false);
		}
		int pos = PlayerPrefs.GetInt(levelNumber);
		// A lower rank gives more stars. For example, a stored 2 shows cups[2] and 2 stars, and a
		// 4 falls to default and shows cups[0] with no stars.
		switch(pos){
		case 3:
			//third
			cups[0].SetActive(false);
			cups[1].SetActive(true);
			cups[2].SetActive(false);
			cups[3].SetActive(false);
			numberOfStars = 1;
			break;
		case 2:
			//second
			cups[0].SetActive(false);
			cups[1].SetActive(false);
			cups[2].SetActive(true);
			cups[3].SetActive(false);
			numberOfStars = 2;
			break;
		case 1:
			//first
			cups[0].SetActive(false);
			cups[1].SetActive(false);
			cups[2].SetActive(false);
			cups[3].SetActive(true);
			numberOfStars = 3;
			break;
		default:
			cups[0].SetActive(true);
			cups[1].SetActive(false);
			cups[2].SetActive(false);
			cups[3].SetActive(false);
			numberOfStars = 0;
			break;
		}
		if(numberOfStars!=0){
			for(int i = 0 ;i<numberOfStars;i++)
				stars[i].SetActive(true);
		}
	}
	
	void Locked(){
		islocked =true;
		// The collider is turned off, so a locked icon cannot be hit by OverlapPoint.
		this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
		if(greenSprite){
			if(greenSprite.activeSelf)
				greenSprite.SetActive(false);
		}
		if(redSprite){
			if(!redSprite.activeSelf)
				redSprite.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.touchCount == 1 && !islocked){
			Vector3 wp = Input.GetTouch(0).position;
			Vector3 tp = Camera.main.ScreenToWorldPoint(wp);
			Vector2 touchPos = new Vector2(tp.x, tp.y);
			
			// The touch hits only if the top collider at that world point is this icon's own.
			if(gameObject.GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos) && !islocked){
				Application.LoadLevel("Track"+levelNumber);
			}
		} 
	}
	void LateUpdate () {
		// Checking every frame lets the icon show a change to its PlayerPrefs entry without
		// reloading the scene.
		if(PlayerPrefs.GetInt(levelNumber)==-1){
			Locked();		
		}
		else{
			Unlocked();
		}
	}

}
