/*
 * Garage icons for support (index 0) and options (index 1), chosen by click or Fire3. Both
 * handlers deactivate this panel, send hideParts to the object named "Garage", and close the
 * upgrades, vehicles, garage and cash panels. Each then opens its target panel with focus, and the
 * options path also sends setOptions so the panel loads its prefs.
 */
using UnityEngine;

public class menuOptionsIcon : menuTray {
	
	#region Menu Navigation

	public override void handleNavigation(string buttonID){
		switch(buttonID){
			case "SupportIcon":
				btnSupport();
				break;
			case "OptionsIcon":
				btnShowOptions();
				break;
		}
	}

	public override void checkJoystickInput(){
		if(Input.GetButtonDown("Fire3")){
			switch(currentButton){
				case 0:
					btnSupport();
					break;
				case 1:
					btnShowOptions();
					break;
			}
		}
		else if(Input.GetAxisRaw("Horizontal") == 1 && !isDown){
			nextButton();
		}
		else if(Input.GetAxisRaw("Horizontal") == -1 && !isDown){
			prevButton();
		}
		else if(Input.GetAxisRaw("Horizontal") == 0 && isDown){
			isDown = false;
		} 
	}

	#endregion

	public void btnShowOptions(){
		deactivateMenu();
		// The "Garage" object must exist in the scene; Find returns null otherwise.
		GameObject.Find("Garage").SendMessage("hideParts");
		_menu.menuCommand(menuID.menuUpgrades, menuAction.deactivate);
		_menu.menuCommand(menuID.menuVehicles, menuAction.deactivate);
		_menu.menuCommand(menuID.menuGarage, menuAction.deactivate);
		_menu.menuCommand(menuID.menuCash, menuAction.deactivate);
		_menu.menuCommand(menuID.menuOptions, menuAction.activate);
		// Sent after activation so the panel's labels reflect the stored prefs.
		_menu.getMenu(menuID.menuOptions).SendMessage("setOptions");
		_menu.setFocus(menuID.menuOptions);
	}

	public void btnSupport(){
		deactivateMenu();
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
