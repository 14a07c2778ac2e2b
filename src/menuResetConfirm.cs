using UnityEngine;

public class menuResetConfirm : menuTray {
	
	public menuResetConfirm() {
	
	}
	
	// method to handle button events called using SendMessage
	public override void handleNavigation(string buttonID) {
		switch(buttonID) {
			case "btnYes":
				btnYes();
				break;
			case "btnNo":
				btnNo();
				break;
			default:
				Debug.Log("A button was pressed: " + buttonID + " in " + this.name);
				break;
		}
	}
	
	public override void checkJoystickInput() {
		// check for joystick events. For example, Fire1 is the spacebar, left control, or primary mouse button. 
		if (Input.GetButtonDown("Fire3")) { // Triangle on PS3 Controller
			switch(currentButton) {
				case 0: btnYes();
					break;
				case 1: btnNo();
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
	
	public void btnYes() {
		deactivateMenu();
		// Wipes every PlayerPrefs key for the game, then reloads so the in-memory state matches
		// the empty saves.
		PlayerPrefs.DeleteAll();
		Debug.Log("Delete All Data");
		_menu.getMenu(menuID.menuDim).GetComponent<menuDim>().setFadeSceneOut("garage");
		// The reload runs while the garage fade is in progress, so the scene opens on default
		// data.
		_trailBoss.loadAllData();
	}
	
	public void btnNo() {
		deactivateMenu();
		_menu.menuCommand(menuID.menuGarage, menuAction.activate);
		_menu.menuCommand(menuID.menuCash, menuAction.activate);
		_menu.setFocus(menuID.menuGarage);
	}
}
