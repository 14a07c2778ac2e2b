using UnityEngine;

/// <summary>
/// The trail camera on "cam_main": follows the "Vehicle" from behind, or looks down on it from
/// above in the map view.
/// </summary>
public class smoothTrack : MonoBehaviour {
	public Transform target;
	public float distance = 10f;							// how far behind the vehicle the player view sits
	public float height = 5f;								// how high above the vehicle the player view sits
	public float mapHeight = 100f;							// how high above the vehicle the map view sits
	public float damping = 3f;								// how quickly the camera catches up
	private bool mapView;

	public void initializeCamera(){
		target = GameObject.Find("Vehicle").transform;
		mapView = false;
		transform.position = getViewPosition();
		transform.LookAt(target);
	}

	//*** Toggles between the player view and the overhead map view
	public void switchCamera(){
		mapView = !mapView;
	}

	void Update(){
		if(target == null)	return;
		transform.position = Vector3.Lerp(transform.position, getViewPosition(), damping * Time.deltaTime);
		transform.LookAt(target);
	}

	private Vector3 getViewPosition(){
		if(mapView)	return target.position + Vector3.up * mapHeight;
		return target.position - target.forward * distance + Vector3.up * height;
	}
}
