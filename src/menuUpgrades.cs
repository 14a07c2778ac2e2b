/*
 * Parts shop for one part type, where the player steps through parts with a live preview, buys
 * them with credits and equips them. Every step left or right installs the viewed part on
 * trailBoss and on the Vehicle model. playersPart therefore remembers the part that is really
 * equipped. Before saving and returning to the parts list, btnDone reinstalls that part when the
 * viewed one differs or is not flagged installed. updatePart shows the Buy button, the Equip
 * button or the installed mark.
 */
using UnityEngine;

public class menuUpgrades : menuTray
{
	
	/// <summary>
	/// Refetched from trailBoss after a purchase so that the partPurchased flags are read again.
	/// </summary>
	private part_list[] parts;
	private int currentPart;
	/// <summary>
	/// Index of the part equipped when the shop opened or last chosen with Equip. currentPart is
	/// the index being viewed.
	/// </summary>
	private int playersPart;
	private part_type currentPartType;
	private string currentVehicle;
	
	public GameObject _btnBuy;
	public TextMesh _cost;
	public TextMesh _costHighlight;
	
	public GameObject _btnEquip;

	public GameObject _installed;
	
	public TextMesh _partName;
	public TextMesh _partRating;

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
		case "btnLeft":
			btnLeft();
			break;
		case "btnRight":
			btnRight();
			break;
		case "btnDone":
			btnDone();
			break;
		default:
			Debug.Log("A button was pressed: "+buttonID+" in "+this.name);
			break;
		}
	}
	
	public void setShop(part_type partID)
	{
		currentPartType = partID;
		parts = _trailBoss.getPartsList(partID);
		// Both indexes start on the part flagged installed, or on 0 if none is flagged.
		currentPart = getCurrentPart();
		playersPart = getCurrentPart();
		currentVehicle = _trailBoss.getCurrentVehicle();
		updatePart();
	}
	
	public void updatePart()
	{
		if(parts[currentPart].partPurchased)
		{
			_btnBuy.SetActiveRecursively(false);
			_btnEquip.SetActiveRecursively(true);
			
			// The currently installed part shows the installed mark instead of Buy or Equip.
			if(currentPart == playersPart)
			{
				_btnEquip.SetActiveRecursively(false);
				_installed.SetActiveRecursively(true);
			}
			else
			{
				_installed.SetActiveRecursively(false);
			}
		}
		else
		{
			_btnBuy.SetActiveRecursively(true);
			_btnEquip.SetActiveRecursively(false);
			_installed.SetActiveRecursively(false);
		}	
		_cost.text = parts[currentPart].partCost.ToString();
		_costHighlight.text = parts[currentPart].partCost.ToString();
		_partName.text = parts[currentPart].partName;
		_partRating.text = "VEHICLE RATING +"+parts[currentPart].partRating.ToString();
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
			// currentButton 0 is the Buy/Equip slot and 1 is Done, so _buttons must follow that
			// order.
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
		// The visible button decides the action: Buy for an unpurchased part, Equip for an owned
		// one. When the installed mark shows, neither button is active and the press does nothing.
		if(_btnBuy.activeInHierarchy)
		{
			if(_trailBoss.getCredits() >= parts[currentPart].partCost)
			{
				_sfx.playSFX("airwrench");
				_trailBoss.buyPart(parts[currentPart].partName);
				// The bought part stays previewed, but playersPart is unchanged, so the part is
				// not kept past Done until Equip is pressed.
				parts = _trailBoss.getPartsList(currentPartType);
				updatePart();
				_menu.getMenu(menuID.menuCash).SendMessage("setCash");
			}
			else
			{
				Debug.Log("You do not have enough to purchase this item.");	
			}
		}
		else if(_btnEquip.activeInHierarchy)
		{
			_sfx.playSFX("airwrench");
			Debug.Log("install the item!");
			// Installing the viewed part here and updating playersPart makes it the part btnDone
			// keeps.
			_trailBoss.installPart(parts[currentPart].partType, parts[currentPart].partName);
			GameObject.Find("Vehicle").GetComponent<VehicleAccessories>().setAccessories(parts[currentPart].partType, parts[currentPart].partModelID);
			playersPart = getCurrentPart();
			updatePart();
			// menuCash refreshes its rating display because the equipped part changed.
			_menu.getMenu(menuID.menuCash).SendMessage("setTrailRating");
		}
	}
	
	public void btnLeft()
	{
		currentPart--;
		if(currentPart < 0)
		{
			// Wraps around. Stepping left from index 0 moves to the last part.
			currentPart = (parts.Length-1);
		}
		// The part is installed only to preview it. btnDone reverts to playersPart unless the part
		// is equipped.
		_trailBoss.installPart(parts[currentPart].partType, parts[currentPart].partName);
		GameObject.Find("Vehicle").GetComponent<VehicleAccessories>().setAccessories(parts[currentPart].partType, parts[currentPart].partModelID);
		updatePart();		
	}
	
	public void btnRight()
	{
		currentPart++;
		if(currentPart >= parts.Length)
		{
			currentPart = 0;
		}
		_trailBoss.installPart(parts[currentPart].partType, parts[currentPart].partName);
		GameObject.Find("Vehicle").GetComponent<VehicleAccessories>().setAccessories(parts[currentPart].partType, parts[currentPart].partModelID);
		updatePart();	
	}
	
	public void btnDone()
	{
		if((!parts[currentPart].partInstalled) || (playersPart != currentPart))
		{
			_trailBoss.installPart(parts[playersPart].partType, parts[playersPart].partName);
			GameObject.Find("Vehicle").GetComponent<VehicleAccessories>().setAccessories(parts[playersPart].partType, parts[playersPart].partModelID);
		}
		_trailBoss.savePlayerData();
		_trailBoss.saveVehicles();
		deactivateMenu();
		_menu.menuCommand(menuID.menuPartsList, menuAction.activate);
		_menu.setFocus(menuID.menuPartsList);
	}
	
	public int getCurrentPart()
	{
		// Returns the index of the first part flagged installed, or 0 when none is flagged.
		// Setting p to parts.Length ends the loop early.
		int partLocation = 0;
		for(int p = 0; p < parts.Length; p++)
		{
			if(parts[p].partInstalled)
			{
				partLocation = p;
				p = parts.Length;
			}
		}
		return partLocation;
	}
	
}
