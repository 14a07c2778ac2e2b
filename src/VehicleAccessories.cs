using UnityEngine;
using System.Collections;

public class VehicleAccessories : MonoBehaviour {
	
	/* VEHICLE ACCESSORIES DESCRIPTIONS
	 * 
	 * These accessories are the ones loaded onto the vehicle
	 * for display puposes in the garage and during races or trails
	 * 
	 * ** NOTE ** this script is meant to be attached to the vehicle itself 
	 * (just like all of the other scripts in repsonsible for the vehicle)
	*/
	
	private trailBoss _trailBoss;						// handle to the trailBoss object

	private Vehicle _vehicle;							// handle the vehicle object for this script
	private Transform _body;							// handles the body mesh of the vehicle
	public GameObject _accessories;						// parent gameobject ot hold all roof racks, lights, etc...

	public string vehicleName;							// used for defining vehicle
	
	public Material _vehicleTexture;					// the actual vehicle material to use

	private vehicle_accessories vehicleAccessories = new vehicle_accessories();

	//* Loads current vehicle with correct accessories
	void Awake () {
		// get handle to the trailBoss									(1)
		_trailBoss = GameObject.Find("trailBoss").GetComponent<trailBoss>();

		// get the current vehicle to engage texture mapping			(2)
		vehicleName = _trailBoss.getCurrentVehicle();		

		// handle the Vehicle and components							(3)
		_vehicle = gameObject.GetComponent<Vehicle>();
		_body = gameObject.transform.Find("Body");

		// create a new accessory list
		Hashtable currentAccessories = _trailBoss.getInstalledParts();
		
		// Each installed part is applied in Hashtable order, which is not fixed.
		foreach (DictionaryEntry _part in currentAccessories) {
			setAccessories(_part.Key.ToString(), _part.Value.ToString());
		}
	}
	
	//*** Sets the vehicles accessory properties with the selected purchased upgrades from trailBoss script
	public void setAccessories(string typeID, string partName) {
		Texture2D newVehicleTexture;

		switch (typeID) {
		case "doors":
			vehicleAccessories._doors = installNewPart(vehicleAccessories._doors, typeID, partName); break;

		case "fenderFlare":
			vehicleAccessories._fenderFlares = installNewPart(vehicleAccessories._fenderFlares, typeID, partName); break;

		case "frontBumper":
			vehicleAccessories._frontBumper = installNewPart(vehicleAccessories._frontBumper, typeID, partName); break;

		case "hood":
			vehicleAccessories._hood = installNewPart(vehicleAccessories._hood, typeID, partName); break;

		case "paint":
			// Paint textures load from Vehicles/<vehicle>/Paint/<vehicle>_<part>; this changes the
			// shared material, so every user of it gets the new texture.
			newVehicleTexture = Resources.Load("Vehicles/" + vehicleName + "/Paint/" + vehicleName + "_" + partName) as Texture2D;
			_vehicleTexture.mainTexture = newVehicleTexture;
			break;

		case "wheels":
			// The part name must parse as a float for wheels and suspension, or float.Parse
			// throws.
			_vehicle.changeWheels(float.Parse(partName)); break;

		case "suspension":
			_vehicle.changeSuspension(float.Parse(partName)); break;

		case "rearBumper":
			vehicleAccessories._rearBumper = installNewPart(vehicleAccessories._rearBumper, typeID, partName); break;

		case "rollCage":
			vehicleAccessories._rollCage = installNewPart(vehicleAccessories._rollCage, typeID, partName); break;

		case "sliders":
			vehicleAccessories._rockers = installNewPart(vehicleAccessories._rockers, typeID, partName); break;

		case "snorkel":
			vehicleAccessories._snorkel = installNewPart(vehicleAccessories._snorkel, typeID, partName); break;
		}
	}
	
	//*** Removes old vehicle part and replaces with new (if any)
	private void removeOldPart(GameObject oldpart) {
		if (oldpart != null) {
			Destroy(oldpart);
		}
	}
	
	/// <summary>
	/// The old part is always removed first; "none" leaves the slot empty and returns null.
	/// </summary>
	private GameObject installNewPart(GameObject oldpart, string typeID, string partName) {
		removeOldPart(oldpart);

		if (partName != "none") {
			// Accessories load from Vehicles/<vehicle>/Accessories/<type>_<part> and are set onto
			// the body at local zero position and rotation.
			GameObject newpart = Instantiate(Resources.Load("Vehicles/" + vehicleName + "/Accessories/" + typeID + "_" + partName) as GameObject, _body.transform.position, Quaternion.identity) as GameObject;
			newpart.transform.parent = _body.transform;
			newpart.transform.localPosition = new Vector3(0, 0, 0);
			newpart.transform.localEulerAngles = new Vector3(0, 0, 0);
			return newpart;
		}
		return null;
	}
	
	/*** PUBLIC FUNCTIONS BELOW ***/
	
	//*** Responsible for removing any installed parts from the vehicle.  Returns a bare vehicle
	public void removeAccessories() {
		// Parts put on by installNewPart hang under the body, not under _accessories, so they are
		// not removed here.
		Destroy(_accessories);	
		_accessories = null;
	}
}
