/*
 * Covers the trail side from a fresh save: the trail select scene, route choice with its
 * requirement and mode checks, the start sequence and countdown, each control scheme, recovery,
 * camera, clock, pause, trash pickup, the finish screen and progress that lasts across restarts.
 * Most tests go in through StartTrail, which writes a playerData save and loads the first Crawl
 * Maller route directly. The others reach trail select from the garage and wait for scene loads.
 * Stage checks are pinned to frame counts from the waits, so changing a wait changes which stage
 * an assertion sees.
 */
using UnityEngine;
using Xunit;

// Trail select, the trail run and what it saves, each through the example's scenes
// and commands.
public class TrailJobTests : GameTest
{
	/// <summary>
	/// The start is read from the loaded route's GPS marker, so placement checks hold for whichever
	/// route is running.
	/// </summary>
	private static Vector3 StartPoint { get { return GameObject.Find("targetMarker").GetComponent<GPSMarker>().getStart().position; } }

	[Fact]
	public void TrailSelectShowsTheGroupAndMovesBetweenGroups()
	{
		Start();
		// After 110 frames the trails button has loaded the trail select scene, which opens on the
		// Crawl Maller group, needing no stars and no rating.
		Run("click menuGarage btnTrails", "wait 110");
		Assert.Equal("trailSystem", Application.loadedLevelName);
		Assert.Equal("Crawl Maller", Text("menuLevelSelect/trailID"));
		Assert.Equal("UNLOCKS AT 0 STARS", Text("menuLevelSelect/starsRequired"));
		Assert.Equal("x0", Text("menuLevelSelect/starsAcquired"));
		Assert.Equal("TRAIL RATING 0", Text("menuLevelSelect/ratingRequired"));
		Assert.Equal("TrailEnvironments/Crawl Maller_preview", Menu("menuLevelSelect/preview").GetComponent<Renderer>().material.mainTexture.name);
		// The group's routes appear on pass pages, with the second page tray also shown.
		Assert.Equal("Parking Ramps", Text("menuTrailPass0/TrailPass1/trailID"));
		Assert.True(Shown("menuTrailPass1"));
		Run("click menuLevelSelect btnRight");
		// Right moves to the next group, which needs 12 stars and starts with Basin Rim.
		Assert.Equal("UNLOCKS AT 12 STARS", Text("menuLevelSelect/starsRequired"));
		Assert.Equal("Basin Rim", Text("menuTrailPass0/TrailPass0/trailID"));
		// Two lefts go back to Crawl Maller and then wrap to the last group, Granite Gulch; one
		// right wraps forward again.
		Run("click menuLevelSelect btnLeft", "click menuLevelSelect btnLeft");
		Assert.Equal("Granite Gulch", Text("menuLevelSelect/trailID"));
		Run("click menuLevelSelect btnRight");
		Assert.Equal("Crawl Maller", Text("menuLevelSelect/trailID"));
		Run("click menuLevelSelect btnGarage", "wait 110");
		Assert.Equal("garage", Application.loadedLevelName);
	}

	[Fact]
	public void BothTrailPassPagesHoldEightRoutesOfTheGroupAndTheLastStartsItsRun()
	{
		Start("trailSystem");
		Run("click menuLevelSelect btnRight");
		trail_route[] routes = Boss.getTrailSystemInfo().trailRoutes;
		// Route i sits on page i / 4 as button i, so routes 0 to 3 fill page 0 and 4 to 7 fill
		// page 1; the names come from the group shown after the right click.
		for (int i = 0; i < 8; i++) Assert.Equal(routes[i].trailName, Text("menuTrailPass" + i / 4 + "/TrailPass" + i + "/trailID"));
		// Back in the first group, the last button starts a time trial on route 7, and after 320
		// frames of fade and countdown the gas drives the rear wheels.
		Run("click menuLevelSelect btnLeft", "click menuTrailPass1 TrailPass7", "click menuPauseConfirm btnTimeTrial", "wait 320", "touch gas", "wait 5");
		Assert.Equal(7, Boss.getTrailIndex());
		Assert.True(Wheel("RR").motorTorque > 0);
	}

