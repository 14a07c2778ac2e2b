/*
 * Turns touch, accelerometer or joystick input into steering and throttle for the Vehicle each
 * frame. Awake finds the shared trailBoss, Vehicle, SFX and Menus objects and reads the control
 * preference before showControls picks which on-screen controls to enable. Each Update clears the
 * per-frame flags, lets one reader fill horizontalMovement, verticalMovement and currentGear, then
 * clamps, decays, brakes or reverses those values before sending them to the Vehicle.
 * lockControls, hideControls and showControls switch the on-screen controls and the engine sound.
 * hideUI and lockBrakes gate what Update does.
 */
using UnityEngine;

public class vehicleControls : MonoBehaviour {
	Vehicle _vehicle;
	trailBoss _trailBoss;
	jukebox _sfx;
	menuController _menus;
	
	public bool hideUI;
	public GameObject controlPad;
	public GameObject gas;
	public GameObject brakes;
	public GameObject tiltgas;
	public GameObject tiltbrakes;
	public GameObject rightbrakes;
	public GameObject rightgas;
	public GameObject rightControlPad;
	public GameObject _options;
	public GameObject _winch;
	public GameObject _camera;
	
	/// <summary>
	/// Tracks whether brakes were switched on, so applyBrakes(false) is sent only once, on release.
	/// </summary>
	bool brakesEngaged = false;
	bool reverseEngaged = false;
	int driveMode;
	
	/// <summary>
	/// Set only by lockControls and never cleared in this class. Once it is set, every later Update
	/// holds the brakes on.
	/// </summary>
	bool lockBrakes = false;
	float horizontalMovement = 0.0f;
	float verticalMovement = 0.0f;
	bool accelerate = false;
	bool applyBrakes = false;
	bool steeringLeft = false;
	bool steeringRight = false;
	float inputSteer = 0.0f;
	float inputTorque = 0.0f;
	float brakeTorque = 0f;
	GameObject gearShifter;
	Texture2D[] gears;
	int currentGear;
	bool shiftGear = false;
	float brakeForce;
	
	Ray mouseRay;
	RaycastHit hit;
	GUILayer guiHit;
	
	/// <summary>
	/// Set by showControls so the next Update skips input reading for one frame.
	/// </summary>
	bool clearFrame = false;
	control_type controls;
	
