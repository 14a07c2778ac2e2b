/*
 * Main garage menu. Mouse clicks, matched by collider name, and Fire3 presses, matched by
 * currentButton, reach the same btn handlers. Most handlers deactivate this menu and the options
 * icon, then through the menuController activate another panel, send it a setup message by name
 * and give it focus. btnTrails instead fades out to the trailSystem scene, and btnQuit exits the
 * application.
 */
using UnityEngine;

public class menuGarage : menuTray {

	#region Menu Navigation

	public override void handleNavigation(string buttonID){
		switch(buttonID){
			case "btnVehicles":
				btnVehicles();
				break;
			case "btnUpgrade":
				btnUpgrade();
				break;
			case "btnTrails":
				btnTrails();
				break;
			case "btnTrophies":
				btnTrophies();
				break;
			case "btnInfo":
				btnInfo();
				break;
			case "btnOptions":
				btnOptions();
				break;
			case "btnQuit":
				btnQuit();
				break;
		}
	}

	/// <summary>
	/// The index order is 0 trails, 1 vehicles, 2 upgrade, 3 trophies, 4 options, 5 info, 6 quit.
	/// It is kept apart from the name mapping above, so both must change together when a button is
	/// added.
	/// </summary>
	public override void checkJoystickInput(){
		if(Input.GetButtonDown("Fire3")){
			switch(currentButton){
				case 0:
					btnTrails();
					break;
				case 1:
					btnVehicles();
					break;
				case 2:
					btnUpgrade();
					break;
				case 3:
					btnTrophies();
					break;
				case 4:
					btnOptions();
					break;
				case 5:
					btnInfo();
					break;
				case 6:
					btnQuit();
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

	#region button controls

	public void btnVehicles(){
		deactivateMenu();
		_menu.menuCommand(menuID.menuOptionsIcon, menuAction.deactivate);
		_menu.menuCommand(menuID.menuVehicles, menuAction.activate);
		// The message goes by name to the panel object, so any component on it with a setShop
		// method runs.
		_menu.getMenu(menuID.menuVehicles).SendMessage("setShop");
		_menu.setFocus(menuID.menuVehicles);
	}

	public void btnUpgrade(){
		deactivateMenu();
		_menu.menuCommand(menuID.menuOptionsIcon, menuAction.deactivate);
		_menu.menuCommand(menuID.menuPartsList, menuAction.activate);
		_menu.setFocus(menuID.menuPartsList);
	}

	public void btnTrails(){
		deactivateMenu();
		// No panel is activated here; the scene change happens when menuDim's fade-out completes.
		_menu.menuCommand(menuID.menuCash, menuAction.deactivate);
		_menu.menuCommand(menuID.menuOptionsIcon, menuAction.deactivate);
		_menu.getMenu(menuID.menuDim).GetComponent<menuDim>().setFadeSceneOut("trailSystem");
	}

	public void btnTrophies(){
		deactivateMenu();
		_menu.menuCommand(menuID.menuOptionsIcon, menuAction.deactivate);
		_menu.menuCommand(menuID.menuTrophies, menuAction.activate);
		_menu.getMenu(menuID.menuTrophies).SendMessage("setTrophies");
		_menu.setFocus(menuID.menuTrophies);
	}

	public void btnInfo(){
		deactivateMenu();
		_menu.menuCommand(menuID.menuOptionsIcon, menuAction.deactivate);
		_menu.menuCommand(menuID.menuSupport, menuAction.activate);
		_menu.setFocus(menuID.menuSupport);
	}

	public void btnOptions(){
		deactivateMenu();
		_menu.menuCommand(menuID.menuOptionsIcon, menuAction.deactivate);
		_menu.menuCommand(menuID.menuOptions, menuAction.activate);
		_menu.getMenu(menuID.menuOptions).SendMessage("setOptions");
		_menu.setFocus(menuID.menuOptions);
	}

	public void btnQuit(){
		// Application.Quit has no effect inside the editor.
		Application.Quit();
	}

	#endregion
}
