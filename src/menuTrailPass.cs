/*
 * Trail-selection tray that exists as one of two paired trays. It maps a slot to a trail index and
 * then either opens the confirm dialog or shows why the trail is locked. Clicked IDs TrailPass0 to
 * TrailPass7 go straight to selectTrail. Joystick selection adds 4 to the index unless this object
 * is named menuTrailPass0, and each highlight move is copied into _otherTrails so both trays stay
 * on the same column. setTrailInfo pushes route data into child TrailPass objects by position.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class menuTrailPass : menuTray
{
	public GameObject[] _trailPass;
	/// <summary>
	/// The paired tray whose currentButton is kept in step with this one. It must be assigned for
	/// horizontal joystick navigation to work.
	/// </summary>
	public menuTrailPass _otherTrails;
	
	public override void handleNavigation(string buttonID)
	{
		switch(buttonID)
		{
		case "TrailPass0":
			selectTrail(0);
			break;
		case "TrailPass1":
			selectTrail(1);
			break;
		case "TrailPass2":
			selectTrail(2);
			break;
		case "TrailPass3":
			selectTrail(3);
			break;
		case "TrailPass4":
			selectTrail(4);
			break;
		case "TrailPass5":
			selectTrail(5);
			break;
		case "TrailPass6":
			selectTrail(6);
			break;
		case "TrailPass7":
			selectTrail(7);
			break;
		}
	}
	
	public override void checkJoystickInput()
	{
		if(Input.GetButtonDown("Fire3"))
		{
			if(this.name == "menuTrailPass0")
			{
				selectTrail(currentButton);	
			}
			else
			{
				// The second tray's slots continue after the first tray's four. For example,
				// currentButton 2 selects trail 6.
				selectTrail((currentButton+4));
			}
		}
		else if(Input.GetAxisRaw("Horizontal") == 1 && !isDown)
		{
			nextButton();
			_otherTrails.currentButton = currentButton;
		}
		else if(Input.GetAxisRaw("Horizontal") == -1 && !isDown)
		{
			prevButton();
			_otherTrails.currentButton = currentButton;
		}
		else if(Input.GetAxisRaw("Horizontal") == 0 && isDown)
		{
			isDown = false;	
		}
	}
	
	public void selectTrail(int trailIndex)
	{
		// None of the three conditions reads trailIndex. They test the current group's stripped
		// scene name, stars and vehicle rating, and the index only reaches setTrailName.
		if(Application.CanStreamedLevelBeLoaded(getTrailName()) && _trailBoss.getRequiredStars() <= _trailBoss.getTotalStars() && _trailBoss.getVehicleTrailRating() >= _trailBoss.getTrailRating())
		{
			_trailBoss.setTrailName(trailIndex);
			_menu.menuCommand(menuID.menuLevelSelect, menuAction.deactivate);
			_menu.menuCommand(menuID.menuTrailPass0, menuAction.deactivate);
			_menu.menuCommand(menuID.menuTrailPass1, menuAction.deactivate);
			_menu.menuCommand(menuID.menuPauseConfirm, menuAction.activate);
			_menu.getMenu(menuID.menuPauseConfirm).SendMessage("setTrailName", getTrailName());
			_menu.setFocus(menuID.menuPauseConfirm);
		}
		else if(_trailBoss.getRequiredStars() > _trailBoss.getTotalStars())
		{
			Debug.Log("NOT ENOUGH STARS, Level Locked: "+getTrailName()+"   "+_trailBoss.getGameMode()+"   Required: "+_trailBoss.getRequiredStars()+"   Total: "+_trailBoss.getTotalStars());
			_menu.menuCommand(menuID.menuLevelSelect, menuAction.deactivate);
			_menu.menuCommand(menuID.menuTrailPass0, menuAction.deactivate);
			_menu.menuCommand(menuID.menuTrailPass1, menuAction.deactivate);
			_menu.menuCommand(menuID.menuRequirementsConfirm, menuAction.activate);
			_menu.getMenu(menuID.menuRequirementsConfirm).SendMessage("setRequirements", requirementType.stars);
			_menu.setFocus(menuID.menuRequirementsConfirm);
		}
		else if(_trailBoss.getVehicleTrailRating() < _trailBoss.getTrailRating())
		{
			Debug.Log("TRUCK RATING TOO LOW, Level Locked: "+getTrailName()+"   "+_trailBoss.getGameMode()+"   Required: "+_trailBoss.getTrailRating()+"   Total: "+_trailBoss.getVehicleTrailRating());
			_menu.menuCommand(menuID.menuLevelSelect, menuAction.deactivate);
			_menu.menuCommand(menuID.menuTrailPass0, menuAction.deactivate);
			_menu.menuCommand(menuID.menuTrailPass1, menuAction.deactivate);
			_menu.menuCommand(menuID.menuRequirementsConfirm, menuAction.activate);
			_menu.getMenu(menuID.menuRequirementsConfirm).SendMessage("setRequirements", requirementType.rating);
			_menu.setFocus(menuID.menuRequirementsConfirm);
		}
		else
		{	
			Debug.Log("Load Level Falied: "+getTrailName()+"   "+_trailBoss.getGameMode());
		}
	}
	
	public void setTrailInfo(trail_group trailInfo)
	{
		// Child TrailPass i receives route i. Routes with no matching child are skipped by the
		// Find check.
		for(int i = 0; i<trailInfo.trailRoutes.Length; i++)
		{
			if(this.gameObject.transform.Find("TrailPass"+i))
			{
				this.gameObject.transform.Find("TrailPass"+i).GetComponent<trailPass>().setTrailInfo(trailInfo.trailRoutes[i]);
			}
		}
	}
	
	private string getTrailName()
	{
		// Removes every space from the group name to form the scene name. For example, "Red Rock"
		// becomes "RedRock".
		return Regex.Replace(_trailBoss.getTrailGroup(),@" ",string.Empty);
	}
}
