/*
 * Holds the race's cars and reports results. Start sets the static instance, gives each Car the
 * shared array after half a second, and works out this track's PlayerPrefs keys from the scene
 * index. Finish, called by the finish line, stores a better podium rank and unlocks the next
 * level.
 */
using UnityEngine;
using System.Collections;

public class MyRaceManager : MonoBehaviour {
	
	public GameObject[] cars;
	public int total = 0;
	public static MyRaceManager instance;
	public bool hasFinished;
	
	private int levelNumber;
	private Car[] allCars;
	private int nextLevelNumber;
	void Awake () {
		Screen.fullScreen = true;
	}
	
	// Use this for initialization
	void Start () {
		instance = this;
		allCars = new Car[cars.Length];
		// The scene index minus 2 gives the level key, so scene 3 uses key "1" and key "2" for the
		// next level. This is the key the level-select icons read.
		levelNumber = Application.loadedLevel - 2;
		nextLevelNumber = levelNumber+1;
		total = cars.Length;
		for(int i = 0 ; i < cars.Length; i++){
			allCars[i] = cars[i].GetComponent<Car>();
		}
		StartCoroutine(setCar());
	}
	IEnumerator setCar(){
		//set all car for ai reference
		yield return new WaitForSeconds(0.5f);
		foreach(Car k in allCars){
			k.allCars= allCars;
		}
	}
	public void Finish(int rank){
		//add in highscore list
		if(PlayerPrefs.GetInt(levelNumber.ToString())>rank && rank <4)
		{
			PlayerPrefs.SetInt(levelNumber.ToString(),rank);
			PlayerPrefs.Save();
		}
		//unlock next level
		if(rank < 4 && PlayerPrefs.GetInt(nextLevelNumber.ToString())==-1){
			PlayerPrefs.SetInt(nextLevelNumber.ToString(),4);
			PlayerPrefs.Save();
		}
	}
}
