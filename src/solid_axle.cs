/*
 * Inspector-visible Transforms for a solid axle: left and right locators, the housing and its
 * locator.
 */
using UnityEngine;

[System.Serializable]
public class solid_axle {
	public Transform left_locator;
	public Transform right_locator;
	public Transform axle_housing;
	public Transform axle_locator;
}
