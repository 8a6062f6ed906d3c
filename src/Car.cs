/*
 * Holds a car's identity and lap count, adding a lap each time it enters a Finish-tagged trigger.
 */
using UnityEngine;

public class Car : MonoBehaviour {

	public string id;
	public bool isPlayer;
	public int currentLap = 1;
	[HideInInspector]
	public Car[] allCars;

	void OnTriggerEnter2D(Collider2D other){
		if(other.CompareTag("Finish"))
			currentLap++;
	}
}
