/*
 * Sets up a trail scene. Awake finds the shared objects, shows the time panel, calls resetTrash,
 * plays the background clip, enables the collectible set for the current trail and shortens draw
 * distances when the features pref is true. Start spawns the vehicle at the GPS start with its
 * brakes on, readies the camera and starts the fade-in whose "launchTimer" action creates the
 * launch timer. beginCourse then adds the vehicle controls.
 */
using UnityEngine;

public class trailLeader : MonoBehaviour {

	private trailBoss _trailBoss;
	private menuController _menu;
	private GPSMarker _gps;
	private jukebox _sfx;
	private GameObject _vehicle;

	public GameObject[] _collectibles;
	public Terrain _terrain;
	public string bgClip = "offroad";

	private void Awake(){
		_trailBoss = GameObject.Find("trailBoss").GetComponent<trailBoss>();
		_menu = GameObject.Find("Menus").GetComponent<menuController>();
		_menu.menuCommand(menuID.menuTime, menuAction.activate);
		_gps = GameObject.Find("targetMarker").GetComponent<GPSMarker>();
		_sfx = GameObject.Find("SFX").GetComponent<jukebox>();
		_trailBoss.resetTrash();
		_sfx.playBG(bgClip);

		if(_collectibles.Length > 0){
			// One collectible set per trail; getTrailIndex must be within _collectibles.
			_collectibles[_trailBoss.getTrailIndex()].SetActive(true);
		}

		if(_trailBoss.getQualityPrefs(quality_settings.features)){
			Camera.main.farClipPlane = 400f;
			if(_terrain != null){
				_terrain.detailObjectDistance = 0f;
				_terrain.treeDistance = 200f;
			} 
		}

	}

	private void Start(){
		// The prefab path repeats the vehicle name: "truckA" loads "Vehicles/truckA/truckA".
		_vehicle = Instantiate(Resources.Load("Vehicles/" + _trailBoss.getCurrentVehicle() + "/" + _trailBoss.getCurrentVehicle()) as GameObject, _gps.getStart().position, Quaternion.identity) as GameObject;
		_vehicle.GetComponent<VehicleAccessories>().removeAccessories();
		// Only the start marker's yaw is copied, so the vehicle spawns upright.
		_vehicle.transform.localEulerAngles = new Vector3(0, _gps.getStart().localEulerAngles.y, 0);
		_vehicle.GetComponent<Vehicle>().applyBrakes(true);
		GameObject.Find("cam_main").GetComponent<smoothTrack>().initializeCamera();
		// Here "launchTimer" names an action for menuDim.runSceneAction, not a level.
		_menu.getMenu(menuID.menuDim).GetComponent<menuDim>().setFadeSceneIn("launchTimer");
	}

	public void beginCourse(){
		Instantiate(Resources.Load("Controls/vehicleControls"), Vector3.zero, Quaternion.identity);
	}
}
