/*
 * Inspector-editable gearbox, transfer-case and axle ratio arrays, plus the selected gear index.
 */
using UnityEngine;

[System.Serializable]
public partial class vehicle_specs {
	public float[] GearRatio;
	public float[] TcaseGearRatio;
	public float[] AxleRatio;
	public int currentGear;
}	