	[Fact]
	public void GamepadMovesFocusRoundTheTrailSelectOneStepAPush()
	{
		Start("trailSystem", 0);
		// A push held for five frames still moves focus only one step, from the level select panel
		// down to pass page 1.
		Run("gamepad on", "wait 110", "axis Vertical 1", "wait 5", "axis Vertical 0");
		Assert.True(Menu("menuTrailPass1").GetComponent<menuTray>().hasFocus);
		Run("axis Horizontal 1", "axis Horizontal 0", "axis Vertical 1", "axis Vertical 0", "axis Vertical 1", "axis Vertical 0");
		Assert.True(Menu("menuTrailPass0").GetComponent<menuTray>().hasFocus);
		Run("axis Vertical -1", "axis Vertical 0");
		Assert.True(Menu("menuLevelSelect").GetComponent<menuTray>().hasFocus);
		// A further push down and Fire3 pick route 5 and open the mode prompt.
		Run("axis Vertical -1", "axis Vertical 0", "button Fire3");
		Assert.Equal(5, Boss.getTrailIndex());
		// Leaving the prompt for trails and pushing down then Fire3 leads back to the garage.
		Run("click menuPauseConfirm btnTrails", "axis Vertical -1", "axis Vertical 0", "button Fire3", "wait 110");
		Assert.Equal("garage", Application.loadedLevelName);
	}

	[Fact]
	public void ChoosingATrailChecksItsRequirementsThenLoadsIt()
	{
		Start("trailSystem");
		Run("click menuLevelSelect btnRight", "click menuTrailPass0 TrailPass0");
		// The second group's first route is refused because it needs 12 stars.
		Assert.Equal("THIS TRAIL REQUIRES 12 STARS", Text("menuRequirementsConfirm/description"));
		Run("click menuRequirementsConfirm btnDone", "click menuLevelSelect btnRight", "click menuTrailPass1 TrailPass4");
		// In the third group, route 4 is refused on vehicle rating, needing 8 or better.
		Assert.Equal("VEHICLE MUST BE RATED 8 OR BETTER", Text("menuRequirementsConfirm/description"));
		Run("click menuRequirementsConfirm btnDone");
		Assert.True(Shown("menuLevelSelect"));
		Run("click menuLevelSelect btnRight", "click menuTrailPass0 TrailPass1");
		Assert.True(Shown("menuPauseConfirm"));
		Run("click menuPauseConfirm btnTrails");
		Assert.True(Shown("menuTrailPass0"));
		// With the route's scene removed, choosing it logs a load failure; the test matches the
		// text exactly as the scripts log it.
		Engine.RemoveScene("CrawlMaller");
		Run("click menuTrailPass0 TrailPass1");
		Assert.Contains("Load Level Falied: CrawlMaller", log.ToString());
		Start("trailSystem");
		// After a fresh start the same choice loads CrawlMaller in time trial mode on route 1.
		Run("click menuTrailPass0 TrailPass1", "click menuPauseConfirm btnTimeTrial", "wait 60");
		Assert.Equal("CrawlMaller", Application.loadedLevelName);
		Assert.Equal("TimeTrial", Boss.getGameMode());
		Assert.Equal(1, Boss.getTrailIndex());
	}

