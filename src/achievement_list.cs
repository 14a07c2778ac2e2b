using UnityEngine;

/// <summary>
/// One trophy of Data/achievementsList; it unlocks once a reported value of its type reaches
/// achievementValue.
/// </summary>
[System.Serializable]
public class achievement_list {
	public string achievementTitle;
	public string achievementDescription;
	public string achievementType;
	public string achievementIcon;
	public float achievementValue;
	public bool achievementUnlocked;
}
