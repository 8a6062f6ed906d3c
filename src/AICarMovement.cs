/*
 * Steers an AI car round its waypoints: each physics step it faces the current one and pushes
 * forward, moving on once within 2 units and wrapping back to the first.
 */
using UnityEngine;

public class AICarMovement : MonoBehaviour {

	public float acceleration = 12f;
	public Transform[] waypoints;
	private float reach = 2f;
	private int next;
	private Rigidbody2D myRigidbody;

	void Awake () {
		myRigidbody = GetComponent<Rigidbody2D>();
	}

	void FixedUpdate () {
		Vector3 toward = waypoints[next].position - transform.position;
		if(toward.magnitude < reach)
			next = (next + 1) % waypoints.Length;
		transform.up = toward;
		myRigidbody.AddForce(transform.up * acceleration);
	}
}