	[Fact]
	public void TrailStartPlacesTheVehicleThenCountsDownToTheLaunch()
	{
		Start("trailSystem");
		// Free run on route 0: 55 frames in, the vehicle stands at the start facing 90 degrees,
		// accessories are off, brakes hold at 500 and only the first collectibles set is active.
		Run("click menuTrailPass0 TrailPass0", "click menuPauseConfirm btnFreeRun", "wait 55");
		Assert.Equal(StartPoint, Vehicle.position);
		Assert.Equal(90f, Vehicle.localEulerAngles.y, 3);
		Assert.Null(Vehicle.Find("Accessories"));
		Assert.Equal(500f, Wheel("RL").brakeTorque);
		Assert.True(GameObject.Find("trailLeader").transform.Find("Collectibles0").gameObject.activeSelf);
		Assert.False(GameObject.Find("trailLeader").transform.Find("Collectibles1").gameObject.activeSelf);
		Assert.Equal(1000f, Camera.main.farClipPlane);
		Run("wait 50");
		// The countdown shows 3 at 105 frames, 2 at 155 and Go at 259.
		GUITexture countdown = GameObject.Find("launchTimer(Clone)").GetComponent<GUITexture>();
		Assert.Equal("Menus/countdown3", countdown.texture.name);
		Run("wait 50");
		Assert.Equal("Menus/countdown2", countdown.texture.name);
		Run("wait 104");
		Assert.Equal("Menus/countdownGo", countdown.texture.name);
		// The last four one-shot clips on the effects source are three start sounds and then go.
		Assert.Equal(new[] { "start", "start", "start", "go" }, Audio("effects").oneShots.ConvertAll(c => c.name).GetRange(Audio("effects").oneShots.Count - 4, 4).ToArray());
		// At the launch the brakes drop to 1, the driving controls appear and the clock takes
		// focus.
		Assert.Equal(1f, Wheel("RL").brakeTorque);
		Assert.NotNull(GameObject.Find("vehicleControls"));
		Assert.True(Menu("menuTime").GetComponent<menuTime>().hasFocus);
		Assert.Equal("00.00.10.00", Text("menuTime/targetTime"));
		// A save with disableFeatures and a single frame of play shows the shorter clip plane and
		// tree distance, and that the launch timer already exists.
		PlayerPrefs.SetString("playerData", "<playerData currentVehicle=\"Coyote\" credits=\"0\" trashCollected=\"0\" totalRecoveries=\"0\" disableFeatures=\"True\" />");
		Start("CrawlMaller", 1);
		Assert.Equal(400f, Camera.main.farClipPlane);
		Assert.Equal(200f, GameObject.Find("Terrain").GetComponent<Terrain>().treeDistance);
		Assert.NotNull(GameObject.Find("launchTimer(Clone)"));
	}

	[Fact]
	public void DrivingTurnsTouchTiltAndGamepadIntoWheelsForEachScheme()
	{
		StartTrail("tilt");
		// Gas drives only the rear wheels at 350 and starts the engine sound.
		Run("touch gas", "wait 2");
		Assert.Equal(0f, Wheel("FL").motorTorque);
		Assert.Equal(350f, Wheel("RR").motorTorque);
		Assert.True(Audio("engine").isPlaying);
		Assert.Equal(0.2f + 2f / 10000f, Audio("engine").pitch, 4);
		// Brake reverses the rear wheels to -350.
		Run("release", "touch brake", "wait 2");
		Assert.Equal(-350f, Wheel("RR").motorTorque);
		// A tilt of 0.15 steers the front wheels 22.5 degrees and leaves the rears straight; the
		// front knuckle turns with them and the steering wheel shows 90.
		Run("release", "tilt 0.15", "wait 1");
		Assert.Equal(22.5f, Wheel("FL").steerAngle, 3);
		Assert.Equal(0f, Wheel("RL").steerAngle);
		Assert.Equal(22.5f, Vehicle.Find("WheelLocationFL/KnuckleFL").localEulerAngles.y, 3);
		Assert.Equal(90f, Vehicle.Find("SteeringWheel").localEulerAngles.z, 3);

		StartTrail("standard");
		// In standard mode a control pad touch at x 32 gives the same 22.5 degrees.
		Run("touch controlPad 32 0", "wait 2");
		Assert.Equal(22.5f, Wheel("FR").steerAngle, 3);

		StartTrail("single");
		// In single mode, x -32 steers -22.5 while gas is held at the same time.
		Run("touch controlPad -32 0", "touch gas", "wait 2");
		Assert.Equal(-22.5f, Wheel("FR").steerAngle, 3);
		Assert.Equal(350f, Wheel("RR").motorTorque);

		StartTrail("standard");
		// With the gamepad, horizontal 0.5 steers 22.5 degrees, Fire3 drives forward and Fire2 in
		// reverse.
		Run("gamepad on", "axis Horizontal 0.5", "axis Fire3 1", "wait 2");
		Assert.Equal(22.5f, Wheel("FL").steerAngle, 3);
		Assert.Equal(350f, Wheel("RL").motorTorque);
		Run("axis Fire3 0", "axis Fire2 1", "wait 2");
		Assert.Equal(-350f, Wheel("RL").motorTorque);
	}

