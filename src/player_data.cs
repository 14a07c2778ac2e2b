using UnityEngine;

/// <summary>
/// The player's saved state; trailBoss.savePlayerData writes it and loadPlayerData reads it.
/// </summary>
[System.Serializable]
public class player_data {
	public string currentVehicle;
	public int credits;
	public int trashCollected;
	public int totalRecoveries;
	public float volume;
	public control_type control;
	public bool disableFeatures;
}
