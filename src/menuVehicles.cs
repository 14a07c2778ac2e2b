/*
 * Garage vehicle shop where the player cycles vehicles, buys them with credits and makes one
 * active. Each step switches the vehicle on trailBoss and has the Garage object rebuild it for
 * preview. playersVehicle holds the vehicle that is really active. btnDone switches back to it
 * when the viewed vehicle differs or is not owned, then saves and returns to the garage tray.
 * updateVehicles shows the Buy button, the Equip button or the active mark.
 */
using UnityEngine;

public class menuVehicles : menuTray
{
	
	private vehicle_list[] vehicles;
	private int currentVehicle;
	private int playersVehicle;
	
	public GameObject _btnBuy;
	public TextMesh _cost;
	public TextMesh _costHighlight;
	
	public GameObject _btnEquip;

	public GameObject _active;
	
	public TextMesh _vehicleName;
	public TextMesh _vehicleRating;

	public GameObject _preview;

	
	public override void handleNavigation(string buttonID)
	{
		switch(buttonID)
		{
		case "btnBuy":
			//things to do when the Purchase button is pressed or X
			btnBuyEquip();
			break;
		case "btnEquip":
			btnBuyEquip();
			break;
		case "btnDone":
			btnDone();
			break;
		case "btnLeft":
			btnLeft();
			break;
		case "btnRight":
			btnRight();
			break;
		default:
			Debug.Log("A button was pressed: "+buttonID+" in "+this.name);
			break;
		}
	}
	
	public void setShop()
	{
		vehicles = _trailBoss.getVehicleList();
		// Both the viewed and the kept index start at trailBoss's current vehicle.
		playersVehicle = _trailBoss.getCurrentVehicleIndex();
		currentVehicle = _trailBoss.getCurrentVehicleIndex();
		updateVehicles();
	}
	
	public void updateVehicles()
	{
		if(vehicles[currentVehicle].vehiclePurchased)
		{
			_btnBuy.SetActiveRecursively(false);
			_btnEquip.SetActiveRecursively(true);
			// The active vehicle shows the active mark instead of Buy or Equip.
			if(currentVehicle == playersVehicle)
			{
				_btnEquip.SetActiveRecursively(false);
				_active.SetActiveRecursively(true);
			}
			else
			{
				_active.SetActiveRecursively(false);
			}
		}
		else
		{
			_btnBuy.SetActiveRecursively(true);
			_btnEquip.SetActiveRecursively(false);
			_active.SetActiveRecursively(false);
		}	
		_cost.text = vehicles[currentVehicle].vehicleCost.ToString();
		_costHighlight.text = vehicles[currentVehicle].vehicleCost.ToString();
		_vehicleName.text = vehicles[currentVehicle].vehicleName;
		_vehicleRating.text = "STOCK VEHICLE RATING "+vehicles[currentVehicle].vehicleRating;
	}
	
	public override void checkJoystickInput()
	{					
		if(Input.GetButtonDown("LeftShoulder1"))
		{
			btnLeft();
		}
		else if(Input.GetButtonDown("RightShoulder1"))
		{
			btnRight();
		}
		else if(Input.GetButtonDown("Fire3"))
		{
			// currentButton 0 maps to Buy/Equip and 1 to Done, matching the order of _buttons.
			switch(currentButton)
			{
			case 0:
				btnBuyEquip();
				break;
			case 1:
				btnDone();
				break;
			}
		}	
		else if(Input.GetAxisRaw("Horizontal") == 1 && !isDown)
		{
			nextButton();
		}
		else if(Input.GetAxisRaw("Horizontal") == -1 && !isDown)
		{
			prevButton();
		}
		else if(Input.GetAxisRaw("Horizontal") == 0 && isDown)
		{
			isDown = false;	
		}
	}
	
	public void btnBuyEquip()
	{
		// The visible button picks between buying and switching. When the active mark shows, both
		// buttons are hidden and a press does nothing.
		if(_btnBuy.activeInHierarchy)
		{
			if(_trailBoss.getCredits() >= vehicles[currentVehicle].vehicleCost)
			{
				// Buying by index leaves playersVehicle unchanged, so the new vehicle is only
				// previewed until Equip is pressed.
				_trailBoss.buyVehicle(currentVehicle);
				vehicles = _trailBoss.getVehicleList();
				updateVehicles();
				_menu.getMenu(menuID.menuCash).SendMessage("setCash");
			}
			else
			{
				Debug.Log("You do not have enough to purchase this item.");	
			}
		}
		else if(_btnEquip.activeInHierarchy)
		{
			Debug.Log("Switch Vehicles");
			_trailBoss.switchVehicle(vehicles[currentVehicle].vehicleName);
			GameObject.Find("Garage").GetComponent<garage>().switchVehicle();
			// After the switch, trailBoss's current index becomes the vehicle that Done keeps.
			playersVehicle = _trailBoss.getCurrentVehicleIndex();
			updateVehicles();
			_menu.getMenu(menuID.menuCash).SendMessage("setTrailRating");
		}
	}

	public void btnDone()
	{
		// Scrolling can leave an unowned or unchosen vehicle switched in. This reverts to
		// playersVehicle before saving.
		if((!vehicles[currentVehicle].vehiclePurchased) || (currentVehicle != playersVehicle))
		{
			_trailBoss.switchVehicle(vehicles[playersVehicle].vehicleName);
			GameObject.Find("Garage").GetComponent<garage>().switchVehicle();
		}
		_trailBoss.savePlayerData();
		_trailBoss.saveVehicles();
		deactivateMenu();
		_menu.menuCommand(menuID.menuGarage, menuAction.activate);
		_menu.setFocus(menuID.menuGarage);
	}
	
	public void btnLeft()
	{
		currentVehicle--;
		if(currentVehicle < 0)
		{
			// Wraps around. With 5 vehicles, stepping left from 0 goes to 4.
			currentVehicle = (vehicles.Length-1);
		}
		// Each step switches trailBoss to the viewed vehicle for preview, including vehicles that
		// are not owned.
		_trailBoss.switchVehicle(vehicles[currentVehicle].vehicleName);
		GameObject.Find("Garage").GetComponent<garage>().switchVehicle();
		updateVehicles();		
	}
	
	public void btnRight()
	{
		currentVehicle++;
		if(currentVehicle >= vehicles.Length)
		{
			currentVehicle = 0;
		}
		_trailBoss.switchVehicle(vehicles[currentVehicle].vehicleName);
		GameObject.Find("Garage").GetComponent<garage>().switchVehicle();
		updateVehicles();	
	}

}
