using UnityEngine;

/// <summary>
/// One route of a trail group with the player's best run; targetTimes holds bronze to platinum.
/// </summary>
[System.Serializable]
public class trail_route {
	public string trailName;
	public string trailDescription;
	public int trashCollected;
	public float[] targetTimes;
	public float playerTime;
	public int playerStars;
}
