/*
 * Drives on-screen car controls. Awake sizes the button textures, and Update turns touches on them
 * into steering x and throttle y. Pausing toggles the shared Pause component and every control's
 * visibility together, and other code reaches this object through the static instance.
 */
using UnityEngine;


public class touchUI : MonoBehaviour {
	public GUITexture GasButton,BrakeButton,LeftButton,RightButton, pause;
	public GUIText rank, time, lap;
	public bool guiOn = true;
	public bool isEnabled;

	[HideInInspector] public int x;
	[HideInInspector] public float y;
	public static touchUI instance;


	void Awake () {
		instance = this;
		// Sizes scale with screen width using integer math; at 1280 pixels the buttons are 192
		// square and the pause button 96.
		int buttonSize = Screen.width * 15/100;
		int pauseButtonSize = Screen.width * 75/1000;

		Rect aux = new Rect(0, 0, buttonSize, buttonSize);
		Rect pauseAux = new Rect(0, 0, pauseButtonSize , pauseButtonSize);
		GasButton.pixelInset = aux;
		BrakeButton.pixelInset = aux;
		LeftButton.pixelInset = aux;
		RightButton.pixelInset = aux;
		pause.pixelInset = pauseAux;
	}


	
	void Update () {
		Touch[] touches = Input.touches;
		foreach (Touch touch in touches) {
			if(isEnabled){
				if (GasButton.HitTest(touch.position)) {
					// A Moved touch leaves y unchanged, so sliding within the button keeps its
					// value until the touch ends.
					if(touch.phase.Equals(TouchPhase.Began) || touch.phase.Equals(TouchPhase.Stationary))
					    y = 1;
					if(touch.phase.Equals(TouchPhase.Ended))
						y = 0;
				}
				else if(BrakeButton.HitTest(touch.position)) {
					if(touch.phase.Equals(TouchPhase.Began) || touch.phase.Equals(TouchPhase.Stationary))
					    y = -0.5f;
					if(touch.phase.Equals(TouchPhase.Ended))
						y = 0;
				}
				
				if (LeftButton.HitTest(touch.position)) {
					if(touch.phase.Equals(TouchPhase.Began) || touch.phase.Equals(TouchPhase.Stationary))
						x = -1;
					if(touch.phase.Equals(TouchPhase.Ended))
						x = 0;
				}
				else if(RightButton.HitTest(touch.position)) {
					if(touch.phase.Equals(TouchPhase.Began) || touch.phase.Equals(TouchPhase.Stationary))
						x = +1;
					if(touch.phase.Equals(TouchPhase.Ended))
						x = 0;
				}
				if (pause.HitTest(touch.position)) {
					if (touch.phase.Equals (TouchPhase.Ended) && !MyRaceManager.instance.hasFinished)
						pauseGame();
				}
			}
		}
		// Lifting every finger resets both axes, which covers touches that ended off their button.
		if(touches.Length == 0){
			x = 0;
			y = 0;
		}
		if(Input.GetKeyUp(KeyCode.Escape) && !MyRaceManager.instance.hasFinished){
			pauseGame ();
		}
	}

	//check focus
	void OnApplicationPause(bool pause) {
			// Pauses only when not already paused, because pauseGame toggles and would otherwise
			// resume the game when the app goes to the background.
			if (pause && !MyRaceManager.instance.hasFinished && !gameObject.GetComponent<Pause>().paused) {
				pauseGame();
			} 
	}

	private void pauseGame(){
		if (!MyRaceManager.instance.hasFinished) {
			gameObject.GetComponent<Pause>().paused = !gameObject.GetComponent<Pause>().paused;
			DisableView();
			guiOn = !guiOn;
		}
	}
	/// <summary>
	/// Flips each element's enabled flag rather than forcing it off, so it must run exactly once
	/// per pause or resume to keep the controls in step.
	/// </summary>
	public void DisableView(){
		GasButton.enabled = !(GasButton.enabled);
		BrakeButton.enabled = !(BrakeButton.enabled);
		LeftButton.enabled = !(LeftButton.enabled);
		RightButton.enabled = !(RightButton.enabled);
		pause.enabled = !(pause.enabled);
		rank.enabled = !(rank.enabled);
		time.enabled = !(time.enabled);
		lap.enabled = !(lap.enabled);
	}
}
