/*
 * Pins down the limits the garage flows depend on, each from a fresh save: refused purchases leave
 * credits and ownership as they were, browsing wraps at both ends and Done restores what is
 * installed, trophy paging and volume are clamped, the quality switch reaches every suspension
 * part, a reset brings back catalogue and player defaults, and the gamepad moves through the parts
 * grid in rows of six.
 */
using UnityEngine;
using Xunit;

// The rules the garage jobs rest on: credits, browsing, paging, volume, quality, reset and the
// gamepad grid.
public class GarageRuleTests : GameTest
{
	[Fact]
	public void PurchasesAreRefusedWithoutEnoughCredits()
	{
		Start();
		// 1499 is one short of Badger's 1500, so the buy is refused with a logged message, Badger
		// stays unbought and the buy button stays shown.
		Boss.updateCredits(1499);
		Run("click menuGarage btnVehicles", "click menuVehicles btnRight", "click menuVehicles btnBuy");
		Assert.Contains("You do not have enough to purchase this item.", log.ToString());
		Assert.False(Boss.getVehicleList()[1].vehiclePurchased);
		Assert.True(Shown("menuVehicles/btnBuy"));
		Run("click menuVehicles btnDone", "click menuGarage btnUpgrade", "click menuPartsList btnRollCage", "click menuUpgrades btnRight");
		// With credits cut to 499 the roll cage is refused as well, and the credits stay at 499,
		// so a refused purchase charges nothing.
		Boss.updateCredits(-1000);
		Run("click menuUpgrades btnBuy");
		Assert.False(Boss.getPartsList(part_type.rollCage)[1].partPurchased);
		Assert.Equal(499, Boss.getCredits());
	}

	[Fact]
	public void BrowsingWrapsBothWaysAndDonePutsTheOwnVehicleAndPartBack()
	{
		Start();
		// Left from the first vehicle wraps to the last, Mule, and right wraps back to Coyote.
		Run("click menuGarage btnVehicles", "click menuVehicles btnLeft");
		Assert.Equal("Mule", Text("menuVehicles/vehicleName"));
		Run("click menuVehicles btnRight");
		Assert.Equal("Coyote", Text("menuVehicles/vehicleName"));
		// Leaving while Mule is previewed leaves Coyote current and repaints the body to match.
		Run("click menuVehicles btnLeft", "click menuVehicles btnDone");
		Assert.Equal("Coyote", Boss.getCurrentVehicle());
		Assert.Equal("Vehicles/Coyote/Paint/Coyote_white", Vehicle.Find("Body").GetComponent<Renderer>().material.mainTexture.name);
		// Left from the first tires wraps to the last, the 35 inch Mud Tires, and right wraps back
		// to Stock Tires.
		Run("click menuGarage btnUpgrade", "click menuPartsList btnTires", "click menuUpgrades btnLeft");
		Assert.Equal("35 inch Mud Tires", Text("menuUpgrades/partName"));
		Run("click menuUpgrades btnRight");
		Assert.Equal("Stock Tires", Text("menuUpgrades/partName"));
		// A further right previews other tires, but Done restores the installed ones at radius 1,
		// and the installed parts table still maps wheels to "1".
		Run("click menuUpgrades btnRight", "click menuUpgrades btnDone");
		Assert.Equal(1f, Wheel("FL").radius);
		Assert.Equal("1", (string)Boss.getInstalledParts()["wheels"]);
	}

	[Fact]
	public void TrophyPagesStayWithinTheList()
	{
		Start();
		// Prev on the first page stays at 1 - 4.
		Run("click menuGarage btnTrophies", "click menuTrophies btnPrev");
		Assert.Equal("1 - 4 of 8", Text("menuTrophies/trophySet"));
		// Four clicks reach 5 - 8; the two extra clicks leave it there because there are only
		// eight trophies.
		for (int i = 0; i < 6; i++) Run("click menuTrophies btnNext");
		Assert.Equal("5 - 8 of 8", Text("menuTrophies/trophySet"));
		Assert.Equal("Granite Gulch", Text("menuTrophies/trophy3/title"));
	}