	/// <summary>
	/// controls must be read before showControls, which switches on it. If any of the four named
	/// objects is missing, Find returns null and the GetComponent call throws.
	/// </summary>
	void Awake(){
		this.name = "vehicleControls";
		// The controls' transforms are used as screen fractions (x times Screen.width), so 0.5,
		// 0.5 is the screen centre.
		this.transform.position = new Vector3(.5f,.5f,0f);
		_trailBoss = GameObject.Find("trailBoss").GetComponent<trailBoss>();
		_vehicle = GameObject.Find("Vehicle").GetComponent<Vehicle>();
		_sfx = GameObject.Find("SFX").GetComponent<jukebox>();
		_menus = GameObject.Find("Menus").GetComponent<menuController>();
		controls = _trailBoss.getControlPrefs();
		showControls();
	}
	void Update () {
		// Clearing these flags every frame means a reader must set them again while input is held.
		// verticalMovement and currentGear are not cleared and carry over between frames.
		steeringLeft = false;
		steeringRight = false;
		accelerate = false;
		applyBrakes = false;
		
		if (!hideUI && Time.timeScale > 0){
			if(!clearFrame){
				switch(controls){
					case control_type.single:
					multiTouch();	
					break;
					
					case control_type.standard:
					multiTouch();	
					break;
					
					case control_type.tilt:
					multiTouchTilt();
					break;
				}
			} else {
				clearFrame = false;
			}
			// Readers that produce a magnitude rely on these flags for direction. Left caps the
			// value at +1; right negates it and caps it at −1. For example, a tilt magnitude of 2
			// becomes 1 for left and −1 for right.
			if (steeringLeft && horizontalMovement > 1f){
				horizontalMovement = 1f;
			}
			if (steeringRight){
				horizontalMovement *= -1;
				if (horizontalMovement < -1f){
					horizontalMovement = -1f;
				}
			}
			// With no steering input outside tilt mode, the value moves 0.05 toward zero each
			// frame and snaps to zero inside ±0.05. For example, 0.12 becomes 0.07, then 0.02,
			// which snaps to 0.
			if (controls != control_type.tilt && !steeringRight && !steeringLeft && horizontalMovement != 0f){
				//Can non zero values
				if (horizontalMovement > 0f){
					if (horizontalMovement - .05f < 0f){
						horizontalMovement = 0f;
					} else {
						horizontalMovement -= .05f;
					}
				} else if (horizontalMovement < 0f){
					if (horizontalMovement + .05f > 0f){
						horizontalMovement = 0f;
					} else {
						horizontalMovement += .05f;
					}
				}
				if (horizontalMovement < .05 && horizontalMovement > -.05){
					horizontalMovement = 0f;
				}
			}
			if (accelerate){
				brakeTorque = 0f;
			}
			// While braking, throttle is cut. When braking stops and brakes are not locked, they
			// are released once.
			if (applyBrakes){
				_vehicle.applyBrakes(true);
				brakeTorque = 220f * brakeForce;
				verticalMovement = 0f;
				brakesEngaged = true;
			} else if (brakesEngaged && !lockBrakes){
				Debug.Log("Brakes Not Applied");
				_vehicle.applyBrakes(false);
				brakesEngaged = false;
			}
			// No pedal input but leftover throttle from an earlier frame: the throttle is zeroed
			// so the vehicle stops driving.
			if (!accelerate && !applyBrakes && verticalMovement != 0f){
				brakeTorque = 75;
				verticalMovement = 0f;
			}
			// currentGear 1 flips throttle negative, so a full press of 1 becomes −1, and reverse
			// is requested every frame. Only the readers change currentGear, so reverse stays
			// engaged until a forward input sets it back to 0.
			if (currentGear == 1){
				verticalMovement *= -1;
				_vehicle.applyReverse(true);
				reverseEngaged = true;
			} else if (reverseEngaged){
				_vehicle.applyReverse(false);
				reverseEngaged = false;
			}
		}
		// Steering and torque are sent even while the UI is hidden, so hiding controls keeps the
		// last values, decay excluded. When the game is paused (timeScale 0), brakes are applied
		// instead of torque.
		_vehicle.setSteering(horizontalMovement);
		if (Time.timeScale > 0){
			_vehicle.setTorque(verticalMovement,controls);
		} else {
			_vehicle.applyBrakes(true);
			brakesEngaged = true;
		}
		if (lockBrakes){
			_vehicle.applyBrakes(true);
			brakesEngaged = true;
		}
	}//end update	
	
	/// <summary>
	/// Same as hideControls but also sets lockBrakes, so the vehicle stays braked from then on.
	/// </summary>
	public void lockControls(){
		hideUI = true;
		controlPad.SetActiveRecursively(false);
		gas.SetActiveRecursively(false);
		brakes.SetActiveRecursively(false);
		tiltgas.SetActiveRecursively(false);
		tiltbrakes.SetActiveRecursively(false);
		rightControlPad.SetActiveRecursively(false);
		rightgas.SetActiveRecursively(false);
		rightbrakes.SetActiveRecursively(false);
		_camera.SetActiveRecursively(false);
		_options.SetActiveRecursively(false);
		_winch.SetActiveRecursively(false);
		lockBrakes = true;
		_sfx.stopEngineFX();
	}
	
	public void hideControls(){
		hideUI = true;
		controlPad.SetActiveRecursively(false);
		gas.SetActiveRecursively(false);
		brakes.SetActiveRecursively(false);
		tiltgas.SetActiveRecursively(false);
		tiltbrakes.SetActiveRecursively(false);
		rightControlPad.SetActiveRecursively(false);
		rightgas.SetActiveRecursively(false);
		rightbrakes.SetActiveRecursively(false);
		_camera.SetActiveRecursively(false);
		_options.SetActiveRecursively(false);
		_winch.SetActiveRecursively(false);
		_sfx.stopEngineFX();
	}
	
