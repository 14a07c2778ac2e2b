using UnityEngine;

/// <summary>
/// One part a vehicle can wear. partType holds a part_type name; partModelID names the model, or
/// the tire radius, suspension travel or paint for those types.
/// </summary>
[System.Serializable]
public class part_list {
	public string partName;
	public string partDescription;
	public string partModelID;
	public string partPreview;
	public string partType;
	public int partCost;
	public int partRating;
	public bool partPurchased;
	public bool partInstalled;
}