	[Fact]
	public void RecoveryPutsTheVehicleBackAtTheStartAndCountsIt()
	{
		StartTrail("standard");
		// Moving and pushing the vehicle away before winching shows recovery restores the start
		// position and stops it.
		Vehicle.position = new Vector3(40, 3, 40);
		Vehicle.GetComponent<Rigidbody>().velocity = new Vector3(5, 0, 0);
		Run("touch winch");
		Assert.Equal(StartPoint, Vehicle.position);
		Assert.Equal(Vector3.zero, Vehicle.GetComponent<Rigidbody>().velocity);
		Run("release", "gamepad on", "button RightShoulder1");
		// A vehicle at y -11 is put back at the start after one frame without any input.
		Vehicle.position = new Vector3(0, -11, 0);
		Run("wait 1");
		Assert.Equal(StartPoint, Vehicle.position);
		// Three recoveries in all: the winch touch, the RightShoulder1 button and the fall.
		Assert.Equal(3, Boss.countRecoveries());
		Assert.Equal(3, Boss.playerData.totalRecoveries);
	}

	[Fact]
	public void CameraFollowsTheVehicleAndSwitchesToTheMap()
	{
		StartTrail("standard");
		Transform cam = GameObject.Find("cam_main").transform;
		Vehicle.position = new Vector3(100, 1, 20);
		Run("wait 100");
		// After 100 frames the camera sits at x 90 and y 6 against the vehicle at x 100 and y 1,
		// checked to whole units.
		Assert.Equal(90f, cam.position.x, 0);
		Assert.Equal(6f, cam.position.y, 0);
		// The camera touch moves to the map view, 100 above the vehicle at y 101, and
		// LeftShoulder1 on the gamepad brings back the chase view.
		Run("touch camera", "release", "wait 100");
		Assert.Equal(101f, cam.position.y, 0);
		Run("gamepad on", "button LeftShoulder1", "wait 100");
		Assert.Equal(6f, cam.position.y, 0);
	}

	[Fact]
	public void TimeTrialClockShowsTimeTargetsAndStars()
	{
		StartTrail();
		// 260 frames in, the clock reads 01 seconds against a 10 second target with the four-star
		// mark shown.
		Assert.Equal("01", Text("menuTime/second"));
		Assert.Equal("00.00.10.00", Text("menuTime/targetTime"));
		Assert.True(Shown("menuTime/stars4"));
		// After 450 more frames the target rises to 20 seconds and three stars replace four.
		Run("wait 450");
		Assert.Equal("00.00.20.00", Text("menuTime/targetTime"));
		Assert.False(Shown("menuTime/stars4"));
		Assert.True(Shown("menuTime/stars3"));
		// The gpsFound message sets the counter text from its argument.
		Run("send menuTime gpsFound 2/5");
		Assert.Equal("GPS FOUND 2/5", Text("menuTime/gpsFound"));
	}

	[Fact]
	public void PauseStopsTimeAndItsButtonsResumeOrLeave()
	{
		StartTrail();
		Run("touch options", "release");
		// Pausing sets timeScale to 0, hides the options button and gives the pause menu focus, so
		// Time.time stands still across 50 frames.
		Assert.Equal(0f, Time.timeScale);
		Assert.False(GameObject.Find("vehicleControls").transform.Find("options").gameObject.activeSelf);
		Assert.True(Menu("menuPause").GetComponent<menuPause>().hasFocus);
		float paused = Time.time;
		Run("wait 50");
		Assert.Equal(paused, Time.time);
		Run("click menuPause btnResume", "wait 50");
		// After resuming and 50 frames the clock reads 02 seconds.
		Assert.Equal("02", Text("menuTime/second"));
		// Going to the garage from pause restores timeScale to 1 and writes trail progress.
		Run("touch options", "release", "click menuPause btnGarage", "wait 110");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("garage", Application.loadedLevelName);
		Assert.NotEqual("", PlayerPrefs.GetString("playerTrails"));
		StartTrail("standard");
		// On the gamepad Fire1 opens the pause menu, and its trails button leads to trail select.
		Run("gamepad on", "button Fire1");
		Assert.True(Shown("menuPause"));
		Run("click menuPause btnTrails", "wait 110");
		Assert.Equal("trailSystem", Application.loadedLevelName);
		StartTrail();
		Run("touch options");
		Assert.False(Host.Run("click menuPause btnQuit"));
	}

