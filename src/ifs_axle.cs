/*
 * Inspector-visible Transforms for an independent front axle: a locator and knuckle on each side,
 * plus that side's upper and lower arms.
 */
using UnityEngine;

[System.Serializable]
public class ifs_axle {
	public Transform left_locator;
	public Transform right_locator;
	public Transform left_knuckle;
	public Transform right_knuckle;
	public Transform left_upperArm;
	public Transform left_lowerArm;
	public Transform right_upperArm;
	public Transform right_lowerArm;
}