	public void showControls(){
		hideUI = false;
		
		// Joystick presence is checked by name count. With no joystick, one set of pad, gas and
		// brake controls is enabled according to the preference, along with the camera, options
		// and winch buttons. With a joystick, every on-screen control is hidden.
		if (Input.GetJoystickNames().Length == 0){
			switch(controls){
				case control_type.single:
				rightControlPad.SetActiveRecursively(true);
				rightgas.SetActiveRecursively(true);
				rightbrakes.SetActiveRecursively(true);
				controlPad.SetActiveRecursively(false);
				gas.SetActiveRecursively(false);
				brakes.SetActiveRecursively(false);
				tiltgas.SetActiveRecursively(false);
				tiltbrakes.SetActiveRecursively(false);
				_camera.SetActiveRecursively(true);
				_options.SetActiveRecursively(true);
				_winch.SetActiveRecursively(true);
				break;
				
				case control_type.standard:
				if (Input.GetJoystickNames().Length < 1){
					controlPad.SetActiveRecursively(true);
					gas.SetActiveRecursively(true);
					brakes.SetActiveRecursively(true);
					rightControlPad.SetActiveRecursively(false);
					rightgas.SetActiveRecursively(false);
					rightbrakes.SetActiveRecursively(false);
					tiltgas.SetActiveRecursively(false);
					tiltbrakes.SetActiveRecursively(false);
					_camera.SetActiveRecursively(true);
					_options.SetActiveRecursively(true);
					_winch.SetActiveRecursively(true);
				} else {
					controlPad.SetActiveRecursively(false);
					gas.SetActiveRecursively(false);
					brakes.SetActiveRecursively(false);
					rightControlPad.SetActiveRecursively(false);
					rightgas.SetActiveRecursively(false);
					rightbrakes.SetActiveRecursively(false);
					tiltgas.SetActiveRecursively(false);
					tiltbrakes.SetActiveRecursively(false);
					_camera.SetActiveRecursively(false);
					_options.SetActiveRecursively(false);
					_winch.SetActiveRecursively(false);
				}
				break;
				
				case control_type.tilt:
				controlPad.SetActiveRecursively(false);
				gas.SetActiveRecursively(false);
				brakes.SetActiveRecursively(false);
				rightControlPad.SetActiveRecursively(false);
				rightgas.SetActiveRecursively(false);
				rightbrakes.SetActiveRecursively(false);
				tiltgas.SetActiveRecursively(true);
				tiltbrakes.SetActiveRecursively(true);
				_camera.SetActiveRecursively(true);
				_options.SetActiveRecursively(true);
				_winch.SetActiveRecursively(true);
				break;
			}
		} else {
			controlPad.SetActiveRecursively(false);
			gas.SetActiveRecursively(false);
			brakes.SetActiveRecursively(false);
			tiltgas.SetActiveRecursively(false);
			tiltbrakes.SetActiveRecursively(false);
			rightControlPad.SetActiveRecursively(false);
			rightgas.SetActiveRecursively(false);
			rightbrakes.SetActiveRecursively(false);
			_camera.SetActiveRecursively(false);
			_options.SetActiveRecursively(false);
			_winch.SetActiveRecursively(false);
		}
		// Restarts the engine sound and skips input for the next frame. Steering decay and the
		// Vehicle calls in Update still run on that frame.
		_sfx.startEngineFX();
		clearFrame = true;
	}
	
	/// <summary>
	/// Touch is read only when no joystick is reported. Otherwise the joystick is read.
	/// </summary>
	public void multiTouch(){
		if (Input.GetJoystickNames().Length < 1){
			checkTouchControls();
		} else {
			if (!hideUI){
				checkJoystickControls();	
			}
		}
	}
	
