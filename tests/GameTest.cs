using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example host with a save file of its own, runs typed commands and reads what the
// scripts show. Every test also fails when a script threw.
public abstract class GameTest : IDisposable
{
	protected readonly StringBuilder log = new StringBuilder();
	private readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".xml");

	protected GameTest()
	{
		PlayerPrefs.path = prefs;
		Engine.output = line => log.AppendLine(line);
	}

	protected static void Start(string scene = "garage", int frames = 60)
	{
		Host.Start(scene);
		Host.Frames(frames);
	}

	// Straight into the first route of "Crawl Maller", past the fade and the launch countdown.
	protected static void StartTrail(string controls = "tilt", int frames = 260)
	{
		PlayerPrefs.SetString("playerData", "<playerData currentVehicle=\"Coyote\" credits=\"0\" trashCollected=\"0\" totalRecoveries=\"0\" volume=\"1\" controls=\"" + controls + "\" />");
		Start("CrawlMaller", frames);
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands) Host.Run(command);
	}

	protected static GameObject Menu(string path) { return GameObject.Find("Menus").transform.Find(path).gameObject; }
	protected static string Text(string path) { return Menu(path).GetComponent<TextMesh>().text; }
	protected static bool Shown(string path) { return Menu(path).activeInHierarchy; }
	protected static trailBoss Boss { get { return GameObject.Find("trailBoss").GetComponent<trailBoss>(); } }
	protected static Transform Vehicle { get { return GameObject.Find("Vehicle").transform; } }
	protected static bool HasAccessory(string name)
	{
		foreach (Transform part in Vehicle.Find("Body")) if (part.name == "Vehicles/" + name + "(Clone)") return true;
		return false;
	}
	protected static WheelCollider Wheel(string corner) { return Vehicle.Find("WheelCollider" + corner).GetComponent<WheelCollider>(); }
	protected static AudioSource Audio(string name) { return GameObject.Find("SFX").transform.Find(name).GetComponent<AudioSource>(); }

	public void Dispose()
	{
		File.Delete(prefs);
		Assert.Empty(Engine.errors);
	}
}
