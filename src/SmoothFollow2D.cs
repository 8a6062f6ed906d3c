/*
 * Eases the camera's x and y toward PlayerCar after each frame's updates, keeping z and closing
 * deltaTime × 5 of the gap: a tenth at 0.02 s frames.
 */
using UnityEngine;

public class SmoothFollow2D : MonoBehaviour {

	public static SmoothFollow2D instance;
	public bool isEnable = true;
	private float smoothing = 5f;
	Transform target;

	void Awake () {
		instance = this;
	}

	void Start () {
		target = GameObject.Find("PlayerCar").transform;
	}

	void LateUpdate () {
		if(isEnable){
			Vector3 pos = transform.position;
			float t = Time.deltaTime * smoothing;
			transform.position = new Vector3(Mathf.Lerp(pos.x, target.position.x, t), Mathf.Lerp(pos.y, target.position.y, t), pos.z);
		}
	}
}
