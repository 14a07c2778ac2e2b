using UnityEngine;

public class Vehicle : MonoBehaviour {
	/* PUBLIC CLASS INSTANCES */
	public vehicle_specs vehicleSpecs = new vehicle_specs();	// list of vehicles settings
	
	private Transform vehicle;											// the actual vehicle (visable mesh and all data)
	private Transform centerMass;										// where the center of mass should be located

	/* VEHICLE SETTINGS */
	public Transform _steeringWheel;										// the mesh for the steering wheel
	private int CurrentGear;												// must determine which gear to use in shifting

	private int driveMode = 1;												// the mode the vehicle is set to ( 1 = RWD, 2 = 4HLO, 3 = 4HHI, *4 = AWD )
	private float brakeTorque;												// the current amount of brake power
	private float currentTorque;											// the current amount of engine power
	private float currentSteer;												// the current amount of steering control
	private float wheel_mass = 13.5f;										// default mass for the wheel
	private float wheel_radius = .9f;										// default radius for the wheel
	private float wheel_suspensionDistance = 0.10f;							// default suspension distance
	private float wheel_spring = 15f;										// default spring strength
	private float wheel_damper = 500f;										// default damping

	private float wheel_targetPosition;										// target position of wheel

	public float revGain = 1f;
	public float revFalloff = .5f;

	/* PERFORMANCE ASPECTS */
	public link_mounts[] linkMounts;										// the data of tracBar location at the chassis
	public spring_perches[] springPerches;									// the data of where triangle links connect on chassis
	public shock_mounts[] shockMounts;										// the data of shock locations on the axle
	public driveshaft_mounts[] driveshaftMounts;							// the data of driveshaft locations on the chassis and transfer case
	public traction_bars[] tractionBars;									// the instances of traction bars
	public drive_shafts[] driveShafts;										// the instances of additional driveshafts (CV)
	public axle_shafts[] axleShafts;										// the instances of additional axleshafts (Solids)
	public shock_links[] shocks;											// the instances of the shocks
	public coil_springs[] coilSprings;										// the instances of the coil springs
	public wheel_assembly[] wheelAssembly;									// the list of wheel objects
	public solid_axle[] solidAxles;											// the instance of solid axle objects
	public ifs_axle[] ifsAxles;												// the instance of IFS axles (not implemented yet)

	public bool disableSuspension = true;

	/* INTERNAL STUFF */
	private GPSMarker _gps;										// Used in case of using an external GPS system to guide users to destinations
	private jukebox _sfx;										// plays the engine sound effects

	private trailBoss _trailBoss;

	void Awake() {
		name = "Vehicle";

		_trailBoss = GameObject.Find("trailBoss").GetComponent<trailBoss>();

		loadVehicleData();										// set the default wheel data
		
		GameObject arrow = Instantiate(Resources.Load("SuspensionComponents/destinationArrow", typeof (GameObject))) as GameObject;
		arrow.name = "destinationArrow";
		arrow.transform.parent = transform;
		arrow.transform.position = gameObject.transform.Find("arrowPosition").transform.position;

		setAxles();												// setup positions of the cab and axles
		setWheels();											// setup positions of the wheels
		createSuspension();										// create all of the suspension points

		createDriveshafts();									// create CV style driveshafts
		createShocks();											// create the shocks
		createCoilSprings();									// create the Coils

		// Override centerOfMass	
		rigidbody.centerOfMass = gameObject.transform.Find("CenterMass").GetComponent<Transform>().localPosition;

		// This sets the GPS marker for vehicle to follow if one is passed to it
		if (GameObject.Find("targetMarker")) {
			_gps = GameObject.Find("targetMarker").GetComponent<GPSMarker>();
		}

		_sfx = GameObject.Find("SFX").GetComponent<jukebox>();

		// maintain suspension setting
		disableSuspension = _trailBoss.getQualityPrefs(quality_settings.features);
		if (disableSuspension) { hideSuspension(disableSuspension); }
	}

	void Update() {
		if (transform.position.y < -10f) {						// used when ONLY freeroam map is selected to recover vehicle without a checkpoint
			resetVehicle(true);
		}

		updateWheels();											// Update all of the vehicle wheels
		updateSuspension();										// Update all of the links to the suspension system
	}