	/// <summary>
	/// Steering is read after touch, so tilt steering overwrites any pad steering from the same
	/// frame.
	/// </summary>
	public void multiTouchTilt(){
		checkTouchControls();
		checkSteering();
	}
	
	void checkSteering(){
		float deadZone = .04f;
		float mySign = 0;
		
		// The tilt magnitude is |x| divided by 1.2, capped at 1, then scaled by 4. For example, x
		// = 0.6 gives 0.5 and a value of 2, which Update caps to ±1. The sign of x picks the side.
		float x = Input.acceleration.x;
		float absx = Mathf.Abs(x);
		float mult = absx/1.2f;
		if (mult > 1){
			mult = 1;
		}
		horizontalMovement = 4 * mult;
		mySign = Mathf.Sign(x);

		if (mySign < 0f) {
			steeringRight = true;
		} else if(mySign > 0f){
			steeringLeft = true;
		} else {
			steeringLeft = false;
			steeringRight = false;
		}
	}
	
	void checkMouseControls(){
		//mouse method
		guiHit = Camera.main.GetComponent<GUILayer>();
		mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		// Button presses react only on the frame the mouse button goes down. Pad steering and
		// throttle are read on every frame it is held.
		if (Input.GetMouseButtonDown(0) && !hideUI){
			if (guiHit.HitTest(Input.mousePosition)){
				switch (guiHit.HitTest(Input.mousePosition).name){
				case "options":
					//DO OPTIONS MENU
					_menus.getMenu(menuID.menuTime).SendMessage("pause");
					break;
				case "camera":
					//Toggle player or map camera
					GameObject.Find ("cam_main").GetComponent<smoothTrack>().switchCamera();
					break;
				case "winch":
					_sfx.playSFX("airwrench");	
					_vehicle.resetVehicle(false);
					break;	
				}//end switch on gui names
			}//end if gui hit
		}	
		if (Input.GetMouseButton(0) && !hideUI){
			if (guiHit.HitTest(Input.mousePosition)){
				switch (guiHit.HitTest(Input.mousePosition).name){
				case "controlPad":
					// Horizontal offset from the pad centre in pixels, divided by half the pad's
					// inset width. With a 128-pixel pad, a cursor 32 px right of centre gives −0.5
					// and sets steeringRight.
					if (Input.mousePosition.x > controlPad.transform.position.x * Screen.width){
						horizontalMovement = (controlPad.transform.position.x * Screen.width - Input.mousePosition.x)/(controlPad.guiTexture.pixelInset.width/2);
						steeringRight = true;
					} else if (Input.mousePosition.x < controlPad.transform.position.x * Screen.width){
						horizontalMovement = (Input.mousePosition.x - controlPad.transform.position.x * Screen.width)/(controlPad.guiTexture.pixelInset.width/2);
						steeringLeft = true;
					}
					// A 10-pixel band around the pad centre gives no throttle. Above the band is
					// forward (gear 0), below is reverse (gear 1), and both are capped at 1.
					if (Input.mousePosition.y > controlPad.transform.position.y * Screen.height + 10){
						verticalMovement = (Input.mousePosition.y - controlPad.transform.position.y * Screen.height)/(controlPad.guiTexture.pixelInset.width/2);
						accelerate = true;
						currentGear = 0;
						if (verticalMovement > 1){
							verticalMovement = 1;
						}
					} else if (Input.mousePosition.y < controlPad.transform.position.y * Screen.height - 10){
						verticalMovement = (controlPad.transform.position.y * Screen.height - Input.mousePosition.y)/(controlPad.guiTexture.pixelInset.width/2); 
						accelerate = true;
						currentGear = 1;
						if (verticalMovement > 1){
							verticalMovement = 1;
						}
					}

				break;
			}//end switch
		}
			
		}
	}//end method
	
