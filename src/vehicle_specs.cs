using UnityEngine;

[System.Serializable]
public class vehicle_specs {
	public float EngineRPM;
	public float EngineTorque = 350f;
	public float MaxSteerAngle = 45f;
	public float MaxEngineRPM = 8000f;
	public float MinEngineRPM = 5000f;
	public float[] GearRatio;
	public float[] TcaseGearRatio;
	public float[] AxleRatio;
	public int currentGear;
}	
