/*
 * Plays the player car's sound cues and raises a wrong-way warning. Oil or water triggers play a
 * splash at 0.2 volume, and bump or car collisions play a random bump clip. Staying inside a
 * "Wrong" trigger compares facing directions and shows the warning after a delay.
 */
using UnityEngine;
using System.Collections;

public class WrongWay : MonoBehaviour {
	
	public GUIText wrong;
	public AudioClip  splash;
	public AudioClip  alarm;
	public bool wrongwa;
	public float angle;
	public static WrongWay instance;
	public AudioClip[] bumps;
	
	void Awake(){
		instance = this;
		wrong.enabled=false;
	}
	
	void OnTriggerEnter2D(Collider2D other){

		if(other.CompareTag("Oil") || other.CompareTag("Water")){
			AudioSource.PlayClipAtPoint(splash,transform.position,0.2f);
		}
	}
	
	void OnCollisionEnter2D(Collision2D other){
		if(other.gameObject.CompareTag("Bump") || other.gameObject.CompareTag("Car")){
			PlayRandom();
		}
	}
	
	/// <summary>
	/// A new clip starts only when the shared AudioSource is idle, so a playing clip is never cut
	/// off. The integer Random.Range excludes its upper end, so the index is 0 to Length-1, and the
	/// array needs at least one clip.
	/// </summary>
	void PlayRandom()
	{
		//If sounds are not playing
		if (GetComponent<AudioSource>().isPlaying == false)
		{
			//Set a random clip from the array to play
			GetComponent<AudioSource>().clip=bumps[Random.Range(0,bumps.Length)];

			//Play the sound
			GetComponent<AudioSource>().Play();
		}
	}
	
	void OnTriggerStay2D(Collider2D other){
		if(other.CompareTag("Wrong")){
			// Vector3.Angle is unsigned, from 0 to 180. For example, 150 counts as wrong way and
			// 90 does not.
			angle= Vector3.Angle(other.transform.right,transform.right);
			if(angle>=130){
				wrongwa=true;
				// A coroutine starts on every physics step while the car faces the wrong way. Each
				// one rechecks wrongwa after its wait.
				StartCoroutine("Wrong");
			}else{
				wrong.enabled=false;
				wrongwa=false;
			}
		}
	}
	
	/// <summary>
	/// The finish check runs only before the wait. The alarm shares the AudioSource with the bump
	/// clips, so it waits for an idle source.
	/// </summary>
	IEnumerator Wrong(){
		if(wrongwa&&!MyRaceManager.instance.hasFinished){
			yield return new WaitForSeconds(2.5f);
			if(wrongwa){
				wrong.enabled=true;
				if(!GetComponent<AudioSource>().isPlaying){
					GetComponent<AudioSource>().clip=alarm;
					GetComponent<AudioSource>().Play();
				}
			}
		}
	}
}
