/*
 * Shows a two-row grid of twelve part buttons in the garage. A button is chosen either by a
 * message to handleNavigation or by the controller through checkJoystickInput; the choice hands
 * focus to the upgrades menu and tells the Garage object which part index to edit. Controller
 * moves are latched: a held stick moves the highlight once and must return to centre before it can
 * move again. The inherited isDown latch covers the horizontal axis and isVerticalDown covers the
 * vertical one. Done returns to the garage menu.
 */
using UnityEngine;

public class menuPartsList : menuTray {
	/// <summary>
	/// Latch for the vertical axis, kept apart from the inherited isDown so a held vertical push
	/// and horizontal handling do not clear each other's latch.
	/// </summary>
	private bool isVerticalDown = false;
	
	public menuPartsList() {
	
	}
	
	// method to handle button events called using SendMessage
	public override void handleNavigation(string buttonID) {
		switch(buttonID) {
			case "btnFrontBumper":
				btnFrontBumper();
				break;
			case "btnLiftKit":
				btnLiftKit();
				break;
			case "btnHood":
				btnHood();
				break;
			case "btnDoors":
				btnDoors();
				break;
			case "btnSnorkel":
				btnSnorkel();
				break;
			case "btnTires":
				btnTires();
				break;
			case "btnRearBumper":
				btnRearBumper();
				break;
			case "btnFenderFlares":
				btnFenderFlares();
				break;
			case "btnRockSliders":
				btnRockSliders();
				break;
			case "btnRollCage":
				btnRollCage();
				break;
			case "btnPaint":
				btnPaint();
				break;
			case "btnDone":
				btnDone();
				break;
			default:
				Debug.Log("A button was pressed: " + buttonID + " in " + this.name);
				break;
		}
	}
	
	public override void checkJoystickInput() {
		// check for joystick events. For example, Fire1 is the spacebar, left control, or primary mouse button. 
		if (Input.GetButtonDown("Fire3")) { // Triangle on PS3 Controller
			// Indices follow the grid: 0–5 are the first row and 6–11 the second. This order
			// differs from the part index each button passes to setPart.
			switch(currentButton) {
				case 0: btnFrontBumper();
					break;
				case 1: btnLiftKit();
					break;
				case 2: btnHood();
					break;
				case 3: btnDoors();
					break;
				case 4: btnSnorkel();
					break;
				case 5: btnTires();
					break;
				case 6: btnRearBumper();
					break;
				case 7: btnFenderFlares();
					break;
				case 8: btnRockSliders();
					break;
				case 9: btnRollCage();
					break;
				case 10: btnPaint();
					break;
				case 11: btnDone();
					break;
			}
		}
		else if (Input.GetAxisRaw("Horizontal") == 1 && isDown == false) { // If user moves right 
			isDown = true;
			currentButton++;
			// Moving right wraps within a row. From 5 the index becomes 6 and is reset to 0; from
			// the last button it reaches _buttons.Length and is reset to 6.
			if (currentButton >= _buttons.Length) {
				currentButton = 6;
			} else if (currentButton == 6) {
				currentButton = 0;
			}
			setButtonHighlight();
		}
		else if (Input.GetAxisRaw("Horizontal") == -1f && isDown == false) { // If user moves left
			isDown = true;
			currentButton--;
			// Moving left wraps the same way. From 0 it goes to -1 and is set to 5; from 6 it goes
			// to 5 and is set to the last index.
			if (currentButton < 0) {
				currentButton = 5;
			} else if (currentButton == 5) {
				currentButton = _buttons.Length - 1;
			}
			setButtonHighlight();
		}
		else if (Input.GetAxisRaw("Horizontal") == 0f && isDown) { // User stopped moving
			isDown = false;
		}
		else if (Input.GetAxisRaw("Vertical") == 1f && isVerticalDown == false) { // If user moves up
			isVerticalDown = true;
			// Up and down behave the same: each swaps rows by adding or subtracting 6, so 2
			// becomes 8 and 8 becomes 2.
			if (currentButton > 5) {
				currentButton -= 6;
			} else {
				currentButton += 6;
			}
			setButtonHighlight();
		}
		else if (Input.GetAxisRaw("Vertical") == -1f && isVerticalDown == false) { // If user moves down
			isVerticalDown = true;
			if (currentButton > 5) {
				currentButton -= 6;
			} else {
				currentButton += 6;
			}
			setButtonHighlight();
		}
		else if (Input.GetAxisRaw("Vertical") == 0f && isVerticalDown) { // User stopped moving
			isVerticalDown = false;
		}
	}
	
	public void switchPartsSelector() {
		// Shared by every part button. It closes this menu and activates and focuses the upgrades
		// menu before the caller sends its part index to the Garage.
		deactivateMenu();
		_menu.menuCommand(menuID.menuUpgrades, menuAction.activate);
		_menu.setFocus(menuID.menuUpgrades);
	}
	
	public void btnFrontBumper() {
		switchPartsSelector();
		// The Garage object is looked up by name on each press. Each button passes its own fixed
		// index, for example 0 here and 10 for the lift kit.
		GameObject.Find("Garage").GetComponent<garage>().setPart(0);
	}
	
	public void btnLiftKit() {
		switchPartsSelector();
		GameObject.Find("Garage").GetComponent<garage>().setPart(10);
	}
	
	public void btnHood() {
		switchPartsSelector();
		GameObject.Find("Garage").GetComponent<garage>().setPart(3);
	}
	
	public void btnDoors() {
		switchPartsSelector();
		GameObject.Find("Garage").GetComponent<garage>().setPart(4);
	}
	
	public void btnSnorkel() {
		switchPartsSelector();
		GameObject.Find("Garage").GetComponent<garage>().setPart(2);
	}
	
	public void btnTires() {
		switchPartsSelector();
		GameObject.Find("Garage").GetComponent<garage>().setPart(9);
	}
	
	public void btnRearBumper() {
		switchPartsSelector();
		GameObject.Find("Garage").GetComponent<garage>().setPart(5);
	}
	
	public void btnFenderFlares() {
		switchPartsSelector();
		GameObject.Find("Garage").GetComponent<garage>().setPart(1);
	}
	
	public void btnRockSliders() {
		switchPartsSelector();
		GameObject.Find("Garage").GetComponent<garage>().setPart(7);
	}
	
	public void btnRollCage() {
		switchPartsSelector();
		GameObject.Find("Garage").GetComponent<garage>().setPart(6);
	}
	
	public void btnPaint() {
		switchPartsSelector();
		GameObject.Find("Garage").GetComponent<garage>().setPart(8);
	}
	
	public void btnDone() {
		// Unlike the part buttons, this returns to the garage menu rather than the upgrades menu.
		deactivateMenu();
		_menu.menuCommand(menuID.menuGarage, menuAction.activate);
		_menu.setFocus(menuID.menuGarage);
	}
}
