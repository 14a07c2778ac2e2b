/*
 * Trail group selection panel. Its garage button, or Fire3 on a joystick, closes this panel, the
 * best-run panel and both trail pass panels, then fades back to the garage scene. Left and right
 * forward to the trailSystem object. setTrailInfo fills the labels from trailBoss along with a
 * preview texture.
 */
using UnityEngine;

public class menuLevelSelect : menuTray {
	public TextMesh _trailID;
	public TextMesh _trailIDHighlight;
	public TextMesh _starsRequired;
	public TextMesh _starsAcquired;
	public TextMesh _ratingRequired;
	public GameObject _preview;

	#region Menu Navigation

	public override void handleNavigation(string buttonID){
		switch(buttonID){
			case "btnGarage":
				btnGarage();
				return;
			case "btnLeft":
				prevSystem();
				return;
			case "btnRight":
				nextSystem();
				return;
		}
		// This line is reached only for unmatched IDs, since each case returns.
		Debug.Log("A button was pressed: " + buttonID + " in " + this.name);
	}

	public override void checkJoystickInput(){
		if(Input.GetButtonDown("Fire3")){
			btnGarage();
		}
	}

	#endregion

	public void btnGarage(){
		deactivateMenu();
		_menu.menuCommand(menuID.menuBestRun, menuAction.deactivate);
		_menu.menuCommand(menuID.menuTrailPass0, menuAction.deactivate);
		_menu.menuCommand(menuID.menuTrailPass1, menuAction.deactivate);
		_menu.getMenu(menuID.menuDim).GetComponent<menuDim>().setFadeSceneOut("garage");
	}

	public void prevSystem(){
		// The object is found by name on every call, so a "trailSystem" object must exist in the
		// scene.
		GameObject.Find("trailSystem").GetComponent<trailSystem>().prevSystem();
	}

	public void nextSystem(){
		GameObject.Find("trailSystem").GetComponent<trailSystem>().nextSystem();
	}

	public void setTrailInfo(string trailGroupName){
		_trailID.text = trailGroupName;
		_trailIDHighlight.text = trailGroupName;
		// These counts come from trailBoss's current state rather than from trailGroupName.
		_starsRequired.text = "UNLOCKS AT " + _trailBoss.getRequiredStars() + " STARS";
		_starsAcquired.text = "x" + _trailBoss.getTotalStars();
		_ratingRequired.text = "TRAIL RATING " + _trailBoss.getTrailRating();	
		// Preview textures must live at "TrailEnvironments/<trailGroupName>_preview"; a missing one
		// leaves the preview with no texture.
		_preview.renderer.material.mainTexture = Resources.Load("TrailEnvironments/" + trailGroupName + "_preview") as Texture2D;
	}
}
