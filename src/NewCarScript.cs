/*
 * Drives a top-down car with Rigidbody2D forces from keys or touchUI, and changes power and
 * turning by surface through trigger tags. Bounds and Sand drop power to 10 after half a second on
 * them, Oil cuts power and grip and sets the car spinning, and leaving a surface restores the
 * starting values. Skid trails and braking sound start only after two seconds of turning at speed.
 */
using UnityEngine;
using System.Collections;
using Trails;

public class NewCarScript : MonoBehaviour {

	public float power = 15.0f;
	public float maxspeed = 20;
	public float turnpower = 2f;
	
	public float friction = 10.0f;
	
	private Vector2 curspeed;
	
	bool isSkiddingX;
	bool isSkiddingY;
	public float slipVelocity;
	float rot;
	bool isTurningRight;
	bool isTurningLeft;
	
	private TrailEmitter[] trail;
	
	private float av;
	
	public TrailEmitter rTrail;
	public TrailEmitter lTrail;
	
	private Rigidbody2D myRigidbody;
	bool onBounds;
	bool onSand;
	float startPower;
	float startTurnpower;
	private AudioController myAudio;

	 
	void Awake () {
		myRigidbody = this.GetComponent<Rigidbody2D>();
		// The starting values are saved so each surface exit can restore them.
		startPower = power;
		startTurnpower = turnpower;
		myAudio = Camera.main.GetComponent<AudioController>();
		
	}
	void OnTriggerEnter2D(Collider2D other){
		if(other.CompareTag("Bounds")){
			onBounds = true;
			StartCoroutine("slowBounds");
		}
		if(other.CompareTag("Sand")){
			onSand = true;
			StartCoroutine("slowSand");
		}
		if(other.CompareTag("Oil")){
			
				if(power>0){
					// The power>0 and turnpower>0 guards leave a zero or negative value in place.
					power = 0.1f;
				}
			
			if(turnpower>0)
				turnpower = 1f;
			this.gameObject.GetComponent<Rotate>().isEnable = true;
		}
		if(other.CompareTag("Water")){
			// Water starts slowBounds but does not set onBounds, so power drops only while the car
			// is also on Bounds.
			StartCoroutine("slowBounds");
		}
	}
	IEnumerator slowSand(){
		yield return new WaitForSeconds(0.5f);
		// The onSand check after the wait keeps a car that has already left the sand from being
		// slowed.
		if(power>0 && onSand)
			power = 10;
	}
	IEnumerator slowBounds(){
		yield return new WaitForSeconds(0.5f);
		if(power >0 && onBounds)
		power = 10;
	}
	void OnTriggerStay2D(Collider2D other){
		if(other.CompareTag("Bounds")){
			onBounds = true;
			// A new coroutine starts on each physics step the car stays in the trigger, and each
			// one sets power to 10 half a second later.
			StartCoroutine("slowBounds");
			myAudio.Gravel= true;
		}
		else if(other.CompareTag("Sand")){
			onSand = true;
			myAudio.Gravel = true;
			StartCoroutine("slowSand");
		}
		else if(other.CompareTag("Water")){
			StartCoroutine("slowBounds");
		}
	}
	void OnTriggerExit2D(Collider2D other){
		if(other.CompareTag("Bounds")){
			onBounds = false;
			if(power>0)
			power = startPower;
			myAudio.Gravel = false;
		}
		else if(other.CompareTag("Sand")){
			onSand = false;
			if(power>0)
			power = startPower;
			myAudio.Gravel = false;
		}
		else if(other.CompareTag("Oil")){
			if(power>0)
			power = startPower;
			if(turnpower>0)
				turnpower = startTurnpower;
			StartCoroutine("RotateObj");
		}
		else if(other.CompareTag("Water")){
			if(power>0)
			power = startPower;
		}
	}
	IEnumerator RotateObj(){
		
		yield return new WaitForSeconds(1.0f);
		this.gameObject.GetComponent<Rotate>().isEnable = false;
	}
	void FixedUpdate () {

		if (Input.GetKey(KeyCode.W) || touchUI.instance.y>0) {
			myRigidbody.AddForce(this.transform.up*power);
		}

		if (Input.GetKey(KeyCode.S) || touchUI.instance.y<0) {
			// Reverse uses half the forward force.
			myRigidbody.AddForce(-this.transform.up*power/2);
		}
		// Steering needs a nonzero velocity, so a car standing still cannot turn in place.
		if(myRigidbody.velocity.x >0 || myRigidbody.velocity.x <0 || myRigidbody.velocity.y >0 || myRigidbody.velocity.y<0){
			if (Input.GetKey(KeyCode.A) || touchUI.instance.x<0) {
				this.transform.Rotate(Vector3.forward * turnpower); 
				isTurningLeft = true;
			}
			else isTurningLeft = false;
			
			if (Input.GetKey(KeyCode.D) || touchUI.instance.x >0) {
				this.transform.Rotate(Vector3.forward * -turnpower);
				isTurningRight = true;
			}
			else isTurningRight = false;
		}
		
		curspeed = new Vector2(myRigidbody.velocity.x, myRigidbody.velocity.y);
		
		
		// The clamped copy is used only by DrawSkid's speed test; the rigidbody's velocity is not
		// changed here.
		if (curspeed.magnitude > maxspeed){
			curspeed = curspeed.normalized;
			curspeed *= maxspeed;
		}

		if((isTurningLeft || isTurningRight) && (!onSand && !onBounds)){
				// A delayed check is started on every physics step while turning off sand and
				// bounds. Any step that is not turning ends both trails and the braking sound
				// right away.
				StartCoroutine(DrawSkid());
		}
		else{
			lTrail.EndTrail();
			rTrail.EndTrail();
			myAudio.isBraking = false;
		}
	}
	IEnumerator DrawSkid(){
		yield return new WaitForSeconds(2.0f);
		if(isTurningLeft || isTurningRight){
			if(!onSand && !onBounds ){
				// Either velocity part above 10 counts as fast. For example, (8, 11) starts the
				// skid and (9, 9) does not.
				if(Mathf.Abs(curspeed.x)>10 || Mathf.Abs(curspeed.y) > 10 ){
					myAudio.isBraking = true;
					if(!lTrail.Active){
						lTrail.NewTrail();
					}
					if(!rTrail.Active){
						rTrail.NewTrail();
					}
				}
			}
		}
	}
}