	/****	C U R R E N T   V E H I C L E   F U N C T I O N S  ********/
	
	/* Responsible for setting the torque to use in shifting gear ratios */
	public void setTorque(float throttle, control_type _controls) {
		currentTorque = vehicleSpecs.EngineTorque * throttle;
		if (throttle > 0) {
			// Each call with throttle above 0 adds throttle * revGain to the RPM, clamped at
			// MaxEngineRPM; with revGain 1 and full throttle that is 1 RPM per call.
			vehicleSpecs.EngineRPM = throttle * revGain + vehicleSpecs.EngineRPM;
			if (vehicleSpecs.EngineRPM > vehicleSpecs.MaxEngineRPM) { vehicleSpecs.EngineRPM = vehicleSpecs.MaxEngineRPM; }
		}else{
			// Off throttle the RPM drops by revFalloff per call but is never pushed below
			// MinEngineRPM; an RPM already at or below 0 is left alone.
			if (vehicleSpecs.EngineRPM > 0) {
				vehicleSpecs.EngineRPM -= revFalloff;
				if (vehicleSpecs.EngineRPM < vehicleSpecs.MinEngineRPM) { vehicleSpecs.EngineRPM = vehicleSpecs.MinEngineRPM; }
			}
		}

		// The pitch is RPM / 10000 plus 0.2, so 3000 RPM gives 0.5; the clamp below keeps it at
		// 0.2 or more.
		float _pitch = Mathf.Abs(vehicleSpecs.EngineRPM/10000f) + 0.2f;
		if (_pitch < 0.2f) { _pitch = 0.2f; }
		_sfx.setEngineFX(_pitch);
	}

	/* Responsible for setting the amount of steering control */
	public void setSteering(float steering) {													
		currentSteer = vehicleSpecs.MaxSteerAngle * steering;
	}

	/* Responsible for setting the wheel spin and steering according to the propper drive mode and steering geometry */
	// Update call is made from the main update() function in Vehicle()
	public void updateWheels() {

		for (int i = 0; i < wheelAssembly.Length; i ++) {
			// A line-locked wheel skips the player's brake and torque and is held with a fixed 500
			// brake and no drive.
			if (!wheelAssembly[i].line_locked) {						// take care of 'line locking' if true

				wheelAssembly[i].wheel_collider.brakeTorque = brakeTorque;		// i might keep it here for demo purposes (not actual driving force)

				// Only the 4WD modes (2 and up) drive the wheels that are not alwaysDriven; RWD (1)
				// and Release (0) leave them to roll.
				if ((wheelAssembly[i].alwaysDriven) || (driveMode > 1)) {					// if vehicle is AWD then this will always resolve to true!
					wheelAssembly[i].wheel_collider.motorTorque = currentTorque;	// setup the torque to drive the wheel
				}

			}else{														// just to handle line lock
				wheelAssembly[i].wheel_collider.brakeTorque = 500f;							
				wheelAssembly[i].wheel_collider.motorTorque = 0f;
			}

			if (wheelAssembly[i].isSteerable) {							// important _isSteerable is set to true and false in the wheel_assembly class!
				// set the steering on the wheels
				wheelAssembly[i].wheel_collider.steerAngle = currentSteer;
				// give the wheels a centrifical acceleration to simulate a caster angle (must do this to make it look right)
				wheelAssembly[i].wheel_knuckle.localEulerAngles = new Vector3(wheelAssembly[i].wheel_knuckle.localEulerAngles.x, wheelAssembly[i].wheel_collider.steerAngle, wheelAssembly[i].wheel_knuckle.localEulerAngles.z);
			}

			// set the steering wheel orientation
			_steeringWheel.transform.localEulerAngles = new Vector3(0, 0, currentSteer * 4f);

			// actual rotation of the wheels is here (separate from the visable wheel object)
			// rev of the wheels is multiplied by the time
			wheelAssembly[i].wheel_object.Rotate(wheelAssembly[i].wheel_collider.rpm * 5f * Time.deltaTime, 0, 0);

			// this recognizes where the wheel is supposed to be when the vehicle hits an obstical and hoists the wheel upwards
			wheelAssembly[i].wheel_location.position = getWheelPosition(wheelAssembly[i].wheel_collider.transform.position, wheelAssembly[i].wheelDummy_transform.transform.up, wheelAssembly[i].wheel_collider.radius, wheelAssembly[i].wheel_collider.suspensionDistance);


		}
	}
	
