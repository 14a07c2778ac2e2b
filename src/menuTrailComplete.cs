/*
 * Ends a finished run by sending the player to the garage, replaying the current scene or going
 * back to trail selection. Button IDs arrive through handleNavigation and joystick presses through
 * checkJoystickInput. Each exit hides this tray and the results and time trays, clears menu focus
 * and starts a scene fade through the dim menu. It then saves player data, trails and
 * achievements.
 */
using UnityEngine;

public class menuTrailComplete : menuTray
{
	public override void handleNavigation(string buttonID)
	{
		switch(buttonID)
		{
		case "btnGarage":
			btnGarage();
			break;
		case "btnReplay":
			btnReplay();
			break;
		case "btnTrails":
			btnTrails();
			break;
		default:
			Debug.Log("A button was pressed: "+buttonID+" in "+this.name);
			break;
		}
	}
	
	public override void checkJoystickInput()
	{
		if(Input.GetButtonDown("Fire3"))
		{
			switch(currentButton)
			{
			// The joystick index order is Replay, Trails, Garage, so _buttons must be laid out in
			// that order for the highlight to match the action.
			case 0:
				btnReplay();
				break;
			case 1:
				btnTrails();
				break;
			case 2:
				btnGarage();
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
	
	public void btnGarage()
	{
		deactivateMenu();
		_menu.menuCommand(menuID.menuResults, menuAction.deactivate);
		_menu.menuCommand(menuID.menuTime, menuAction.deactivate);
		_menu.clearFocus();
		_sfx.stopEngineFX();
		_sfx.playBG("menus");
		_menu.getMenu(menuID.menuDim).GetComponent<menuDim>().setFadeSceneOut("garage");
		_trailBoss.savePlayerData();
		_trailBoss.saveTrails();
		_trailBoss.saveAchievements();
	}
	
	public void btnReplay()
	{
		deactivateMenu();
		_menu.menuCommand(menuID.menuResults, menuAction.deactivate);
		_menu.menuCommand(menuID.menuTime, menuAction.deactivate);
		_menu.clearFocus();
		// Replay fades back into the scene that is already loaded. Unlike the other two exits, it
		// leaves the engine sound and the background music alone.
		_menu.getMenu(menuID.menuDim).GetComponent<menuDim>().setFadeSceneOut(Application.loadedLevelName);
		_trailBoss.savePlayerData();
		_trailBoss.saveTrails();
		_trailBoss.saveAchievements();
	}
	
	public void btnTrails()
	{
		deactivateMenu();
		_menu.menuCommand(menuID.menuResults, menuAction.deactivate);
		_menu.menuCommand(menuID.menuTime, menuAction.deactivate);
		_menu.clearFocus();	
		_sfx.stopEngineFX();
		_sfx.playBG("menus");
		_menu.getMenu(menuID.menuDim).GetComponent<menuDim>().setFadeSceneOut("trailSystem");
		_trailBoss.savePlayerData();
		_trailBoss.saveTrails();
		_trailBoss.saveAchievements();
	}	
}
