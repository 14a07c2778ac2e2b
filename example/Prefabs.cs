// Example host: stands in for the Unity project's assets. Builds the prefabs the scripts load by
// path, and blank placeholder art named after its path.
using UnityEngine;

/// <summary>
/// Each Load call builds new objects and keeps nothing, so loading one path twice gives two
/// separate objects.
/// </summary>
public static class Prefabs
{
	public static Object Load(string path)
	{
		string[] parts = path.Split('/');
		// Exact paths are tried first; the path patterns after the switch handle vehicles, paint
		// and previews.
		switch (path)
		{
			case "Menus/activeButton": return Model("activeButton");
			case "Menus/launchTimer": return LaunchTimer();
			case "Controls/vehicleControls": return VehicleControls();
			case "SuspensionComponents/destinationArrow": return Model("destinationArrow");
			// These parts get one named child at the given local offset, each with its own
			// Renderer.
			case "SuspensionComponents/trackLink": return WithChild("trackLink", "TracLink:TracBarMount", new Vector3(0, 0, 0.3f));
			case "SuspensionComponents/tracBar": return Model("tracBar");
			case "SuspensionComponents/driveShaft": return WithChild("driveShaft", "driveShaft_body", new Vector3(0, 0, 0.2f));
			case "SuspensionComponents/shockBody": return Model("shockBody");
			case "SuspensionComponents/shockShaft": return Model("shockShaft");
			case "SuspensionComponents/coilSpring": return WithChild("coilSpring", "lowerMount", new Vector3(0, -0.5f, 0));
		}
		// A path of the form Vehicles/<name>/<name> builds a truck, so "Vehicles/truckA/truckA"
		// gives Truck("truckA"), while "Vehicles/truckA/other" falls through to the rules below.
		if (parts.Length == 3 && parts[0] == "Vehicles" && parts[1] == parts[2]) return Truck(parts[1]);
		// An accessory becomes a plain model named by its whole path.
		if (parts.Length == 4 && parts[0] == "Vehicles" && parts[2] == "Accessories") return Model(path);
		// Paint textures and trail previews are blank art named by path; any other path gives
		// null. parts[0] always exists, so the preview test also works on one-segment paths.
		if ((parts.Length == 4 && parts[0] == "Vehicles" && parts[2] == "Paint") || (parts[0] == "TrailEnvironments" && path.EndsWith("_preview"))) return Scenes.Art(path);
		return null;
	}

	/// <summary>
	/// A named object with a Renderer, so it can be shown and carry a material.
	/// </summary>
	private static GameObject Model(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<Renderer>();
		return go;
	}

	private static GameObject WithChild(string name, string child, Vector3 childPosition)
	{
		GameObject go = Model(name);
		Scenes.Child(go, child, childPosition).AddComponent<Renderer>();
		return go;
	}

	/// <summary>
	/// Shorthand for Scenes.Child, with the local position passed as three numbers.
	/// </summary>
	private static GameObject Part(GameObject parent, string name, float x, float y, float z)
	{
		return Scenes.Child(parent, name, new Vector3(x, y, z));
	}

	private static GameObject LaunchTimer()
	{
		GameObject go = new GameObject("launchTimer");
		GUITexture texture = go.AddComponent<GUITexture>();
		// The 128-pixel square is centred on the object's position: (-64, -64) to (64, 64).
		texture.pixelInset = new Rect(-64, -64, 128, 128);
		launchTimer timer = go.AddComponent<launchTimer>();
		// The textures run in countdown order: 3, 2, 1, then Go.
		timer.countdownTextures = new[] { Scenes.Art("Menus/countdown3"), Scenes.Art("Menus/countdown2"), Scenes.Art("Menus/countdown1"), Scenes.Art("Menus/countdownGo") };
		timer.countdown_tex = texture;
		return go;
	}