	private Vector3 getWheelPosition(Vector3 wheelOrigin, Vector3 wheelUp, float wheelRadius, float wheelSuspDistance) {
		RaycastHit hit;
		Vector3 pos;
		
		Debug.DrawLine(wheelOrigin, wheelOrigin + (-wheelUp * (wheelSuspDistance + wheelRadius)));
		// The ray reaches suspension travel plus radius; on a hit the visible wheel sits one
		// radius above the ground, otherwise it hangs at full suspension travel.
		if (Physics.Raycast(wheelOrigin, -wheelUp, out hit, wheelSuspDistance + wheelRadius)) {
			pos = hit.point + (wheelUp * (wheelRadius));
		}else{
			pos = wheelOrigin - (wheelUp * (wheelSuspDistance));
		}
		return pos;		
	}

	/* Responsible for keeping the suspension in place while using the suspension */
	public void updateSuspension() {																			// call is made from main update
		// Update all the links to the suspension system one by one

		//** capture all axle locations according to wheel positions (IFS will be calculated differently)

		for (int i = 0; i < solidAxles.Length; i++) {
			// The axle centre is the midpoint of the two wheel locators, and its roll comes from
			// the locator aimed at the left wheel.
			solidAxles[i].axle_locator.position = (solidAxles[i].left_locator.position / 2) + (solidAxles[i].right_locator.position / 2);
			solidAxles[i].axle_housing.position = solidAxles[i].axle_locator.position;

			solidAxles[i].axle_locator.LookAt(solidAxles[i].left_locator.position);
			solidAxles[i].axle_housing.localEulerAngles = new Vector3(solidAxles[i].axle_housing.localEulerAngles.x,
			                                                          solidAxles[i].axle_housing.localEulerAngles.y,
			                                                          solidAxles[i].axle_locator.localEulerAngles.x);
		}

		// this will only update positions when disableSuspension is false!

		if (!disableSuspension) {
			//***** TRACTION BARS AND TRIANGLE LINKS (Red)

			for (int i = 0; i < tractionBars.Length; i++) {
				// track bar links
				tractionBars[i].link01.transform.LookAt(tractionBars[i].link02_mount.transform);
				tractionBars[i].link02.transform.LookAt(tractionBars[i].link01_mount.transform);

				// traction bar
				tractionBars[i].tracBar.transform.position = 
				getCenterPosition(tractionBars[i].tracBar01_mount.position, tractionBars[i].tracBar02_mount.position);
				tractionBars[i].tracBar.transform.LookAt(tractionBars[i].tracBar01_mount.position);
				tractionBars[i].tracBar.transform.localScale = new Vector3(tractionBars[i].tracBar.transform.localScale.x,
			                                                           tractionBars[i].tracBar.transform.localScale.y,
			                                                           getTracBar_Scale(tractionBars[i].tracBar01_mount.position, tractionBars[i].tracBar02_mount.position));
			
				// reverse the rotation on the local angle in order to maintain the proper wheel orientation in random order
				tractionBars[i].link01.transform.localEulerAngles = new Vector3(tractionBars[i].link01.transform.localEulerAngles.x,                                                             tractionBars[i].link01.transform.localEulerAngles.y,
			                                                                0);
				tractionBars[i].link02.transform.localEulerAngles = new Vector3(tractionBars[i].link02.transform.localEulerAngles.x,                                                             tractionBars[i].link02.transform.localEulerAngles.y,
			                                                                0);
			}

			//****** DRIVESHAFTS (CV) 

			for (int i = 0; i < driveShafts.Length; i++) {
				// setup the tilt and rotation 90 on offset on the axles when using AWD or 2WD locked hubs (up is forwards on the model so needed to do it this way...
				if ((driveShafts[i].alwaysDriven) || (driveMode > 0)) {
					// All shaft spin here reads the rpm of the last wheel in wheelAssembly, so
					// that array must not be empty while shafts exist.
					driveShafts[i].driveshaft01.transform.Rotate(0, 0, -wheelAssembly[wheelAssembly.Length-1].wheel_collider.rpm * 6f * Time.deltaTime);
					driveShafts[i].driveshaft02.transform.Rotate(0, 0, wheelAssembly[wheelAssembly.Length-1].wheel_collider.rpm * 6f * Time.deltaTime);
				}
				// driveshafts
				driveShafts[i].driveshaft01_body.LookAt(driveShafts[i].driveshaft02_body);
				// Both bodies look at each other first, then their z angle is overwritten so the
				// spin shows without breaking the aim.
				driveShafts[i].driveshaft02_body.LookAt(driveShafts[i].driveshaft01_body);

				driveShafts[i].driveshaft01_body.localEulerAngles = new Vector3(driveShafts[i].driveshaft01_body.localEulerAngles.x,
				                                                             	driveShafts[i].driveshaft01_body.localEulerAngles.y,
				                                                            	-wheelAssembly[wheelAssembly.Length-1].wheel_collider.rpm * 6f * Time.deltaTime);
				driveShafts[i].driveshaft02_body.localEulerAngles = new Vector3(driveShafts[i].driveshaft02_body.localEulerAngles.x,
			                                                             	driveShafts[i].driveshaft02_body.localEulerAngles.y,
			                                                            	wheelAssembly[wheelAssembly.Length-1].wheel_collider.rpm * 6f * Time.deltaTime);
			}

			//******* SHOCK LINKS (Magenta) NEED FLIPPED WHEN >> AXLE SIDE

			for (int i = 0; i < shocks.Length; i++) {

				shocks[i].shockBody.transform.LookAt(shocks[i].shockShaft_mount);
				shocks[i].shockShaft.transform.LookAt(shocks[i].shockBody_mount);

				shocks[i].shockBody.transform.localEulerAngles = new Vector3(shocks[i].shockBody.transform.localEulerAngles.x,
				                                                                    shocks[i].shockBody.transform.localEulerAngles.y,
				                                                             		0);

			}

			//******* COIL SPRINGS (Blue)

			for (int i = 0; i < coilSprings.Length; i++) {
				coilSprings[i].coil_locator.position = coilSprings[i].coil_mount02.position;
			}

			//******* AXLE SHAFTS (CV) for SOLIDS

			for (int i = 0; i < axleShafts.Length; i++) {
			
				// setup the tilt and rotation 90 on offset on the axles when using AWD or 2WD locked hubs (up is forwards on the model so needed to do it this way...
				if ((axleShafts[i].alwaysDriven) || (driveMode > 0)) {
					axleShafts[i].axleshaft01_mount.Rotate(wheelAssembly[wheelAssembly.Length-1].wheel_collider.rpm * 6f * Time.deltaTime, 0, 0);
				}

				// LookAt is followed by zeroing z so the mount only turns on x and y.
				axleShafts[i].axleshaft02_mount.LookAt(axleShafts[i].wheel);		// so the mount ONLY rotates on specific axis'
				axleShafts[i].axleshaft02_mount.localEulerAngles = new Vector3(axleShafts[i].axleshaft02_mount.localEulerAngles.x,                                                             axleShafts[i].axleshaft02_mount.localEulerAngles.y,
			                                                                0);
			}

		}


	}

