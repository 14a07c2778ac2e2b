/*
 * Tells the player why a trail cannot be entered, either because of a star count or because of a
 * vehicle rating. On Done it sends them back to the level select for the current trail group.
 */
using UnityEngine;

public class menuRequirementsConfirm : menuTray {
	public TextMesh _title;
	public TextMesh _titleHighlight;
	public TextMesh _description;
	/// <summary>
	/// Inspector-set texts; setRequirements copies the matching required-title string into both the
	/// title and its highlight copy.
	/// </summary>
	public string starsRequired;
	public string starsDescription;
	public string trailRatingRequired;
	public string trailRatingDescription;
	
	public menuRequirementsConfirm() {
	
	}
	
	// method to handle button events called using SendMessage
	public override void handleNavigation(string buttonID) {
		switch(buttonID) {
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
			switch(currentButton) {
				case 0: btnDone();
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
		// Reopens both trail pass panels and the level select. It then sends the current trail
		// group to the level select through setTrailInfo and resets focus on the trailSystem
		// object.
		deactivateMenu();
		_menu.menuCommand(menuID.menuTrailPass0, menuAction.activate); 
		_menu.menuCommand(menuID.menuTrailPass1, menuAction.activate); 
		_menu.menuCommand(menuID.menuLevelSelect, menuAction.activate);
		
		_menu.getMenu(menuID.menuLevelSelect).SendMessage("setTrailInfo", _trailBoss.getTrailGroup());
		GameObject.Find("trailSystem").GetComponent<trailSystem>().resetFocus();
	}
	
	public void setRequirements(requirementType requirement) {
		Debug.Log("Set Requirements: " + requirement);
		// Any requirement value other than stars or rating leaves the text meshes unchanged. The
		// numbers in the description are read from _trailBoss at call time.
		switch (requirement) {
			case requirementType.stars:
				_title.text = starsRequired;
				_titleHighlight.text = starsRequired;
				_description.text = "THIS TRAIL REQUIRES " + _trailBoss.getRequiredStars() + " STARS";
				break;
			case requirementType.rating:
				_title.text = trailRatingRequired;
				_titleHighlight.text = trailRatingRequired;
				_description.text = "VEHICLE MUST BE RATED " + _trailBoss.getTrailRating() + " OR BETTER";
				break;
		}
	}
}