	// The on-screen controls at viewport positions (the root moves to the centre when it wakes);
	// each scheme's pad, gas and brake carry the names the hit tests read.
	private static GameObject VehicleControls()
	{
		GameObject go = new GameObject("vehicleControls");
		vehicleControls controls = go.AddComponent<vehicleControls>();
		controls.controlPad = Gui(go, "controlPad", 0.15f, 0.25f, 128);
		controls.gas = Gui(go, "gas", 0.88f, 0.3f, 100);
		controls.brakes = Gui(go, "brake", 0.74f, 0.2f, 100);
		// The tilt and right-hand schemes reuse the names gas, brake and controlPad, which is why
		// Host.Touch picks the first active control with a name.
		controls.tiltgas = Gui(go, "gas", 0.88f, 0.3f, 100);
		controls.tiltbrakes = Gui(go, "brake", 0.12f, 0.3f, 100);
		controls.rightControlPad = Gui(go, "controlPad", 0.85f, 0.25f, 128);
		controls.rightgas = Gui(go, "gas", 0.12f, 0.35f, 100);
		controls.rightbrakes = Gui(go, "brake", 0.12f, 0.15f, 100);
		controls._options = Gui(go, "options", 0.95f, 0.92f, 64);
		controls._camera = Gui(go, "camera", 0.87f, 0.92f, 64);
		controls._winch = Gui(go, "winch", 0.79f, 0.92f, 64);
		return go;
	}

	private static GameObject Gui(GameObject root, string name, float x, float y, float size)
	{
		// Subtracting 0.5 cancels the root's move to the centre, so the world position equals the
		// viewport position given. Example: gas at 0.88 gets local x 0.38, which becomes 0.88
		// under a root at 0.5.
		GameObject go = Part(root, name, x - 0.5f, y - 0.5f, 1f);
		GUITexture texture = go.AddComponent<GUITexture>();
		texture.texture = Scenes.Art("Controls/" + name);
		// The inset centres the texture on its position: for size 100 it is (-50, -50, 100, 100).
		texture.pixelInset = new Rect(-size / 2, -size / 2, size, size);
		return go;
	}

