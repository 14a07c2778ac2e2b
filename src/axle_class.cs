/*
 * Inspector-editable groups for suspension and driveline parts. Each group pairs prefabs or
 * spawned GameObjects with the Transforms they attach between: shock body and shaft, two
 * driveshaft halves, axle shafts with their wheel, traction-bar links, and coil springs with their
 * locator and two mounts. System.Serializable lets Unity show these nested inside a component.
 */
using UnityEngine;

[System.Serializable]
public class shock_links {
	public GameObject shockBody_prefab;
	public GameObject shockShaft_prefab;
	public GameObject shockBody;
	public GameObject shockShaft;
	public Transform shockBody_mount;
	public Transform shockShaft_mount;
}

[System.Serializable]
public class drive_shafts {
	public GameObject driveshaft01_prefab;
	public GameObject driveshaft02_prefab;
	public GameObject driveshaft01;
	public GameObject driveshaft02;
	public Transform driveshaft01_mount;
	public Transform driveshaft02_mount;
	public Transform driveshaft01_body;
	public Transform driveshaft02_body;
	/// <summary>
	/// Defaults to true, so a new entry counts as driven unless it is cleared in the Inspector.
	/// </summary>
	public bool alwaysDriven = true;
}

[System.Serializable]
public class axle_shafts {
	public Transform axleshaft01_mount;
	public Transform axleshaft02_mount;
	public Transform wheel;
	/// <summary>
	/// Defaults to true, as in drive_shafts.
	/// </summary>
	public bool alwaysDriven = true;  
}

[System.Serializable]
public class traction_bars {
	public GameObject link01;
	public GameObject link02;
	public Transform link01_mount;
	public Transform link02_mount;
	public Transform tracBar01_mount;
	public Transform tracBar02_mount;
	public GameObject tracBar;
}

[System.Serializable]
public class coil_springs {
	public GameObject coilSpring_prefab;
	public GameObject coilSpring;
	public Transform coil_locator;
	public Transform coil_mount01;
	public Transform coil_mount02;
}
