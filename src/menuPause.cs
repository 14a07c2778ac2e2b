using UnityEngine;

public class menuPause : menuTray {
	
	public menuPause() {
	
	}
	
	// method to handle button events called using SendMessage
	public override void handleNavigation(string buttonID) {
		switch(buttonID) {
			case "btnGarage":
				btnGarage();
				break;
			case "btnResume":
				btnResume();
				break;
			case "btnTrails":
				btnTrails();
				break;
			case "btnQuit":
				btnQuit();
				break;
			default:
				Debug.Log("A button was pressed: " + buttonID + " in " + this.name);
				break;
		}
	}
	
	public override void checkJoystickInput() {
		// check for joystick events. For example, Fire1 is the spacebar, left control, or primary mouse button. 
		if (Input.GetButtonDown("Fire3")) { // Triagle on PS3 Controller
			switch(currentButton) {
				case 0: btnResume();
					break;
				case 1: btnTrails();
					break;
				case 2: btnGarage();
					break;
				case 3: btnQuit();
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
	
	public void btnTrails() {
		// Player data, trails and achievements are saved before the scene fades out, so progress
		// from the run is kept when it is left partway.
		_trailBoss.savePlayerData();
		_trailBoss.saveTrails();
		_trailBoss.saveAchievements();
		deactivateMenu();
		_sfx.playBG("menus");
		// closeTime sets Time.timeScale back to 1, which the pause had set to 0; without it the
		// next scene would start frozen.
		_menu.getMenu(menuID.menuTime).SendMessage("closeTime");
		_menu.getMenu(menuID.menuDim).GetComponent<menuDim>().setFadeSceneOut("trailSystem");
	}
	
	public void btnGarage() {
		_trailBoss.savePlayerData();
		_trailBoss.saveTrails();
		_trailBoss.saveAchievements();
		deactivateMenu();
		_sfx.playBG("menus");
		_menu.getMenu(menuID.menuTime).SendMessage("closeTime");
		_menu.getMenu(menuID.menuDim).GetComponent<menuDim>().setFadeSceneOut("garage");
	}
	
	public void btnResume() {
		deactivateMenu();
		// pause() toggles, so calling it while the timer is stopped resumes the run and restarts
		// the clock.
		_menu.getMenu(menuID.menuTime).SendMessage("pause");
		_menu.setFocus(menuID.menuTime);
	}
	
	public void btnQuit() {
		Application.Quit();
	}
}