	void checkTouchControls(){
		//touch method
		Debug.Log ("ControlPad Position: " + (controlPad.transform.position.x * Screen.width));
		guiHit = Camera.main.GetComponent<GUILayer>();
	    // Touches are handled in order, so a later touch overwrites the values set by an earlier
	    // one in the same frame.
	    foreach (Touch touch in Input.touches){
			Debug.Log (touch);
			mouseRay = Camera.main.ScreenPointToRay(touch.position);
			
		    // Buttons fire only on a touch's first phase, so holding a button does not repeat it.
		    // Pad, gas and brake respond to every later phase, including the frame a touch ends.
		    if ((touch.phase == TouchPhase.Began) && !hideUI){
				if (guiHit.HitTest(touch.position)){
					switch (guiHit.HitTest(touch.position).name){
					case "options":
						//DO OPTIONS MENU
						_sfx.playSFX("airwrench");	
						_menus.getMenu(menuID.menuTime).SendMessage("pause");
						break;
					case "camera":
						//Toggle player or map camera
						_sfx.playSFX("airwrench");	
						GameObject.Find ("cam_main").GetComponent<smoothTrack>().switchCamera();
						break;
					case "winch":
						_sfx.playSFX("airwrench");	
						_vehicle.resetVehicle(false);
						break;	
					}//end switch on gui names
				}//end if gui hit
				
			}
			else if (!hideUI){
				if (guiHit.HitTest(touch.position)){
					Debug.Log ("Check Touch Position GUI");
					switch (guiHit.HitTest(touch.position).name){
						case "controlPad":
						switch(controls){
						case control_type.single:
							// In single mode the hit is still named controlPad, but the offset is
							// measured from rightControlPad's centre. Pixels are divided by 64, so
							// a touch 32 px left of centre gives −0.5 with steeringLeft set.
							if (touch.position.x > rightControlPad.transform.position.x * Screen.width){
								horizontalMovement = (rightControlPad.transform.position.x * Screen.width - touch.position.x)/64;
								steeringRight = true;
							}else if (touch.position.x < rightControlPad.transform.position.x * Screen.width){
								horizontalMovement = (touch.position.x - rightControlPad.transform.position.x * Screen.width)/64;
								steeringLeft = true;
							}
							
							break;
							
							case control_type.standard:
							if (touch.position.x > controlPad.transform.position.x * Screen.width){
								horizontalMovement = (controlPad.transform.position.x * Screen.width - touch.position.x)/64;
								steeringRight = true;
							}else if (touch.position.x < controlPad.transform.position.x * Screen.width){
								horizontalMovement = (touch.position.x - controlPad.transform.position.x * Screen.width)/64;
								steeringLeft = true;
							}
							break;
						}
							break;
						
						
						case "gas":
						verticalMovement = 1;
						accelerate = true;
						currentGear = 0;
							break;
							
						// Brake gives full throttle in gear 1, so Update turns it into full
						// reverse rather than setting applyBrakes.
						case "brake":
						verticalMovement = 1;
						accelerate = true;
						currentGear = 1;
							break;
					}//end switch
				}
			}
		}//end foreach 
	}
	
	void checkJoystickControls(){
		// Gives a magnitude, and the flags carry the sign for Update to apply.
		horizontalMovement = Mathf.Abs(Input.GetAxis("Horizontal"));
     	if (Input.GetAxis("Horizontal") > 0f) {
			steeringLeft = true;
		}else if (Input.GetAxis("Horizontal") < 0f) {
			steeringRight = true;
		}
		if (Input.GetAxis("Fire3") > 0f){
			verticalMovement = 1;
			accelerate = true;
			currentGear = 0;
		}
		// Checked after Fire3, so pressing both leaves currentGear at 1, which is reverse.
		if (Input.GetAxis("Fire2") > 0f) {
			verticalMovement = 1;
			accelerate = true;
			currentGear = 1;
		}
		if (Input.GetButtonDown("RightShoulder1")){
			_sfx.playSFX("airwrench");	
			_vehicle.resetVehicle(false);
		}
		if (Input.GetButtonDown("LeftShoulder1")){
			GameObject.Find ("cam_main").GetComponent<smoothTrack>().switchCamera();
		}
	}
}
