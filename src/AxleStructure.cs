/*
 * Plain data holders that each pair an axle mounting point with a name. The driveshaft and knuckle
 * holders also carry prefab, wheel-mount and drive flags. All fields are private and no members
 * are declared.
 */
using UnityEngine;

public class link_mounts {
	Transform linkMount;
	string linkMountName;
}

public class spring_perches {
	Transform springPerch;
	string springPerchName;
}

public class shock_mounts{
	Transform shockMount;
	string shockMountName;
}

public class driveshaft_mounts{
	Transform driveshaftMount;
	GameObject driveshaftPrefab;
	string driveshaftName;
	bool alwaysDriven;
}
public class knuckle_assemblies{
	Transform knuckle;
	string knuckleName;
	Transform wheelMount;
	bool alwaysDriven;
	Transform axleshaft01_mount, axleshaft02_mount;
}