	[Fact]
	public void TrashPaysAndUnlocksItsTrophiesOneAtATime()
	{
		StartTrail();
		// Three cans at 50 each give 150 credits and are counted for the player and for the route.
		Run("send trailBoss collectTrash", "send trailBoss collectTrash", "send trailBoss collectTrash", "wait 5");
		Assert.Equal(3, Boss.countTrash());
		Assert.Equal(3, Boss.playerData.trashCollected);
		Assert.Equal(3, Boss.getTrailInfo().trashCollected);
		Assert.Equal(150, Boss.getCredits());
		// The First Can banner stays up for 240 more frames, and by 280 it has given way to Clean
		// Run, so unlocks show one at a time.
		Assert.Equal("First Can", Text("menuTrophy/title"));
		Run("wait 240");
		Assert.Equal("First Can", Text("menuTrophy/title"));
		Run("wait 40");
		Assert.Equal("Clean Run", Text("menuTrophy/title"));
		Assert.True(Boss.getAchievements()[2].achievementUnlocked);
		Assert.False(Boss.getAchievements()[1].achievementUnlocked);
	}

	[Fact]
	public void FinishShowsResultsPaysAndOffersReplayTrailsOrGarage()
	{
		StartTrail();
		// One can, then the timer is stopped 100 frames after the launch: brakes go back to 500
		// and the gas button hides.
		Run("send trailBoss collectTrash", "wait 99", "send menuTime stopTimer", "wait 1");
		Assert.Equal(500f, Wheel("RL").brakeTorque);
		Assert.False(GameObject.Find("vehicleControls").transform.Find("gas").gameObject.activeSelf);
		// The results give the route number, the time, four stars and a new best, and the route
		// record stores the clock's own total.
		Assert.Equal("Crawl Maller 1", Text("menuResults/trailID"));
		Assert.Equal("03", Text("menuResults/second"));
		Assert.True(Shown("menuResults/stars4"));
		Assert.Equal("NEW BEST RUN!", Text("menuResults/bestTime"));
		Assert.Equal(Menu("menuTime").GetComponent<menuTime>().getTotalTime(), Boss.getTrailInfo().playerTime);
		Assert.Equal(4, Boss.getTrailInfo().playerStars);
		Assert.Equal("1x Cans Collected", Text("menuResults/trashCollected"));
		Assert.Equal("You earned $50!", Text("menuResults/cashEarned"));
		Assert.Equal(300, Boss.getCredits());
		Assert.True(Boss.getAchievements()[5].achievementUnlocked);
		Assert.True(Boss.getAchievements()[3].achievementUnlocked);
		// Replay loads CrawlMaller a second time, counted in the log.
		Run("click menuTrailComplete btnReplay", "wait 60");
		Assert.Equal(2, log.ToString().Split("Loaded scene: CrawlMaller").Length - 1);
		Run("wait 200", "send menuTime stopTimer", "click menuTrailComplete btnTrails", "wait 60");
		Assert.Equal("trailSystem", Application.loadedLevelName);
		// A second finish, then trails, leaves Star Struck in the saved achievements.
		Assert.Contains("Star Struck", PlayerPrefs.GetString("playerAchievements"));
		StartTrail();
		Run("send menuTime stopTimer", "click menuTrailComplete btnGarage", "wait 60");
		Assert.Equal("garage", Application.loadedLevelName);
	}