	//*** Gets the position of the cetner between 2 points (used for traction bar links)
	private Vector3 getCenterPosition(Vector3 location1, Vector3 location2) {
		return (location1 / 2) + (location2 / 2);
	}

	//*** Gets the distance of the link in order to determine proper orientation to use
	private float getTracBar_Scale(Vector3 link01, Vector3 link02) {
		// The mount distance itself is the bar's z scale, so a 2.5 unit gap sets it to 2.5.
		return Vector3.Distance(link01, link02);
	}

	//*** Positions the wheels in the model
	private void setWheels() {
		// The wheel collider is placed on the visible wheel so both start from the same point.
		for (int i = 0; i < wheelAssembly.Length; i ++) {										// initialize the wheel collider
			wheelAssembly[i].wheel_location.transform.position = wheelAssembly[i].wheel_object.transform.position;		// set the wheel object position
			wheelAssembly[i].wheel_collider.transform.position = wheelAssembly[i].wheel_location.position;	// align the wheel collider on object
		}
	}

	//*** Creates all of the suspension parts
	private void createSuspension() {
		// traction bars and track links
		for (int i = 0; i < tractionBars.Length; i++) {

			// create the track link points
			tractionBars[i].link01 = Instantiate(Resources.Load("SuspensionComponents/trackLink") as GameObject, tractionBars[i].link01_mount.position, Quaternion.identity) as GameObject;
			tractionBars[i].link02 = Instantiate(Resources.Load("SuspensionComponents/trackLink") as GameObject, tractionBars[i].link02_mount.position, Quaternion.identity) as GameObject;

			// parent the mounts to the parts on the axle and chassis
			tractionBars[i].link01.transform.parent = tractionBars[i].link01_mount;
			tractionBars[i].link02.transform.parent = tractionBars[i].link02_mount;

			// set the new mount points for the TracBar
			tractionBars[i].tracBar01_mount = tractionBars[i].link01.transform.Find("TracLink:TracBarMount").GetComponent<Transform>();
			tractionBars[i].tracBar02_mount = tractionBars[i].link02.transform.Find("TracLink:TracBarMount").GetComponent<Transform>();

			// create the traction bars in between the link mounts
			tractionBars[i].tracBar = Instantiate(Resources.Load("SuspensionComponents/tracBar") as GameObject, getCenterPosition(tractionBars[i].tracBar01_mount.position, tractionBars[i].tracBar02_mount.position), Quaternion.identity) as GameObject;
			// The bar follows the link01 mount through parenting, but its length and aim are reset
			// each frame in updateSuspension.
			tractionBars[i].tracBar.transform.parent = tractionBars[i].link01_mount;		// this is just an instantiated object that is positioned between 2 other points (not actually a child)!
			tractionBars[i].tracBar.transform.LookAt(tractionBars[i].tracBar01_mount.position);
			tractionBars[i].tracBar.transform.localScale = new Vector3(tractionBars[i].tracBar.transform.localScale.x,
			                                                           tractionBars[i].tracBar.transform.localScale.y,
			                                                           getTracBar_Scale(tractionBars[i].tracBar01_mount.position, tractionBars[i].tracBar02_mount.position));
		}
	}

