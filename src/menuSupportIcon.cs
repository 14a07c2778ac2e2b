using UnityEngine;

public class menuSupportIcon : menuTray {
	public menuSupportIcon() {
	
	}
	
	// method to handle button events called using SendMessage
	public override void handleNavigation(string buttonID) {
		// Every button ID opens the support menu, since this icon has only one action.
		switch(buttonID) {
			default:
				btnShowSupport();
				break;
		}
	}
	
	public override void checkJoystickInput() {
		// check for joystick events. For example, Fire1 is the spacebar, left control, or primary mouse button. 
		if (Input.GetButtonDown("Fire3")) { // Triangle on PS3 Controller
			// Skipped while the support menu is open, so the same Fire3 press is not handled
			// twice.
			if (!GameObject.Find("menuSupport"))
				btnShowSupport();
		}
	}
	
	public void btnShowSupport() {
		deactivateMenu();
		// Hides the garage parts and every garage menu so that only the support menu stays on
		// screen.
		GameObject.Find("Garage").SendMessage("hideParts");
		_menu.menuCommand(menuID.menuOptionsIcon, menuAction.deactivate);
		_menu.menuCommand(menuID.menuUpgrades, menuAction.deactivate);
		_menu.menuCommand(menuID.menuVehicles, menuAction.deactivate);
		_menu.menuCommand(menuID.menuGarage, menuAction.deactivate);
		_menu.menuCommand(menuID.menuCash, menuAction.deactivate);
		_menu.menuCommand(menuID.menuSupport, menuAction.activate);
		_menu.setFocus(menuID.menuSupport);
	}
}
