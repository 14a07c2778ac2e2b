// Example host: stands in for the Unity editor's player loop and for the player. Turns typed
// commands into input, steps frames and prints what is shown.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Host
{
	// Resets the engine stand-in, registers the scenes and assets and loads the first scene with
	// the objects kept across scenes.
	public static void Start(string firstScene = "intro")
	{
		// Printed floats and vectors use the invariant format, so the output reads the same on any
		// machine's culture settings.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		// Resources.Load goes to Prefabs.Load from here on, so the scenes and trucks built later
		// get their prefabs from it.
		Resources.provider = Prefabs.Load;
		Scenes.Register();
		// BuildKeptObjects is passed as a callback, so the objects kept across scenes are built
		// together with the first scene.
		Engine.Load(firstScene, Scenes.BuildKeptObjects);
	}

	// Runs one command; false once the game has ended.
	public static bool Run(string line)
	{
		// A null separator splits on any whitespace, and empty entries are dropped, so "  wait   3
		// " gives ["wait", "3"] and a blank line gives no words.
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		try
		{
			switch (w[0])
			{
				// wait steps its own frames and returns at once, so it skips the single frame
				// stepped after the switch.
				case "wait": Frames(int.Parse(w[1])); return !Engine.quitRequested;
				// show, quit and unknown commands return without stepping a frame, so they change
				// nothing in the game.
				case "show": Show(w.Length > 1 ? w[1] : null); return true;
				case "quit": return false;
				// The remaining commands only set input; the frame stepped after the switch is
				// when scripts read it.
				case "click": Click(w[1], w[2]); break;
				case "touch": Touch(w[1], w.Length > 2 ? Number(w[2]) : 0f, w.Length > 3 ? Number(w[3]) : 0f); break;
				case "release": Input.ReleaseTouches(); break;
				case "tilt": Input.acceleration = new Vector3(Number(w[1]), 0, 0); break;
				case "gamepad": Input.SetJoystickNames(w[1] == "on" ? new[] { "Gamepad" } : new string[0]); break;
				case "axis": Input.SetAxis(w[1], Number(w[2])); break;
				case "button": Input.PressButton(w[1]); break;
				case "send": Send(w); break;
				default: Print("Unknown command: " + w[0]); return true;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
		{
			// A missing argument (w[1] past the end) or text that is not a number ends up here;
			// the line is reported and the loop goes on.
			Print("Bad command: " + line);
			return true;
		}
		Frames(1);
		return !Engine.quitRequested;
	}

	public static void Frames(int count)
	{
		// Stops as soon as a quit is requested, so "wait 100" can step fewer frames than asked.
		for (int i = 0; i < count && !Engine.quitRequested; i++) Engine.Step();
	}

	private static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
	/// <summary>
	/// With no output handler set, the null-conditional call makes printing do nothing.
	/// </summary>
	private static void Print(string line) { Engine.output?.Invoke(line); }

	// A mouse click on a tray's button, at the point where the menu camera sees it.
	private static void Click(string tray, string button)
	{
		GameObject menus = GameObject.Find("Menus");
		// The path is relative to Menus, so "menuGarage btnTrails" finds the button btnTrails
		// under the tray menuGarage.
		Transform target = menus.transform.Find(tray + "/" + button);
		if (target == null || !target.gameObject.activeInHierarchy)
		{
			Print("No active button " + button + " in " + tray);
			return;
		}
		// The button's world position goes through the Menus camera to a screen point, and the
		// click lands there.
		Input.Click(menus.GetComponent<Camera>().WorldToScreenPoint(target.position));
	}

	// A finger down on an on-screen control, dx, dy pixels from its centre.
	private static void Touch(string name, float dx, float dy)
	{
		// Several controls share a name (Prefabs gives three objects the name gas), so the first
		// active match in Engine.objects order is the one touched.
		foreach (GameObject go in Engine.objects)
		{
			GUITexture gui = go.GetComponent<GUITexture>();
			if (go.name != name || gui == null || !go.activeInHierarchy) continue;
			Vector3 p = gui.transform.position;
			// Viewport position times screen size, plus the inset's centre and the offset.
			// Example: at x 0.15 with width 1024 and inset (-64, -64, 128, 128), x = 153.6 - 64 +
			// 64 + dx = 153.6 + dx.
			Input.AddTouch(new Vector2(p.x * Screen.width + gui.pixelInset.x + gui.pixelInset.width / 2 + dx, p.y * Screen.height + gui.pixelInset.y + gui.pixelInset.height / 2 + dy));
			return;
		}
		Print("No on-screen control " + name);
	}

	private static void Send(string[] w)
	{
		// The "No active object" message matches GameObject.Find, which is given no inactive
		// objects here.
		GameObject target = GameObject.Find(w[1]);
		if (target == null)
		{
			Print("No active object " + w[1]);
			return;
		}
		string message = w[2];
		try
		{
			if (w.Length > 3) target.SendMessage(message, w[3]);
			else target.SendMessage(message);
		}
		catch (Exception e) { Engine.Report(e); }
	}

	private static void Show(string name)
	{
		if (name == null)
		{
			// Without a name, every active root object is printed with its tree.
			foreach (GameObject go in Engine.objects)
				if (go.transform.parent == null && go.activeInHierarchy) ShowTree(go, 0);
			return;
		}
		GameObject found = GameObject.Find(name);
		// GameObject.Find only finds active objects, so this scan lets show reach an inactive
		// object by name; the first match in list order is kept.
		foreach (GameObject go in Engine.objects)
			if (found == null && go.name == name) found = go;
		if (found != null) ShowTree(found, 0);
		else Print("No object " + name);
	}

	private static void ShowTree(GameObject go, int depth)
	{
		StringBuilder line = new StringBuilder(new string(' ', depth * 2) + go.name);
		if (!go.activeInHierarchy) line.Append(" (inactive)");
		Transform t = go.transform;
		line.Append(" pos=" + t.position + " rot=" + t.localEulerAngles + " scale=" + t.localScale);
		TextMesh text = go.GetComponent<TextMesh>();
		if (text != null) line.Append(" text=\"" + text.text + "\"");
		Renderer renderer = go.GetComponent<Renderer>();
		if (renderer != null) line.Append(" texture=" + Name(renderer.material.mainTexture) + " color=" + renderer.material.color);
		GUITexture gui = go.GetComponent<GUITexture>();
		if (gui != null) line.Append(" gui=" + Name(gui.texture));
		WheelCollider wheel = go.GetComponent<WheelCollider>();
		if (wheel != null) line.Append(" motor=" + wheel.motorTorque + " brake=" + wheel.brakeTorque + " steer=" + wheel.steerAngle + " rpm=" + wheel.rpm + " radius=" + wheel.radius + " suspension=" + wheel.suspensionDistance);
		AudioSource audio = go.GetComponent<AudioSource>();
		if (audio != null) line.Append(" clip=" + Name(audio.clip) + " volume=" + audio.volume + " pitch=" + audio.pitch + " playing=" + audio.isPlaying + " oneShots=" + audio.oneShots.Count);
		Print(line.ToString());
		// Only active children are printed, so "(inactive)" appears only on the object show was
		// asked for.
		foreach (Transform child in t)
			if (child.gameObject.activeInHierarchy) ShowTree(child.gameObject, depth + 1);
	}

	/// <summary>
	/// A missing texture or clip prints as "none".
	/// </summary>
	private static string Name(UnityEngine.Object o) { return o == null ? "none" : o.name; }
}
