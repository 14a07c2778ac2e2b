/*
 * Inspector-editable links for one wheel: main and roll-over colliders, related transforms, and
 * flags for line locking, drive and steering.
 */
using UnityEngine;

[System.Serializable]
public class wheel_assembly {
	public WheelCollider wheel_collider;
	public WheelCollider wheel_rollOverCollider;
	public Transform wheelCollider_transform;
	public Transform wheelDummy_transform;
	public Transform wheel_feeler;
	public Transform wheel_location;
	public Transform wheel_knuckle;
	public Transform wheel_object;
	/// <summary>
	/// Defaults: not line-locked, driven and steerable.
	/// </summary>
	public bool line_locked = false;
	public bool alwaysDriven = true;
	public bool isSteerable = true;
}
