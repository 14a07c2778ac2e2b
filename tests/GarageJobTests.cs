using UnityEngine;
using Xunit;

// J1 to J10: the garage and its menus, each through the example's own scenes and commands.
public class GarageJobTests : GameTest
{
	[Fact]
	public void IntroShowsEachLogoThenFadesToTheGarage()
	{
		Start("intro", 120);
		GameObject logo = GameObject.Find("logo");
		Assert.Equal("Logos/studio", logo.transform.Find("logos").GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal(0f, logo.transform.Find("logoDim").GetComponent<Renderer>().material.color.a);
		Host.Frames(200);
		Assert.Equal("Logos/publisher", logo.transform.Find("logos").GetComponent<Renderer>().material.mainTexture.name);
		Host.Frames(200);
		Assert.Equal("garage", Application.loadedLevelName);
		Assert.Contains("Loaded scene: garage", log.ToString());
		Assert.NotNull(GameObject.Find("Vehicle"));
		Assert.Equal("0", Text("menuCash/text"));
	}

	[Fact]
	public void GarageStandsTheVehicleWithItsPartsAndShowsCash()
	{
		Start();
		GameObject vehicle = GameObject.Find("Vehicle");
		Assert.Equal("Vehicles/Coyote/Paint/Coyote_white", vehicle.transform.Find("Body").GetComponent<Renderer>().material.mainTexture.name);
		WheelCollider wheel = vehicle.transform.Find("WheelColliderFL").GetComponent<WheelCollider>();
		Assert.Equal(1f, wheel.radius);
		Assert.Equal(0.1f, wheel.suspensionDistance);
		Assert.Equal("0", Text("menuCash/text"));
		Assert.Equal("TRUCK RATING 3", Text("menuCash/trailRating"));
		Assert.False(Shown("menuDim"));
		Assert.True(Menu("menuGarage").GetComponent<menuGarage>().hasFocus);
	}
}
