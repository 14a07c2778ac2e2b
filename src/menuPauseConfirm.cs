using UnityEngine;

/// <summary>
/// Chooses between free run and time trial for the trail named by setTrailName, or goes back to
/// trail selection.
/// </summary>
public class menuPauseConfirm : menuTray {
	private string trailName;
	
	public menuPauseConfirm() {
	
	}
	
	// method to handle button events called using SendMessage
	public override void handleNavigation(string buttonID) {
		switch(buttonID) {
			case "btnFreeRun":
				btnFreeRun();
				break;
			case "btnTimeTrial":
				btnTimeTrial();
				break;
			case "btnTrails":
				btnTrails();
				break;
			default:
				break;
		}
	}
	
	public override void checkJoystickInput() {
		// check for joystick events. For example, Fire1 is the spacebar, left control, or primary mouse button. 
		if (Input.GetButtonDown("Fire3")) { // Triangle on PS3 Controller
			switch(currentButton) {
				case 0: btnFreeRun();
					break;
				case 1: btnTimeTrial();
					break;
				case 2: btnTrails();
					break;
			}
		}
		else if (Input.GetAxisRaw("Horizontal") == 1 && isDown == false) { // If user moves right 
			nextButton();
		}
		else if (Input.GetAxisRaw("Horizontal") == -1f && isDown == false) { // If user moves left
			prevButton();
		}
		else if (Input.GetAxisRaw("Horizontal") == 0f && isDown) { // User stopped moving
			isDown = false;
		}
	}
	
	public void btnFreeRun() {
		// The game mode must be set before the fade so the trail scene starts in the chosen mode.
		_trailBoss.setGameMode("FreeRun");
		deactivateMenu();
		// trailName must have been set through setTrailName before this is used, because there is
		// no default for it.
		_menu.getMenu(menuID.menuDim).GetComponent<menuDim>().setFadeSceneOut(trailName);
	}
	
	public void btnTimeTrial() {
		_trailBoss.setGameMode("TimeTrial");
		deactivateMenu();
		_menu.getMenu(menuID.menuDim).GetComponent<menuDim>().setFadeSceneOut(trailName);
	}
	
	public void btnTrails() {
		deactivateMenu();
		// Level selection is rebuilt from both trail pass menus plus the selector, then filled
		// with the current trail group.
		_menu.menuCommand(menuID.menuTrailPass0, menuAction.activate); 
		_menu.menuCommand(menuID.menuTrailPass1, menuAction.activate); 
		_menu.menuCommand(menuID.menuLevelSelect, menuAction.activate);
		
		_menu.getMenu(menuID.menuLevelSelect).SendMessage("setTrailInfo", _trailBoss.getTrailGroup());
		GameObject.Find("trailSystem").GetComponent<trailSystem>().resetFocus();
	}
	
	public void setTrailName(string trail_name) {
		trailName = trail_name;
	}
}
