using UnityEngine;

/// <summary>
/// One vehicle of the catalogue in Data/vehicleList, with its parts; trailBoss.loadVehicles fills it.
/// </summary>
[System.Serializable]
public class vehicle_list {
	public string vehicleName;
	public string vehicleDescription;
	public string vehicleModelID;
	public string vehiclePreview;
	public int vehicleCost;
	public int vehicleRating;
	public bool vehiclePurchased;
	public part_list[] parts;
}
