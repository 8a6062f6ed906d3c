/*
 * While isEnable, spins the object about z at speed degrees per scaled second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	public bool isEnable;
	public float speed = 360f;

	void Update () {
		if(isEnable)
			transform.Rotate(Vector3.forward * speed * Time.deltaTime);
	}
}
