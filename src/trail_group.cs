using UnityEngine;

/// <summary>
/// A trail system of Data/trailList: its routes and what it takes to enter it.
/// </summary>
[System.Serializable]
public class trail_group {
	public string trailGroupName;
	public string trailGroupDescription;
	public bool trailUnlocked;
	public int trailRating;
	public int starsRequired;
	public trail_route[] trailRoutes;
}
