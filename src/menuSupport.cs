using UnityEngine;

public class menuSupport : menuTray {
	public menuSupport() {
	
	}
	
	// method to handle button events called using SendMessage
	public override void handleNavigation(string buttonID) {
		switch(buttonID) {
			case "btnDone":
				btnDone();
				break;
			case "btnSupport":
				btnSupport();
				break;
			case "btnWeb":
				btnWeb();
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
				case 0: btnDone();
					break;
				case 1: btnWeb();
					break;
				case 2: btnSupport();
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
	
	public void btnDone() {
		deactivateMenu();
		_menu.menuCommand(menuID.menuGarage, menuAction.activate);
		_menu.menuCommand(menuID.menuCash, menuAction.activate);
		_menu.setFocus(menuID.menuGarage);
	}
	
	public void btnSupport() {
		// Opens the system mail client or browser; the game itself does not wait for any result.
		Application.OpenURL("mailto:support@studio.example");
	}
	
	public void btnWeb() {
		Application.OpenURL("http://www.game.example");
	}
}
