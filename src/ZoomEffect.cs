/*
 * At start-up this records the camera's orthographic size and finds PlayerCar. When isEnable is
 * set and no zoom is running, Update eases the camera toward the car and starts zoomIn. For one
 * second of smoothed time, zoomIn runs the game at 0.75 speed, keeps following the car, and lerps
 * the size toward 6. It then restores the time scale and clears isEnable, so each enable triggers
 * one zoom.
 */
using UnityEngine;
using System.Collections;

public class ZoomEffect : MonoBehaviour {

	bool zooming;
	public bool isEnable;
	Transform target;
	public static ZoomEffect instance;


	float originalSize;
	float zoomDuration=1;
	float cameraZoom=6;
	public float rightBound;
	public float leftBound;
	public float topBound;
	public float bottomBound;
	void Start (){
		instance=this;
		originalSize=Camera.main.orthographicSize;
		target=GameObject.Find("PlayerCar").transform;
	}
	
	// Update is called once per frame
	void Update ()  {
		// zoomIn sets zooming before its first yield, so only one zoom runs at a time.
		if(!zooming&isEnable){
			Vector3 newPos=new Vector3(target.position.x,target.position.y,transform.position.z);
			// The clamp keeps the camera inside the bounds rectangle. For example, a car at x 12
			// with rightBound 10 gives x 10.
			newPos.x=Mathf.Clamp(newPos.x,leftBound,rightBound);
			newPos.y=Mathf.Clamp(newPos.y,bottomBound,topBound);
			transform.position=Vector3.Slerp(transform.position,newPos,Time.smoothDeltaTime);

			StartCoroutine("zoomIn");
		}
	}
	
	IEnumerator zoomIn(){
		// The Pause component on this object is disabled while zooming.
		GetComponent<Pause>().enabled=false;
		float deltaT=0;
		zooming=true;
		 
		while(deltaT<zoomDuration){

			Time.timeScale=0.75f;
			
			Vector3 pos=new Vector3(target.position.x,target.position.y,transform.position.z);
			pos.x=Mathf.Clamp(pos.x,leftBound,rightBound);
			pos.y=Mathf.Clamp(pos.y,bottomBound,topBound);
			transform.position=Vector3.Slerp(transform.position,pos,Time.smoothDeltaTime);
			deltaT+=Time.smoothDeltaTime;
			yield return true;
			// The size is set after each yield. For example, going from 5 toward 6, halfway
			// through gives 5.5. Mathf.Lerp clamps progress above 1, so the last step lands on 6.
			Camera.main.orthographicSize=Mathf.Lerp(originalSize,cameraZoom,deltaT/zoomDuration);
		}
		zooming=false;
		Time.timeScale=1;
		// Clearing isEnable also stops Update from following the car.
		isEnable=false;
		yield return null;
	}
}
