/*
 * Declares the shared enumerations that scripts pass as plain arguments, such as the control
 * scheme handed to Vehicle.setTorque.
 */
using UnityEngine;

public enum control_type {
	standard,
	single,
	tilt
}

public enum fadeType {
	fadeSceneIn,
	fadeSceneOut
}

public enum menuAction {
	show,
	hide,
	activate,
	deactivate,
	setFocus,
	clearFocus
}

public enum menuID {
	menuBestRun,
	menuCash,
	menuGarage,
	menuLevelSelect,
	menuPause,
	menuPauseConfirm,
	menuResults,
	menuTime,
	menuTrailComplete,
	menuTrophy,
	menuTrophies,
	menuUpgrades,
	menuVehicles,
	menuDim,
	menuOptions,
	menuOptionsIcon,
	menuTrailPass0,
	menuTrailPass1,
	menuPartsList,
	menuResetConfirm,
	menuRequirementsConfirm,
	menuSupport
}

public enum quality_settings {
	/// <summary>
	/// Vehicle.Awake passes features to trailBoss.getQualityPrefs and, on a true result, hides the
	/// suspension parts.
	/// </summary>
	features
}

public enum requirementType {
	stars,
	rating
}

[System.Serializable]
public enum track_type {
	race,
	trail,
	free
}
