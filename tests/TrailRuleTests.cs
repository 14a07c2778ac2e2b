/*
 * Drives the trail game through the GameTest harness: each fact starts a scene or trail, feeds
 * scripted commands to Run, then checks menu text, shown objects, wheel and engine values, and
 * trail and achievement data read back through Boss. The save fact calls Start a second time and
 * expects what was saved before it to come back.
 */
using UnityEngine;
using Xunit;

// The rules the trail jobs rest on: requirements, best runs, star targets, engine revs, steering,
// achievements and what a save brings back.
public class TrailRuleTests : GameTest
{
	[Fact]
	public void RequirementsLetInAtExactlyTheStarsAndRatingNeeded()
	{
		Start("trailSystem");
		// Judging by the save fact's checks, the arguments after the names are trash, time and
		// stars, so these three trails hold 9 stars between them.
		Boss.setTrailData("Crawl Maller", "Loading Dock", 0, 5f, 4);
		Boss.setTrailData("Crawl Maller", "Parking Ramps", 0, 50f, 4);
		Boss.setTrailData("Crawl Maller", "Culvert Run", 0, 90f, 1);
		Run("click menuLevelSelect btnRight", "click menuTrailPass0 TrailPass0");
		Assert.Equal("VEHICLE MUST BE RATED 5 OR BETTER", Text("menuRequirementsConfirm/description"));
		Run("click menuRequirementsConfirm btnDone");
		// Until vehicle 1 is bought and driven, the pass shows the rating message; afterwards the
		// same click opens the confirm and selects the Boulder Basin group.
		Boss.buyVehicle(1);
		Boss.switchVehicle("Badger");
		Run("click menuTrailPass0 TrailPass0");
		Assert.True(Shown("menuPauseConfirm"));
		Assert.Equal("Boulder Basin", Boss.getTrailGroup());
	}

	[Fact]
	public void BestRunIsStoredOnTheFirstAndABetterRunButNotAWorseOne()
	{
		StartTrail();
		// The first finished run has no earlier time to beat, so it is always reported as a new
		// best.
		Run("wait 100", "send menuTime stopTimer");
		float first = Boss.getTrailInfo().playerTime;
		Assert.Equal("NEW BEST RUN!", Text("menuResults/bestTime"));
		Run("click menuTrailComplete btnReplay", "wait 310", "send menuTime stopTimer");
		float better = Boss.getTrailInfo().playerTime;
		Assert.Equal("NEW BEST RUN!", Text("menuResults/bestTime"));
		Assert.True(better < first);
		// This slower run must leave the stored time at the better run and show that time as the
		// previous best.
		Run("click menuTrailComplete btnReplay", "wait 400", "send menuTime stopTimer");
		Assert.Equal("PREVIOUS BEST " + Menu("menuResults").GetComponent<menuResults>().convertTime(better), Text("menuResults/bestTime"));
		Assert.Equal(better, Boss.getTrailInfo().playerTime);
	}

	[Fact]
	public void StarTargetsStepDownAsTheClockPassesThem()
	{
		StartTrail();
		// At this point the target shown is 30 seconds and two stars are still possible; later
		// every target and star is hidden, and the run records -1 stars.
		Run("wait 950");
		Assert.Equal("00.00.30.00", Text("menuTime/targetTime"));
		Assert.True(Shown("menuTime/stars2"));
		Assert.False(Shown("menuTime/stars3"));
		Run("wait 1500");
		Assert.False(Shown("menuTime/targetTime"));
		Assert.False(Shown("menuTime/stars0"));
		Run("send menuTime stopTimer");
		Assert.False(Shown("menuResults/stars0"));
		Assert.Equal(-1, Boss.getTrailInfo().playerStars);
	}

	[Fact]
	public void EngineRevsStayWithinTheirBoundsAndSetThePitch()
	{
		StartTrail();
		Vehicle truck = Vehicle.GetComponent<Vehicle>();
		// One full-throttle step from 7999.5 is held at the 8000 ceiling, which gives pitch 1.
		truck.vehicleSpecs.EngineRPM = 7999.5f;
		truck.setTorque(1f, control_type.tilt);
		Assert.Equal(8000f, truck.vehicleSpecs.EngineRPM);
		Assert.Equal(1f, Audio("engine").pitch, 4);
		// The expected pitches fit a straight line from 0.2 at 0 rpm to 1 at 8000: at 5000 rpm,
		// 0.2 + 0.8 * 5000 / 8000 = 0.7.
		truck.revFalloff = 4000f;
		truck.setTorque(0f, control_type.tilt);
		Assert.Equal(5000f, truck.vehicleSpecs.EngineRPM);
		Assert.Equal(0.7f, Audio("engine").pitch, 4);
		// Falloff from zero revs must stop at 0 rather than going negative.
		truck.vehicleSpecs.EngineRPM = 0f;
		truck.setTorque(0f, control_type.tilt);
		Assert.Equal(0f, truck.vehicleSpecs.EngineRPM);
		Assert.Equal(0.2f, Audio("engine").pitch, 4);
	}