	// A truck: body, accessories holder, four wheels, a steerable front axle and a solid rear axle
	// with one of each suspension part on its mounts.
	private static GameObject Truck(string name)
	{
		GameObject truck = new GameObject(name);
		truck.AddComponent<Rigidbody>();
		Vehicle vehicle = truck.AddComponent<Vehicle>();
		VehicleAccessories accessories = truck.AddComponent<VehicleAccessories>();
		// The paint material is named after the truck, stored on the accessories and set on the
		// Body's Renderer.
		accessories._vehicleTexture = new Material { name = name + "_paint" };
		Part(truck, "Body", 0, 1, 0).AddComponent<Renderer>().material = accessories._vehicleTexture;
		accessories._accessories = Part(truck, "Accessories", 0, 2, 0);
		Part(accessories._accessories, "roofRack", 0, 0, 0).AddComponent<Renderer>();
		Part(truck, "arrowPosition", 0, 3, 0);
		Part(truck, "CenterMass", 0, 0.5f, 0);
		vehicle._steeringWheel = Part(truck, "SteeringWheel", -0.4f, 1.5f, 0.5f).transform;

		// Index order: 0 FL, 1 FR, 2 RL, 3 RR. Later code relies on this, with 2 and 3 on the rear
		// axle and 0 for the axle shaft's wheel.
		string[] corners = { "FL", "FR", "RL", "RR" };
		vehicle.wheelAssembly = new wheel_assembly[4];
		for (int i = 0; i < 4; i++)
		{
			// Even indices sit on the left (x -1) and the first two at the front (z 1.5). Example:
			// i = 2 (RL) gives x = -1 and z = -1.5.
			float x = i % 2 == 0 ? -1f : 1f, z = i < 2 ? 1.5f : -1.5f;
			GameObject location = Part(truck, "WheelLocation" + corners[i], x, 0.5f, z);
			GameObject knuckle = Part(location, "Knuckle" + corners[i], 0, 0, 0);
			// The collider and dummy hang directly off the truck at the corner, while the visible
			// wheel sits under the knuckle, which sits under the location. The front two wheels
			// steer and the rear two are always driven.
			vehicle.wheelAssembly[i] = new wheel_assembly {
				wheel_collider = Part(truck, "WheelCollider" + corners[i], x, 0.5f, z).AddComponent<WheelCollider>(),
				wheelDummy_transform = Part(truck, "WheelDummy" + corners[i], x, 0.5f, z).transform,
				wheel_location = location.transform,
				wheel_knuckle = knuckle.transform,
				wheel_object = Part(knuckle, "Wheel" + corners[i], 0, 0, 0).transform,
				isSteerable = i < 2,
				alwaysDriven = i >= 2
			};
		}

		// The hubs at x -1 and 1 line up with the front wheels' x positions.
		GameObject frontAxle = Part(truck, "FrontAxle", 0, 0.5f, 1.5f);
		Axle axle = frontAxle.AddComponent<Axle>();
		axle._axleTube = Part(frontAxle, "AxleTube", 0, 0, 0).transform;
		axle._leftKnuckle = Part(frontAxle, "LeftHub", -1, 0, 0).transform;
		axle._rightKnuckle = Part(frontAxle, "RightHub", 1, 0, 0).transform;

		GameObject housing = Part(truck, "RearAxleHousing", 0, 0.5f, -1.5f);
		// The solid axle uses the rear wheels' locations, indices 2 and 3.
		vehicle.solidAxles = new[] { new solid_axle {
			left_locator = vehicle.wheelAssembly[2].wheel_location,
			right_locator = vehicle.wheelAssembly[3].wheel_location,
			axle_housing = housing.transform,
			axle_locator = Part(truck, "RearAxleLocator", 0, 0.5f, -1.5f).transform } };
		vehicle.tractionBars = new[] { new traction_bars {
			// Each mount pair has a frame side under the truck and an axle side under the housing,
			// so the axle-side mount moves with the housing.
			link01_mount = Part(truck, "LinkMountFrame", 0.6f, 1f, -0.5f).transform,
			link02_mount = Part(housing, "LinkMountAxle", 0.6f, 0, 0).transform } };
		vehicle.driveShafts = new[] { new drive_shafts {
			// These loads go back through Resources.Load, with Resources.provider set to this Load
			// as Host.Start sets it, so each call builds a new part.
			driveshaft01_prefab = (GameObject)Resources.Load("SuspensionComponents/driveShaft"),
			driveshaft02_prefab = (GameObject)Resources.Load("SuspensionComponents/driveShaft"),
			driveshaft01_mount = Part(truck, "DriveshaftMountCase", 0, 0.8f, 0).transform,
			driveshaft02_mount = Part(housing, "DriveshaftMountAxle", 0, 0, 0.1f).transform } };
		vehicle.shocks = new[] { new shock_links {
			shockBody_prefab = (GameObject)Resources.Load("SuspensionComponents/shockBody"),
			shockShaft_prefab = (GameObject)Resources.Load("SuspensionComponents/shockShaft"),
			shockBody_mount = Part(truck, "ShockMountFrame", 0.8f, 1.2f, -1.5f).transform,
			shockShaft_mount = Part(housing, "ShockMountAxle", 0.8f, 0, 0).transform } };
		vehicle.coilSprings = new[] { new coil_springs {
			coilSpring_prefab = (GameObject)Resources.Load("SuspensionComponents/coilSpring"),
			coil_mount01 = Part(truck, "CoilMountFrame", -0.8f, 1.2f, -1.5f).transform,
			coil_mount02 = Part(housing, "CoilMountAxle", -0.8f, 0, 0).transform } };
		vehicle.axleShafts = new[] { new axle_shafts {
			axleshaft01_mount = Part(frontAxle, "AxleShaftInner", -0.5f, 0, 0).transform,
			axleshaft02_mount = Part(frontAxle, "AxleShaftOuter", -0.9f, 0, 0).transform,
			wheel = vehicle.wheelAssembly[0].wheel_object } };
		return truck;
	}
}
