using UnityEngine;

/// <summary>
/// Sits on the trail's "targetMarker" object and hands out the trail's start point.
/// </summary>
public class GPSMarker : MonoBehaviour {
	public Transform _start;								// where the vehicle starts and is recovered to

	public Transform getStart(){
		return _start;
	}
}