	[Fact]
	public void SteeringReturnsToCentreStepByStepButTiltHoldsIt()
	{
		StartTrail("standard");
		// A touch right of centre for 2 frames leaves some angle 4 frames after release, and 10
		// more frames bring it back to zero.
		Run("touch controlPad 32 0", "wait 2", "release", "wait 4");
		Assert.InRange(Wheel("FL").steerAngle, 1f, 21f);
		Run("wait 10");
		Assert.Equal(0f, Wheel("FL").steerAngle);
		StartTrail("tilt");
		// With tilt, the angle follows the current tilt, so returning to 0 centres it and holding
		// -0.15 keeps it at -22.5.
		Run("tilt 0.15", "tilt 0", "wait 20");
		Assert.Equal(0f, Wheel("FL").steerAngle);
		Run("tilt -0.15", "wait 20");
		Assert.Equal(-22.5f, Wheel("FL").steerAngle, 3);
	}

	[Fact]
	public void AchievementsUnlockOnceWhenTheirValueIsReached()
	{
		Start();
		Boss.checkAchievement("trash", 0.5f);
		Assert.False(Boss.getAchievements()[0].achievementUnlocked);
		Boss.checkAchievement("trash", 1f);
		Boss.checkAchievement("trash", 5f);
		Assert.True(Boss.getAchievements()[0].achievementUnlocked);
		Assert.False(Boss.getAchievements()[1].achievementUnlocked);
		// Split returns one piece more than there are matches, so 2 means the unlock was logged
		// once even though both 1 and 5 reach the target.
		Assert.Equal(2, log.ToString().Split("Achievement Unlocked!").Length);
		Run("wait 300");
		Assert.Equal("First Can", Text("menuTrophy/title"));
		Boss.checkAchievementByName("Crawl Maller", 4f);
		Assert.False(Boss.getAchievements()[5].achievementUnlocked);
	}

	[Fact]
	public void SavesBringBackTrailsPartsAndTrophiesSilently()
	{
		Start();
		Boss.buyPart("Winch Bumper");
		Boss.installPart("frontBumper", "Winch Bumper");
		Boss.setTrailData("Granite Gulch", "Granite Steps", 4, 123.5f, 2);
		// Unlocking with false here lets the reload check that no trophy title appears.
		Boss.checkAchievement("stars", 5f, false);
		Boss.saveVehicles();
		Boss.saveTrails();
		Boss.saveAchievements();
		Start();
		Assert.Equal("TRUCK RATING 4", Text("menuCash/trailRating"));
		Assert.True(HasAccessory("Coyote/Accessories/frontBumper_winch"));
		trail_route steps = Boss.getTrailInfo("Granite Gulch", 1);
		Assert.Equal(123.5f, steps.playerTime);
		Assert.Equal(2, steps.playerStars);
		Assert.Equal(4, steps.trashCollected);
		Assert.True(Boss.getAchievements()[3].achievementUnlocked);
		Assert.Equal("", Text("menuTrophy/title"));
	}

	[Fact]
	public void VehicleCallsSetDriveLineLockWheelsAndSuspension()
	{
		StartTrail("standard");
		Vehicle truck = Vehicle.GetComponent<Vehicle>();
		Assert.Equal(350f, truck.getComponent("EngineTorque"));
		Assert.Equal(45f, truck.getComponent("MaxSteerAngle"));
		truck.setDriveMode(0);
		// Drive mode 0 with wheel 3 locked leaves torque only on the rear left wheel, while the
		// locked rear right gets 500 brake torque; mode 2 then drives the front wheels too.
		truck.applyLineLock(true, 3);
		Run("touch gas", "wait 2");
		Assert.Equal(0f, Wheel("FL").motorTorque);
		Assert.Equal(350f, Wheel("RL").motorTorque);
		Assert.Equal(0f, Wheel("RR").motorTorque);
		Assert.Equal(500f, Wheel("RR").brakeTorque);
		truck.setDriveMode(2);
		Run("wait 1");
		Assert.Equal(350f, Wheel("FL").motorTorque);
		truck.changeWheels(1.3f);
		truck.changeSuspension(0.25f);
		Assert.Equal(1.3f, Wheel("RR").radius);
		// The wheel mesh's z scale follows the new radius.
		Assert.Equal(1.3f, Vehicle.Find("WheelLocationFL/KnuckleFL/WheelFL").localScale.z);
		Assert.Equal(0.25f, Wheel("FL").suspensionDistance);
	}

	[Fact]
	public void RecoveryWithoutAGpsUsesDefaultStartElseTheGround()
	{
		Start();
		// Falling to y -11 triggers recovery to 10 above the origin, or 10 above defaultStart when
		// it exists; each recovery is counted.
		Vehicle.position = new Vector3(3, -11, 3);
		Run("wait 1");
		Assert.Equal(new Vector3(0, 10, 0), Vehicle.position);
		new GameObject("defaultStart").transform.position = new Vector3(5, 2, 5);
		Vehicle.position = new Vector3(3, -11, 3);
		Run("wait 1");
		Assert.Equal(new Vector3(5, 12, 5), Vehicle.position);
		Assert.Equal(2, Boss.countRecoveries());
	}
}