	[Fact]
	public void VolumeStepsByTenWithinZeroAndHundred()
	{
		Start();
		Run("click menuGarage btnOptions", "click menuOptions btnUp");
		Assert.Equal("VOLUME 100", Text("menuOptions/volume"));
		// Eleven steps down from 100 would reach -10, but the volume stops at 0 and the effects
		// source gets 0.
		for (int i = 0; i < 11; i++) Run("click menuOptions btnDown");
		Assert.Equal("VOLUME 0", Text("menuOptions/volume"));
		Assert.Equal(0f, Audio("effects").volume);
		// From 0, one step up gives 10.
		Run("click menuOptions btnUp");
		Assert.Equal("VOLUME 10", Text("menuOptions/volume"));
	}

	[Fact]
	public void QualityToggleHidesAndShowsEverySuspensionPart()
	{
		Start();
		// Each entry is a path under Vehicle and is passed as the assertion message, so a failure
		// names the part.
		string[] parts = { "LinkMountFrame/trackLink(Clone)", "LinkMountFrame/tracBar(Clone)", "DriveshaftMountCase/driveShaft(Clone)",
			"ShockMountFrame/shockBody(Clone)", "CoilMountFrame/coilSpring(Clone)", "FrontAxle/AxleShaftInner", "FrontAxle/AxleShaftOuter" };
		Run("click menuGarage btnOptions", "click menuOptions qualitySetting");
		foreach (string part in parts) Assert.False(Vehicle.Find(part).gameObject.activeSelf, part);
		Assert.False(Shown("menuOptions/qualitySetting/mark"));
		Run("click menuOptions qualitySetting");
		foreach (string part in parts) Assert.True(Vehicle.Find(part).gameObject.activeSelf, part);
		Assert.Equal("ON - Best Quality", Text("menuOptions/qualityDescription"));
	}

	[Fact]
	public void ResetBringsBackTheCatalogueAndPlayerDefaults()
	{
		Start();
		// Vehicle, credits, volume, controls and a trail record are all changed and saved to their
		// three stores before the reset.
		Boss.updateCredits(2000);
		Boss.buyVehicle(1);
		Boss.switchVehicle("Badger");
		Boss.setVolumePrefs(0.5f);
		Boss.setControlPrefs(control_type.standard);
		Boss.setTrailData("Crawl Maller", "Loading Dock", 2, 42f, 3);
		Boss.savePlayerData();
		Boss.saveVehicles();
		Boss.saveTrails();
		Run("click menuGarage btnOptions", "click menuOptions btnReset", "click menuResetConfirm btnYes", "wait 110");
		Assert.Equal("Coyote", Boss.getCurrentVehicle());
		Assert.Equal(0, Boss.getCredits());
		Assert.Equal(1f, Boss.getVolumePrefs());
		Assert.Equal(control_type.tilt, Boss.getControlPrefs());
		Assert.False(Boss.getVehicleList()[1].vehiclePurchased);
		Assert.Equal(0f, Boss.getTrailInfo("Crawl Maller", 0).playerTime);
		// The truck rating is back to the stock Coyote's 3.
		Assert.Equal("TRUCK RATING 3", Text("menuCash/trailRating"));
	}

	[Fact]
	public void GamepadMovesThroughThePartsGridByRows()
	{
		Start("garage", 0);
		Run("gamepad on", "wait 60", "click menuGarage btnUpgrade");
		menuPartsList grid = Menu("menuPartsList").GetComponent<menuPartsList>();
		// From button 0, left wraps to 5 and right wraps back to 0, so a row holds six buttons.
		Run("axis Horizontal -1", "axis Horizontal 0");
		Assert.Equal(5, grid.currentButton);
		Run("axis Horizontal 1", "axis Horizontal 0");
		Assert.Equal(0, grid.currentButton);
		// Down adds six (0 to 6), and left from 6 wraps to 11, the end of the same row.
		Run("axis Vertical -1", "axis Vertical 0");
		Assert.Equal(6, grid.currentButton);
		Run("axis Horizontal -1", "axis Horizontal 0");
		Assert.Equal(11, grid.currentButton);
		// Right wraps back to 6, up returns to 0, one more right reaches button 1, and Fire3 opens
		// it as the suspension list.
		Run("axis Horizontal 1", "axis Horizontal 0", "axis Vertical 1", "axis Vertical 0", "axis Horizontal 1", "axis Horizontal 0", "button Fire3");
		Assert.True(Shown("menuUpgrades"));
		Assert.Equal("Stock Suspension", Text("menuUpgrades/partName"));
	}
}
