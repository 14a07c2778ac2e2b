/*
 * Shows the player's credits and the vehicle's trail rating, each refreshed only when its setter
 * is called; clicks on this panel are only logged.
 */
using UnityEngine;

public class menuCash : menuTray {
	public TextMesh _text;
	public TextMesh _trailRating;

	#region Menu Navigation

	public override void handleNavigation(string buttonID){
		Debug.Log("A button was pressed: " + buttonID + " in " + this.name);
	}

	#endregion

	#region Menu Controls

	public void setCash(){
		_text.text = _trailBoss.getCredits().ToString();
	}

	public void setTrailRating(){
		_trailRating.text = "TRUCK RATING " + _trailBoss.getVehicleTrailRating().ToString();
	}

	#endregion
}