	//*** Creates the driveshaft points
	private void createDriveshafts() {
		//********* DRIVESHAFT CREATION (CV) 
		for (int i = 0; i < driveShafts.Length; i++) {
			driveShafts[i].driveshaft01 = Instantiate(driveShafts[i].driveshaft01_prefab, driveShafts[i].driveshaft01_mount.position, Quaternion.identity) as GameObject;
			driveShafts[i].driveshaft02 = Instantiate(driveShafts[i].driveshaft02_prefab, driveShafts[i].driveshaft02_mount.position, Quaternion.identity) as GameObject;
			driveShafts[i].driveshaft01.transform.parent = driveShafts[i].driveshaft01_mount;
			driveShafts[i].driveshaft02.transform.parent = driveShafts[i].driveshaft02_mount;

			driveShafts[i].driveshaft01_body = driveShafts[i].driveshaft01.transform.Find("driveShaft_body").GetComponent<Transform>();
			driveShafts[i].driveshaft02_body = driveShafts[i].driveshaft02.transform.Find("driveShaft_body").GetComponent<Transform>();

			driveShafts[i].driveshaft01.transform.localEulerAngles = new Vector3(driveShafts[i].driveshaft01.transform.localEulerAngles.x,
			                                                                   180f,
			                                                                   driveShafts[i].driveshaft01.transform.localEulerAngles.z);
			
			driveShafts[i].driveshaft01_body.LookAt(driveShafts[i].driveshaft02_body);
			driveShafts[i].driveshaft02_body.LookAt(driveShafts[i].driveshaft01_body);
		}
	}

