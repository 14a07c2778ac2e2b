// Example host: stands in for the Unity editor's scenes. Builds the objects kept across scenes
// (trailBoss, SFX, Menus with its trays) and each scene the scripts load, by the name they load.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using UnityEngine;

/// <summary>
/// menus and buttonCell are shared by BuildMenus, Tray and Button. menus must be set before the
/// first Tray call, and buttonCell keeps counting across every tray.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The running cell index gives every button its own place on one grid.
	/// </summary>
	private static int buttonCell;
	private static GameObject menus;

	public static void Register()
	{
		// Register resets the count, so each Start lays out the buttons from the first cell again.
		buttonCell = 0;
		Engine.AddScene("intro", BuildIntro);
		Engine.AddScene("garage", BuildGarage);
		Engine.AddScene("trailSystem", () => new GameObject("trailSystem").AddComponent<trailSystem>());
		XmlDocument trails = new XmlDocument();
		// Each trailGroup becomes a scene named after its name attribute with the spaces removed,
		// so "Group One" becomes "GroupOne".
		trails.LoadXml(Resources.Load("Data/trailList").ToString());
		foreach (XmlNode group in trails.SelectNodes("//trailGroup"))
		{
			// routes is declared inside the loop, so each lambda captures its own group's route
			// count.
			int routes = group.SelectNodes(".//trailRoute").Count;
			Engine.AddScene(group.Attributes["name"].Value.Replace(" ", ""), () => BuildTrail(routes));
		}
	}

	public static GameObject Child(GameObject parent, string name, Vector3 localPosition = default)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the local position and rotation, so both are relative to the
		// parent.
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	/// <summary>
	/// Blank 1×1 art whose name records the path it stands for.
	/// </summary>
	public static Texture2D Art(string path) { return new Texture2D(1, 1) { name = path }; }

	private static void BuildIntro()
	{
		GameObject logo = new GameObject("logo");
		logoFade fade = logo.AddComponent<logoFade>();
		fade.introLogos = new[] { Art("Logos/studio"), Art("Logos/publisher") };
		// The first logo is shown from the start; fadeDelayLength is 2 and levelToLoad is garage.
		logo.AddComponent<GUITexture>().texture = fade.introLogos[0];
		fade.levelToLoad = "garage";
		fade.fadeDelayLength = 2f;
		fade._logos = Child(logo, "logos");
		fade._logos.AddComponent<Renderer>();
		fade._logoDim = Child(logo, "logoDim");
		fade._logoDim.AddComponent<Renderer>();
	}

	private static void BuildGarage()
	{
		garage shop = new GameObject("Garage").AddComponent<garage>();
		shop.parts = new[] { part_type.frontBumper, part_type.fenderFlare, part_type.snorkel, part_type.hood, part_type.doors, part_type.rearBumper,
			part_type.rollCage, part_type.sliders, part_type.paint, part_type.wheels, part_type.suspension };
		shop._menuIDs = new[] { menuID.menuGarage, menuID.menuOptionsIcon };
		Ground("Floor");
	}

	private static void BuildTrail(int routes)
	{
		trailLeader leader = new GameObject("trailLeader").AddComponent<trailLeader>();
		// One Collectibles set per route, each holding three trash objects.
		leader._collectibles = new GameObject[routes];
		for (int i = 0; i < routes; i++)
		{
			leader._collectibles[i] = Child(leader.gameObject, "Collectibles" + i);
			// Route i, item k sits at x = 20i + 5k. Example: route 1, trash2 is at (30, 0.5, 30).
			for (int k = 0; k < 3; k++) Child(leader._collectibles[i], "trash" + k, new Vector3(20 * i + 5 * k, 0.5f, 30)).AddComponent<Renderer>();
			// Each set starts inactive.
			leader._collectibles[i].SetActive(false);
		}
		leader._terrain = new GameObject("Terrain").AddComponent<Terrain>();
		GameObject marker = new GameObject("targetMarker");
		GameObject start = Child(marker, "start", new Vector3(10, 1, 20));
		// The start point faces 90 degrees around y.
		start.transform.localEulerAngles = new Vector3(0, 90, 0);
		marker.AddComponent<GPSMarker>()._start = start.transform;
		GameObject cam = new GameObject("cam_main");
		// The camera carries the MainCamera tag.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<GUILayer>();
		cam.AddComponent<smoothTrack>();
		Ground("Ground");
	}

	private static void Ground(string name)
	{
		GameObject ground = new GameObject(name);
		// A 1000×1×1000 box centred at y -0.5 puts its top surface at y 0.
		ground.transform.position = new Vector3(0, -0.5f, 0);
		ground.AddComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);
	}

	//--------------------------------------------------------
	//	OBJECTS KEPT ACROSS SCENES
	//--------------------------------------------------------

	public static void BuildKeptObjects()
	{
		// trailBoss comes first, then SFX, then Menus with its trays.
		new GameObject("trailBoss").AddComponent<trailBoss>();
		GameObject sfx = new GameObject("SFX");
		jukebox box = sfx.AddComponent<jukebox>();
		// These names are what jukebox.playSFX and playBG look up.
		box._soundEffects = Clips("btn01", "airwrench", "start", "go");
		box._music = Clips("menus", "offroad");
		box._engineClip = new AudioClip { name = "engine" };
		box._sfxSource = Child(sfx, "effects").AddComponent<AudioSource>();
		box._musicSource = Child(sfx, "music").AddComponent<AudioSource>();
		box._engineSource = Child(sfx, "engine").AddComponent<AudioSource>();
		BuildMenus();
	}

	private static audio_file[] Clips(params string[] names)
	{
		List<audio_file> clips = new List<audio_file>();
		foreach (string n in names) clips.Add(new audio_file { audioName = n, audioClip = new AudioClip { name = n } });
		return clips.ToArray();
	}

	private static void BuildMenus()
	{
		menus = new GameObject("Menus");
		// The trays sit at local z 10, so they end up at z 0, far from the scene content at x
		// 5000.
		menus.transform.position = new Vector3(5000, 0, -10);
		// An orthographic size of half the screen height gives one world unit per pixel, so a
		// 50-unit button cell is 50 pixels.
		menus.AddComponent<Camera>().orthographicSize = Screen.height / 2f;
		menuController controller = menus.AddComponent<menuController>();
		// The dim sits one unit further from the camera than the trays, which are at z 10.
		controller._dim = Child(menus, "dim", new Vector3(0, 0, 11));
		controller._dim.AddComponent<Renderer>();
		controller._dim.SetActive(false);
		List<menuTray> trays = new List<menuTray>();

		trays.Add(Tray<menuBestRun>(false));
		trays.Add(Tray<menuCash>(false));
		trays.Add(Tray<menuGarage>(false, "btnTrails", "btnVehicles", "btnUpgrade", "btnTrophies", "btnOptions", "btnInfo", "btnQuit"));
		trays.Add(Tray<menuLevelSelect>(false, "btnGarage").Extra("btnLeft", "btnRight"));
		trays.Add(Tray<menuPause>(false, "btnResume", "btnTrails", "btnGarage", "btnQuit"));
		trays.Add(Tray<menuPauseConfirm>(false, "btnFreeRun", "btnTimeTrial", "btnTrails"));
		trays.Add(Tray<menuResults>(false));
		trays.Add(Tray<menuTime>(false));
		trays.Add(Tray<menuTrailComplete>(false, "btnReplay", "btnTrails", "btnGarage"));
		// menuTrophy, menuOptionsIcon and menuSupportIcon are the only trays active at start. The
		// trophy tray gets two 0.5-second animation states.
		menuTrophy trophy = Tray<menuTrophy>(true);
		Animation animation = trophy.gameObject.AddComponent<Animation>();
		animation.AddState("menuTrophy_showTrophy", 0.5f);
		animation.AddState("menuTrophy_hideTrophy", 0.5f);
		trays.Add(trophy);
		menuTrophies trophies = Tray<menuTrophies>(false, "btnDone").Extra("btnPrev", "btnNext");
		// Four trophy entries, each filled with children under its own trophy0 to trophy3 object.
		trophies._trophyList = new trophy_entry[4];
		for (int i = 0; i < 4; i++)
		{
			trophies._trophyList[i] = new trophy_entry();
			Fill(trophies._trophyList[i], Child(trophies.gameObject, "trophy" + i));
		}
		trays.Add(trophies);
		menuUpgrades upgrades = Tray<menuUpgrades>(false, "btnBuy", "btnDone").Extra("btnEquip", "btnLeft", "btnRight");
		// _buttons[0] is btnBuy because Tray adds the buttons in the order given.
		upgrades._btnBuy = upgrades._buttons[0].gameObject;
		upgrades._btnEquip = upgrades.transform.Find("btnEquip").gameObject;
		trays.Add(upgrades);
		menuVehicles vehicles = Tray<menuVehicles>(false, "btnBuy", "btnDone").Extra("btnEquip", "btnLeft", "btnRight");
		vehicles._btnBuy = vehicles._buttons[0].gameObject;
		vehicles._btnEquip = vehicles.transform.Find("btnEquip").gameObject;
		trays.Add(vehicles);
		menuDim dim = Tray<menuDim>(false);
		// The dim tray's object becomes every tray's _sceneFade in the loop below.
		dim.gameObject.AddComponent<Renderer>();
		trays.Add(dim);
		menuOptions options = Tray<menuOptions>(false, "btnDone", "btnReset", "btnQuit").Extra("btnUp", "btnDown", "control0", "control1", "control2", "qualitySetting");
		options._control0 = Child(options.transform.Find("control0").gameObject, "mark");
		options._control1 = Child(options.transform.Find("control1").gameObject, "mark");
		options._control2 = Child(options.transform.Find("control2").gameObject, "mark");
		options._quality = Child(options.transform.Find("qualitySetting").gameObject, "mark");
		trays.Add(options);
		trays.Add(Tray<menuOptionsIcon>(true, "SupportIcon", "OptionsIcon"));
		// The two pages hold passes 0 to 3 and 4 to 7, and each page points to the other.
		menuTrailPass page0 = TrailPasses("menuTrailPass0", 0);
		menuTrailPass page1 = TrailPasses("menuTrailPass1", 4);
		page0._otherTrails = page1;
		page1._otherTrails = page0;
		trays.Add(page0);
		trays.Add(page1);
		trays.Add(Tray<menuPartsList>(false, "btnFrontBumper", "btnLiftKit", "btnHood", "btnDoors", "btnSnorkel", "btnTires",
			"btnRearBumper", "btnFenderFlares", "btnRockSliders", "btnRollCage", "btnPaint", "btnDone"));
		trays.Add(Tray<menuResetConfirm>(false, "btnYes", "btnNo"));
		menuRequirementsConfirm requirements = Tray<menuRequirementsConfirm>(false, "btnDone");
		requirements.starsRequired = "MORE STARS NEEDED";
		requirements.starsDescription = "Earn stars on the open trails.";
		requirements.trailRatingRequired = "TRUCK RATING TOO LOW";
		requirements.trailRatingDescription = "Upgrade your vehicle in the garage.";
		trays.Add(requirements);
		trays.Add(Tray<menuSupport>(false, "btnDone", "btnWeb", "btnSupport"));
		trays.Add(Tray<menuSupportIcon>(true, "SupportIcon"));

		// Runs after all the fields above are set; Fill only fills empty fields, so those set
		// earlier are kept.
		foreach (menuTray tray in trays)
		{
			Fill(tray, tray.gameObject);
			tray.useJoystick = true;
			tray._sceneFade = dim.gameObject;
			// Only these five trays use the dim.
			tray.usesDim = tray is menuPause || tray is menuPauseConfirm || tray is menuResults || tray is menuResetConfirm || tray is menuRequirementsConfirm;
		}
		controller._menus = trays.ToArray();
	}

	// A tray under Menus, named as its class, with its buttons in the order of its gamepad input.
	private static T Tray<T>(bool active, params string[] buttons) where T : menuTray
	{
		// The tray's name is its class name, which is the path Host.Click builds. TrailPasses
		// renames its pages afterwards.
		GameObject go = Child(menus, typeof(T).Name, new Vector3(0, 0, 10));
		T tray = go.AddComponent<T>();
		List<Transform> list = new List<Transform>();
		foreach (string b in buttons) list.Add(Button(go, b).transform);
		tray._buttons = list.ToArray();
		// The tray is deactivated only after its buttons are added.
		go.SetActive(active);
		return tray;
	}

	// Buttons a tray handles by click or shoulder button but not in its gamepad order.
	private static T Extra<T>(this T tray, params string[] buttons) where T : menuTray
	{
		// The extra buttons are created under the tray but left out of _buttons.
		foreach (string b in buttons) Button(tray.gameObject, b);
		return tray;
	}

	private static menuTrailPass TrailPasses(string name, int first)
	{
		menuTrailPass page = Tray<menuTrailPass>(false, "TrailPass" + first, "TrailPass" + (first + 1), "TrailPass" + (first + 2), "TrailPass" + (first + 3));
		page.gameObject.name = name;
		page._trailPass = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			page._trailPass[i] = page._buttons[i].gameObject;
			// Each pass is tagged with its page's name.
			page._trailPass[i].tag = name;
			Fill(page._trailPass[i].AddComponent<trailPass>(), page._trailPass[i]);
		}
		return page;
	}

	private static GameObject Button(GameObject tray, string name)
	{
		// Rows hold 24 cells spaced 50 apart, starting at (-600, 320). Example: cell 25 is column
		// 1, row 1, at (-550, 270).
		GameObject button = Child(tray, name, new Vector3(-600 + (buttonCell % 24) * 50, 320 - (buttonCell / 24) * 50, 0));
		buttonCell++;
		// Each button is tagged with its tray's name.
		button.tag = tray.name;
		// A 40×40 collider inside a 50-unit cell leaves a gap between neighbouring buttons.
		button.AddComponent<BoxCollider>().size = new Vector3(40, 40, 1);
		return button;
	}

	// Gives each empty text, object and star list field of the target's own class a child of that name.
	private static void Fill(object target, GameObject parent)
	{
		// DeclaredOnly skips fields inherited from menuTray, so only the fields of the tray's own
		// class are filled.
		foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			object value = f.GetValue(target);
			// Leading underscores are dropped: _trailID becomes the child trailID.
			string childName = f.Name.TrimStart('_');
			if (f.FieldType == typeof(TextMesh) && value == null)
				f.SetValue(target, Child(parent, childName).AddComponent<TextMesh>());
			else if (f.FieldType == typeof(GameObject) && value == null)
			{
				GameObject go = Child(parent, childName);
				go.AddComponent<Renderer>();
				f.SetValue(target, go);
			}
			else if (f.FieldType == typeof(GameObject[]) && ((Array)value).Length == 0)
			{
				// An empty star list gets five children, from name0 to name4.
				GameObject[] stars = new GameObject[5];
				for (int i = 0; i < stars.Length; i++) stars[i] = Child(parent, childName + i);
				f.SetValue(target, stars);
			}
		}
	}
}