	[Fact]
	public void ProgressComesBackWhenTheProgramStartsAgain()
	{
		Start();
		Boss.updateCredits(2000);
		// The session buys Badger, puts a hood on the Coyote, changes options and finishes a time
		// trial with one can before leaving for the garage.
		Run("click menuGarage btnVehicles", "click menuVehicles btnRight", "click menuVehicles btnBuy", "click menuVehicles btnDone",
			"click menuGarage btnUpgrade", "click menuPartsList btnHood", "click menuUpgrades btnRight", "click menuUpgrades btnBuy",
			"click menuUpgrades btnEquip", "click menuUpgrades btnDone", "click menuPartsList btnDone",
			"click menuGarage btnOptions", "click menuOptions btnDown", "click menuOptions control1", "click menuOptions qualitySetting", "click menuOptions btnDone",
			"click menuGarage btnTrails", "click menuTrailPass0 TrailPass0", "click menuPauseConfirm btnTimeTrial", "wait 300",
			"send trailBoss collectTrash", "send menuTime stopTimer", "click menuTrailComplete btnGarage");
		// A fresh start reads the saves back: 2000 - 1500 - 250 leaves 250, and the trail finish
		// adds 300 as in the finish test, giving 550.
		Start();
		Assert.Equal("550", Text("menuCash/text"));
		// Badger was bought but never equipped, so Coyote stays current and keeps its hood.
		Assert.Equal("Coyote", Boss.getCurrentVehicle());
		Assert.Equal(0.9f, Boss.getVolumePrefs(), 3);
		Assert.Equal(control_type.single, Boss.getControlPrefs());
		Assert.True(Boss.getQualityPrefs(quality_settings.features));
		Assert.True(Boss.getAchievements()[0].achievementUnlocked);
		Assert.Equal(4, Boss.getTrailInfo("Crawl Maller", 0).playerStars);
		Assert.True(Boss.getVehicleList()[1].vehiclePurchased);
		Assert.True(HasAccessory("Coyote/Accessories/hood_vented"));
	}

	[Fact]
	public void BestRunPanelShowsTheRouteStarsAndTime()
	{
		Start();
		menuController menus = GameObject.Find("Menus").GetComponent<menuController>();
		menus.menuCommand(menuID.menuBestRun, menuAction.activate);
		// 3725.5 seconds is 3600 + 120 + 5.5, so the panel shows hours 01, minutes 02 and seconds
		// 05.
		menus.getMenu(menuID.menuBestRun).GetComponent<menuBestRun>().setBestRun(new trail_route { trailName = "Loading Dock", playerTime = 3725.5f, playerStars = 2 });
		Assert.Equal("Loading Dock", Text("menuBestRun/trailID"));
		Assert.True(Shown("menuBestRun/stars2"));
		Assert.False(Shown("menuBestRun/stars3"));
		Assert.Equal("01:02:05", Text("menuBestRun/hour") + ":" + Text("menuBestRun/minute") + ":" + Text("menuBestRun/second"));
	}

	[Fact]
	public void SuspensionPartsAreBuiltOnTheirMountsAndFollowThem()
	{
		StartTrail("tilt", 1);
		// The hubs are placed at -1 and 1 on x, and the axle tube is scaled to the 2 between them.
		Assert.Equal(-1f, Vehicle.Find("FrontAxle/LeftHub").localPosition.x, 3);
		Assert.Equal(1f, Vehicle.Find("FrontAxle/RightHub").localPosition.x, 3);
		Assert.Equal(2f, Vehicle.Find("FrontAxle/AxleTube").localScale.x);
		Transform bar = Vehicle.Find("LinkMountFrame/tracBar(Clone)");
		Transform lower = Vehicle.Find("CoilMountFrame/coilSpring(Clone)/lowerMount");
		Assert.NotNull(Vehicle.Find("DriveshaftMountCase/driveShaft(Clone)/driveShaft_body"));
		Assert.NotNull(Vehicle.Find("RearAxleHousing/ShockMountAxle/shockShaft(Clone)"));
		Transform coilMount = Vehicle.Find("RearAxleHousing/CoilMountAxle");
		// The coil spring's lower mount sits on the axle's coil mount at first.
		Assert.Equal(coilMount.position, lower.position);
		coilMount.localPosition += new Vector3(0, -0.4f, 0);
		float length = bar.localScale.z;
		Vehicle.Find("RearAxleHousing/LinkMountAxle").localPosition += new Vector3(0, -0.5f, 0);
		// After one frame the lower mount has followed the lowered coil mount, and the trac bar's
		// length has changed with its lowered link mount.
		Run("wait 1");
		Assert.Equal(coilMount.position, lower.position);
		Assert.NotEqual(length, bar.localScale.z);
	}
}