	//*** Creates the shockpoints
	private void createShocks() {
		//********* SHOCKS LOCATION  
		for (int i = 0; i < shocks.Length; i++) {
			shocks[i].shockBody = Instantiate(shocks[i].shockBody_prefab, shocks[i].shockBody_mount.position, Quaternion.identity) as GameObject;
			shocks[i].shockShaft = Instantiate(shocks[i].shockShaft_prefab, shocks[i].shockShaft_mount.position, Quaternion.identity) as GameObject;
			shocks[i].shockBody.transform.parent = shocks[i].shockBody_mount;
			shocks[i].shockShaft.transform.parent = shocks[i].shockShaft_mount;
			
			shocks[i].shockBody.transform.LookAt(shocks[i].shockShaft_mount);
			shocks[i].shockShaft.transform.LookAt(shocks[i].shockBody_mount);
		}	
	}

	//*** Creates the coilsprings
	private void createCoilSprings() {
		for (int i = 0; i < coilSprings.Length; i++) {
			coilSprings[i].coilSpring = Instantiate(coilSprings[i].coilSpring_prefab, coilSprings[i].coil_mount01.position, Quaternion.identity) as GameObject;
			coilSprings[i].coilSpring.transform.parent = coilSprings[i].coil_mount01;
			// lowerMount is pinned to the second mount so the spring spans both mounts;
			// updateSuspension repeats this each frame.
			coilSprings[i].coil_locator = coilSprings[i].coilSpring.transform.FindChild("lowerMount").transform;
			coilSprings[i].coil_locator.position = coilSprings[i].coil_mount02.position;
		}
	}

	//*** Sets up the axles (For Solids)
	private void setAxles() {
		for (int i = 0; i < solidAxles.Length; i++) {
			solidAxles[i].axle_housing.transform.position = solidAxles[i].axle_locator.transform.position;
		}
	}

	//*** Gets a particular component for display in an HUD such as speedometer etc...
	public float getComponent(string type) {
		float data = 0f;
		switch(type) {
		case "EngineTorque":
			data = vehicleSpecs.EngineTorque; break;
		
		case "MaxSteerAngle":
			data = vehicleSpecs.MaxSteerAngle; break;
		}
		return data;
	}
	
	//*** Sets the drive mode of the vehicle
	public void setDriveMode (int mode) {
		// mode can be 0 to 3 but 0 is Release so we don't want that
		driveMode = mode;
	}
	
	//*** Grant control of brake torque for the vehicle
	public void applyBrakes (bool brakesPressed) {
		if (brakesPressed) {
			brakeTorque = 500f;
		}else{
			brakeTorque = 1f;
		}
	}
	
	//*** Change the reverse lighting on the vehicle
	public void applyReverse (bool inReverse) {
		
	}
	
	// Responsible for setting one or both of the wheels on the left side of the vehicle to 0 traction for demo purpooses
	public void applyLineLock(bool locked, int wheel){
		// The wheel index must be within wheelAssembly or this throws.
		wheelAssembly[wheel].line_locked = locked;
	}

	/******	B E G I N   V E H I C L E   U P G R A D E   F U N C T I O N S   *****/

	/* The following functions are responsible for tweaking and changing the settings of the vehicles parameters
	 * while the game is playing.  This is done through the garage acceccessories menu.  Suspension and wheels as well as the exterior can be changed
	*/

	//*** Sets the default wheel data
	public void loadVehicleData() {
		wheel_mass = 15f;
		wheel_radius = 1f;
	}
	//***** FUNCTIONS BELOW ARE USED FOR "SHOWROOM" PURPOSES

	//** CHANGE SUSPENSION! (distance)
	public void changeSuspension(float suspensionDistance) {													// this one changes the ride height of the vehicle
		wheel_suspensionDistance = suspensionDistance;
		// Changes the suspension travel on the wheel collider to user entry		
		for (int i = 0; i < wheelAssembly.Length; i ++) {	
			wheelAssembly[i].wheel_collider.suspensionDistance = wheel_suspensionDistance;
		}
	}

