/*
 * Each test loads a scene with Start and advances frames, types menu commands through Run, then
 * reads menu texts, visibility, wheel settings and the PlayerPrefs strings the scripts write. The
 * GameTest helpers reach objects by hierarchy paths under Menus, Vehicle and SFX, so renaming any
 * of those objects breaks these lookups. Credits are often granted straight through
 * trailBoss.updateCredits, so shop flows can be tried without earning money first. Each test gets
 * its own prefs file, deleted afterwards, and fails if any script logged an error.
 */
using UnityEngine;
using Xunit;

// The garage and its menus, each through the example's own scenes and commands.
public class GarageJobTests : GameTest
{
	[Fact]
	public void IntroShowsEachLogoThenFadesToTheGarage()
	{
		// After 120 frames the first logo is up and the dim overlay is fully clear at alpha 0.
		Start("intro", 120);
		Transform logo = GameObject.Find("logo").transform;
		Assert.Equal("Logos/studio", logo.Find("logos").GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal(0f, logo.Find("logoDim").GetComponent<Renderer>().material.color.a);
		Host.Frames(200);
		Assert.Equal("Logos/publisher", logo.Find("logos").GetComponent<Renderer>().material.mainTexture.name);
		// The garage only appears after both logos, 520 frames in all (120 + 200 + 200), with cash
		// starting at 0.
		Host.Frames(200);
		Assert.Equal("garage", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Vehicle"));
		Assert.Equal("0", Text("menuCash/text"));
	}

	[Fact]
	public void GarageStandsTheVehicleWithItsPartsAndShowsCash()
	{
		// The save marks the winch bumper installed and the stock bumper not, so the garage must
		// build its accessories from the saved list rather than from defaults.
		PlayerPrefs.SetString("playerVehicles", "<playerVehicles><vehicle name=\"Coyote\"><parts><part name=\"Stock Front Bumper\" installed=\"False\" /><part name=\"Winch Bumper\" installed=\"True\" /></parts></vehicle></playerVehicles>");
		Start();
		Assert.True(HasAccessory("Coyote/Accessories/frontBumper_winch"));
		Assert.Equal("Vehicles/Coyote/Paint/Coyote_white", Vehicle.Find("Body").GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal(1f, Wheel("FL").radius);
		Assert.Equal(0.1f, Wheel("FL").suspensionDistance);
		Assert.Equal("0", Text("menuCash/text"));
		// The stock rating of 3 plus the installed winch bumper gives the 4 shown here.
		Assert.Equal("TRUCK RATING 4", Text("menuCash/trailRating"));
		Assert.False(Shown("menuDim"));
		Assert.True(Menu("menuGarage").GetComponent<menuGarage>().hasFocus);
	}

	[Fact]
	public void VehicleShopPreviewsBuysEquipsAndSaves()
	{
		Start();
		Run("click menuGarage btnVehicles");
		Assert.Equal("STOCK VEHICLE RATING 3", Text("menuVehicles/vehicleRating"));
		Assert.True(Shown("menuVehicles/active"));
		// Right from the first vehicle previews Badger, which is not owned, so the active mark
		// hides and its price of 1500 shows.
		Run("click menuVehicles btnRight", "wait 1");
		Assert.Equal("Badger", Text("menuVehicles/vehicleName"));
		Assert.False(Shown("menuVehicles/active"));
		Assert.Equal(500f, Wheel("RR").brakeTorque);
		Assert.Equal("1500", Text("menuVehicles/cost"));
		Assert.Equal("Vehicles/Badger/Paint/Badger_white", Vehicle.Find("Body").GetComponent<Renderer>().material.mainTexture.name);
		// 2000 credits minus Badger's 1500 leaves the 500 that the cash text shows once the buy
		// goes through.
		Boss.updateCredits(2000);
		Run("click menuVehicles btnBuy", "click menuVehicles btnEquip");
		Assert.Equal("500", Text("menuCash/text"));
		Assert.Equal("TRUCK RATING 5", Text("menuCash/trailRating"));
		Run("click menuVehicles btnDone");
		Assert.True(Shown("menuGarage"));
		// Both stores are checked: playerData records the equipped vehicle, and playerVehicles
		// gains an entry for the one bought.
		Assert.Contains("currentVehicle=\"Badger\"", PlayerPrefs.GetString("playerData"));
		Assert.Contains("<vehicle name=\"Badger\">", PlayerPrefs.GetString("playerVehicles"));
	}

	[Fact]
	public void PartsShopPreviewsBuysAndEquipsOnTheVehicle()
	{
		Start();
		// 1000 credits minus the Vented Hood's 250 gives the 750 checked after the buy.
		Boss.updateCredits(1000);
		Run("click menuGarage btnUpgrade", "click menuPartsList btnHood");
		Assert.Equal("Stock Hood", Text("menuUpgrades/partName"));
		Assert.True(Shown("menuUpgrades/installed"));
		Run("click menuUpgrades btnRight");
		Assert.False(Shown("menuUpgrades/installed"));
		Assert.Equal("VEHICLE RATING +1", Text("menuUpgrades/partRating"));
		Assert.Equal("250", Text("menuUpgrades/cost"));
		Assert.True(HasAccessory("Coyote/Accessories/hood_vented"));
		Run("click menuUpgrades btnBuy", "click menuUpgrades btnEquip", "click menuUpgrades btnDone");
		Assert.Equal("750", Text("menuCash/text"));
		// The hood's +1 on the stock rating of 3 gives the truck rating of 4.
		Assert.Equal("TRUCK RATING 4", Text("menuCash/trailRating"));
		Assert.Contains("name=\"Vented Hood\" installed=\"True\"", PlayerPrefs.GetString("playerVehicles"));
		// The next tires are only previewed, yet the wheel collider radius and the wheel model's y
		// scale both become 1.2.
		Run("click menuPartsList btnTires", "click menuUpgrades btnRight");
		Assert.Equal(1.2f, Wheel("RR").radius);
		Assert.Equal(1.2f, Vehicle.Find("WheelLocationRR/KnuckleRR/WheelRR").localScale.y);
		// Leaving the tires without buying and previewing a lift kit shows radius 1 again, so Done
		// puts back the installed tires while the lift kit sets its own suspension travel.
		Run("click menuUpgrades btnDone", "click menuPartsList btnLiftKit", "click menuUpgrades btnRight");
		Assert.Equal(1f, Wheel("RR").radius);
		Assert.Equal(0.3f, Wheel("RR").suspensionDistance);
		Run("click menuUpgrades btnDone", "click menuPartsList btnDone");
		Assert.True(Shown("menuGarage"));
	}

	[Fact]
	public void TrophiesShowFourAtATimeWithTheirMarks()
	{
		Start();
		// One can unlocks the first trophy, so trophy0 shows its lit mark while trophy1 keeps the
		// unlit one.
		Boss.collectTrash();
		Run("click menuGarage btnTrophies");
		Assert.Equal("1 - 4 of 8", Text("menuTrophies/trophySet"));
		Assert.Equal("First Can", Text("menuTrophies/trophy0/title"));
		Assert.Equal("Pick up your first can.", Text("menuTrophies/trophy0/subtitle"));
		Assert.True(Shown("menuTrophies/trophy0/trophyOn"));
		Assert.True(Shown("menuTrophies/trophy1/trophyOff"));
		// Next shifts the window of four by one trophy, from 1 - 4 to 2 - 5, not by a whole page.
		Run("click menuTrophies btnNext");
		Assert.Equal("2 - 5 of 8", Text("menuTrophies/trophySet"));
		Assert.Equal("Can Collector", Text("menuTrophies/trophy0/title"));
		Run("click menuTrophies btnPrev", "click menuTrophies btnDone");
		Assert.True(Shown("menuGarage"));
	}

	[Fact]
	public void OptionsSetVolumeControlsAndQualityThenSave()
	{
		Start();
		Run("click menuGarage btnOptions");
		Assert.Equal("VOLUME 100", Text("menuOptions/volume"));
		// One step down lowers volume from 100 to 90, and the music source gets 0.9, compared to
		// three decimal places to absorb float error.
		Run("click menuOptions btnDown");
		Assert.Equal("VOLUME 90", Text("menuOptions/volume"));
		Assert.Equal(0.9f, Audio("music").volume, 3);
		Run("click menuOptions control0");
		Assert.True(Shown("menuOptions/control0/mark"));
		Assert.False(Shown("menuOptions/control2/mark"));
		// Turning quality off deactivates suspension parts on the vehicle at once, shown here by
		// the trac bar.
		Run("click menuOptions qualitySetting");
		Assert.Equal("OFF - Best Performance", Text("menuOptions/qualityDescription"));
		Assert.False(Vehicle.Find("LinkMountFrame/tracBar(Clone)").gameObject.activeSelf);
		Run("click menuOptions btnDone");
		Assert.True(Shown("menuGarage"));
		// The three options are saved side by side, with control0 stored as standard.
		Assert.Contains("volume=\"0.9\" controls=\"standard\" disableFeatures=\"True\"", PlayerPrefs.GetString("playerData"));
	}

	[Fact]
	public void ResetAsksThenDeletesTheSavesAndReloadsTheGarage()
	{
		Start();
		Boss.updateCredits(500);
		Boss.savePlayerData();
		// An achievement is unlocked and saved before the reset so the test can later show it is
		// gone.
		Boss.checkAchievement("trash", 1f);
		Boss.saveAchievements();
		Run("click menuGarage btnOptions", "click menuOptions btnReset");
		Assert.True(Shown("menuResetConfirm"));
		Run("click menuResetConfirm btnNo");
		Assert.True(Shown("menuGarage"));
		// The 110 frames of waiting give the reset time to reload the garage scene.
		Run("click menuGarage btnOptions", "click menuOptions btnReset", "click menuResetConfirm btnYes", "wait 110");
		Assert.Equal("", PlayerPrefs.GetString("playerData"));
		Assert.Equal(0, Boss.getCredits());
		Assert.Equal("0", Text("menuCash/text"));
		// Splitting the log on the load message and subtracting one counts its occurrences: one
		// load from Start and one from the reset makes 2.
		Assert.Equal(2, log.ToString().Split("Loaded scene: garage").Length - 1);
		// Saving achievements again after the reset and then restarting shows the in-memory list
		// was cleared too, not only the stored string.
		Boss.saveAchievements();
		Start();
		Assert.False(Boss.getAchievements()[0].achievementUnlocked);
	}

	[Fact]
	public void SupportOpensFromEachEntryAndOpensTheAddresses()
	{
		Start();
		// Opening support from the parts list hides both the parts list and the cash panel.
		Run("click menuGarage btnUpgrade", "click menuSupportIcon SupportIcon");
		Assert.False(Shown("menuPartsList"));
		Assert.False(Shown("menuCash"));
		Assert.True(Shown("menuSupport"));
		Run("click menuSupport btnSupport", "click menuSupport btnWeb");
		// Each support button logs an Open URL line with its own target.
		Assert.Contains("Open URL: mailto:support@studio.example", log.ToString());
		Assert.Contains("Open URL: http://www.game.example", log.ToString());
		Run("click menuSupport btnDone");
		Assert.True(Shown("menuGarage"));
		Run("click menuGarage btnInfo");
		Assert.True(Shown("menuSupport"));
		// A fresh start resets the menus so the options tray's support icon can be tried on its
		// own.
		Start();
		Run("click menuOptionsIcon SupportIcon");
		Assert.True(Shown("menuSupport"));
	}

	[Fact]
	public void QuitEndsTheProgramFromGarageAndOptions()
	{
		Start();
		// Host.Run is expected to return false once a command has quit the program.
		Assert.False(Host.Run("click menuGarage btnQuit"));
		Start();
		Run("click menuOptionsIcon OptionsIcon");
		Assert.Equal("VOLUME 100", Text("menuOptions/volume"));
		Assert.False(Host.Run("click menuOptions btnQuit"));
	}

	[Fact]
	public void GamepadMovesTheHighlightPressesAndMovesFocus()
	{
		// The gamepad is switched on before the 60 frames that let the garage settle; each axis
		// push is followed by a return to 0 so it counts once.
		Start("garage", 0);
		Run("gamepad on", "wait 60", "axis Horizontal 1", "axis Horizontal 0");
		Transform highlight = Menu("menuGarage/activeButton(Clone)").transform;
		Assert.Equal(Menu("menuGarage/btnVehicles").transform.position.x, highlight.position.x);
		// Two pushes left from btnVehicles land the highlight on btnQuit.
		Run("axis Horizontal -1", "axis Horizontal 0", "axis Horizontal -1", "axis Horizontal 0");
		Assert.Equal(Menu("menuGarage/btnQuit").transform.position.x, highlight.position.x);
		Run("axis Vertical 1", "axis Vertical 0");
		Assert.True(Menu("menuOptionsIcon").GetComponent<menuTray>().hasFocus);
		// Fire3 presses the highlighted button, which opens the vehicle shop and hands it focus.
		Run("axis Vertical -1", "axis Vertical 0", "axis Horizontal 1", "axis Horizontal 0", "axis Horizontal 1", "axis Horizontal 0", "button Fire3");
		Assert.True(Shown("menuVehicles"));
		Assert.True(Menu("menuVehicles").GetComponent<menuTray>().hasFocus);
	}
}
