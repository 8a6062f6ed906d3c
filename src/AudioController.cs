/*
 * Starts the looping engine sound in Start, then each frame starts or stops skid and gravel to
 * match flags set by other scripts; EndGame silences all three and stops updates.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {

	public AudioSource engine;
	public AudioSource skid;
	public AudioSource gravel;
	[HideInInspector]
	public bool isBraking;
	[HideInInspector]
	public bool Gravel;

	void Start () {
		engine.Play();
	}

	void Update () {
		Toggle(skid, isBraking);
		Toggle(gravel, Gravel);
	}

	void Toggle(AudioSource source, bool on){
		if(on && !source.isPlaying)
			source.Play();
		else if(!on && source.isPlaying)
			source.Stop();
	}

	public void EndGame(){
		enabled = false;
		engine.Stop();
		skid.Stop();
		gravel.Stop();
	}
}
