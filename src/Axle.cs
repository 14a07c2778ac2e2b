/*
 * Places the two knuckle transforms level with this object, one on each side, and sizes the axle
 * tube to span them. The placement runs once in Awake, so later changes to the fields do not move
 * anything.
 */
using UnityEngine;

public class Axle : MonoBehaviour {
	public Transform _axleTube;
	public Transform _leftKnuckle;
	public Transform _rightKnuckle;
	public float hubOffset;
	public float axleWidth = 2.0f;
	
	void Awake(){
		initializeAxle();
	}
	
	/// <summary>
	/// Each knuckle sits half the width plus hubOffset from this object's x, and the tube's x scale
	/// covers the full span. For example, axleWidth 2 and hubOffset 0.25 put the knuckles at x−1.25
	/// and x+1.25 and give a tube scale of 2.5.
	/// </summary>
	void initializeAxle(){
		_leftKnuckle.position = new Vector3(this.transform.position.x - axleWidth/2 - hubOffset, this.transform.position.y, this.transform.position.z);
		_rightKnuckle.position = new Vector3(this.transform.position.x + axleWidth/2 + hubOffset, this.transform.position.y, this.transform.position.z);
		_axleTube.localScale = new Vector3(axleWidth + (hubOffset * 2), 1f, 1f);
	}
}
