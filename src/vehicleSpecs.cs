using UnityEngine;

public partial class vehicle_specs {
	/* PUBLIC VARIABLES USED BY FUNCTIONS IN VEHICLE SCRIPT AND DOWNWARD */
	public float EngineTorque = 350f;					// amount of power to be supplied to motors
	/// <summary>
	/// setTorque raises this with throttle and lowers it when off throttle, inside MinEngineRPM and
	/// MaxEngineRPM.
	/// </summary>
	public float EngineRPM;						// proportional to the speedometer RPM rating
	public float MaxEngineRPM = 8000f;					// maximum RPM vehicle can achieve
	public float MinEngineRPM = 5000f;					// the lowest value vehicle can go
	/// <summary>
	/// Steering input is multiplied by this, so input in -1..1 gives an angle within plus or minus
	/// this value.
	/// </summary>
	public float MaxSteerAngle = 45f;					// maximum turning radius
}

[System.Serializable]
public class vehicle_accessories {
	// any fender flares (if any)
	public GameObject _fenderFlares;

	// any hood (if any)
	public GameObject _hood;

	// any extra front bumpers (if any)
	public GameObject _frontBumper;

	// any roll cage (if any)
	public GameObject _rollCage;
	
	// any extra rear bumpers (if any)
	public GameObject _rearBumper;

	// any doors (if any)
	public GameObject _doors;

	// any side rockers (if any)
	public GameObject _rockers;

	// any extra snorkels (if any)
	public GameObject _snorkel;

	// any extra wheels (if any)
	public Texture2D _wheels;
	public Texture2D _tires;

	// the vehicles paint option
	public Texture2D _paint;
}

[System.Serializable]
public class paint_colors {
	public string _paintID;
	public Color _paintColor;
	public Color _paintSpec;

	// used for decals graphics
	public Texture2D _paintGraphics;
}

[System.Serializable]
public enum part_type {
	/// <summary>
	/// These names match the typeID strings that setAccessories switches on.
	/// </summary>
	fenderFlare,
	snorkel,
	hood,
	doors,
	frontBumper,
	rearBumper,
	rollCage,
	sliders,
	paint,
	wheels,
	suspension
}