	//** CHANGE THE WHEELS! (radius)
	public void changeWheels(float tireSize) {																// this one changes the tire size used on the vehicle
		wheel_radius = tireSize;
		for (int i = 0; i < wheelAssembly.Length; i ++) {
			wheelAssembly[i].wheel_collider.radius = wheel_radius;
			// The wheel mesh keeps a width of 1.1 while its height and depth follow the tire size.
			wheelAssembly[i].wheel_object.localScale = new Vector3(1.1f, tireSize, tireSize);	// change the visible size of the wheel object
		}	
	}

	/*** END OF UPGRADE FUNCTIONS ***/


	//*** Recovers vehicle back to staring position (randomly if no stating point) when you have fallen off a cliff or fallen through the terrain
	public void resetVehicle(bool forceStart = false) {
		Transform _startPosition;

		if (_gps != null) {													// if using a GPS system we need to recognize that!!!
			_startPosition = _gps.getStart();
			transform.localEulerAngles = new Vector3(0f, _startPosition.localEulerAngles.y, 0f);
			transform.position = _startPosition.position;

			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}else{
			// this is used when you drop through the terrain and have decided to restart all over and startFresh is true
			if (GameObject.Find("defaultStart")) {
				_startPosition = GameObject.Find("defaultStart").GetComponent<Transform>();	
			}else{
				// this sets the start position for the vehicle as the center of the world (y = 0) in case there is no "defaultStart" GameObject to specify
				_startPosition = gameObject.transform;
				// With no defaultStart this moves the truck itself to the origin, then down to the
				// ground under the world centre if a ray from 5000 up finds it.
				_startPosition.position = Vector3.zero;
				RaycastHit hit;
				if (Physics.Raycast(new Vector3(0, 5000, 0), -Vector3.up, out hit, 10000)) {
					_startPosition.position = hit.point;
				}
			}
			transform.localEulerAngles = _startPosition.localEulerAngles;
			// The truck is dropped 10 units above the start point; the GPS start above is used
			// with no lift and only its yaw.
			transform.position = _startPosition.position + new Vector3(0, 10, 0);

			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}

		// Runs after either branch so trailBoss is told of every recovery.
		_trailBoss.recoverVehicle();
	
	}

	//*** Check the signs between two float values - used for various functions for disableSuspension control
	private bool checkSign(float first, float second) {
		if (Mathf.Sign(first) == Mathf.Sign(second)) {
			return true;
		}
		return false;
	}

	//*** Show or hide the suspension parts depending on needs (used for offroad functions on low quality!!!
	public void hideSuspension (bool active) {
		disableSuspension = active;
		
		// disable traction bars and track links
		for (int i = 0; i < tractionBars.Length; i++) {
			// disable track links parts
			tractionBars[i].link01.SetActive(!disableSuspension);
			tractionBars[i].link02.SetActive(!disableSuspension);
			
			// disable traction bars 
			tractionBars[i].tracBar.SetActive(!disableSuspension);
		}
		
		// disable driveshafts
		for (int i = 0; i < driveShafts.Length; i++) {
			driveShafts[i].driveshaft01.SetActive(!disableSuspension);
			driveShafts[i].driveshaft02.SetActive(!disableSuspension);
			
			driveShafts[i].driveshaft01_body.gameObject.SetActive(!disableSuspension);
			driveShafts[i].driveshaft02_body.gameObject.SetActive(!disableSuspension);
		}
		
		// disable shock links
		for (int i = 0; i < shocks.Length; i++) {
			shocks[i].shockBody.SetActive(!disableSuspension);
			shocks[i].shockShaft.SetActive(!disableSuspension);
		}
		
		// disable coil springs
		for (int i = 0; i < coilSprings.Length; i++) {
			coilSprings[i].coilSpring.SetActive(!disableSuspension);
		}
		
		// disable axleshafts
		for (int i = 0; i < axleShafts.Length; i++) {
			axleShafts[i].axleshaft01_mount.gameObject.SetActive(!disableSuspension);
			axleShafts[i].axleshaft02_mount.gameObject.SetActive(!disableSuspension);
		}
	}
}
