/*
 * Options panel for volume, control type and a quality toggle. Each change is written to trailBoss
 * prefs at once, and btnDone saves player data before returning to the garage. Callers send
 * setOptions after activating it, which loads the prefs into the fields and displays. Input comes
 * from clicks by collider name, Fire3 on currentButton, the shoulder buttons for volume, and the
 * vertical stick for cycling control types.
 */
using UnityEngine;

public class menuOptions : menuTray {
	/// <summary>
	/// The range is 0 to 1, shown as a percentage.
	/// </summary>
	private float volume = 1.0f;
	private control_type controlType = control_type.tilt;

	public TextMesh _volume;
	public GameObject _control0;
	public GameObject _control1;
	public GameObject _control2;
	public GameObject _quality;
	public TextMesh _qualityDescription;
	/// <summary>
	/// Index of the selected control: 0 standard, 1 single, 2 tilt, matching the control0 to
	/// control2 buttons.
	/// </summary>
	private int currentControl = 2;
	private bool isVerticalDown = false;

	#region Menu Navigation

	public override void handleNavigation(string buttonID){
		switch(buttonID){
			case "btnDone":
				btnDone();
				return;
			case "btnReset":
				btnReset();
				return;
			case "btnUp":
				btnUp();
				return;
			case "btnDown":
				btnDown();
				return;
			case "control0":
				currentControl = 0;
				btnControl1();
				return;
			case "control1":
				currentControl = 1;
				btnControl2();
				return;
			case "control2":
				currentControl = 2;
				btnControl3();
				return;
			case "qualitySetting":
				qualitySettings(quality_settings.features);
				return;
			case "btnQuit":
				btnQuit();
				return;
		}
		Debug.Log("A button was pressed: " + buttonID + " in " + this.name);
	}

	public void updateVolume(){
		// Rounding hides float drift: 1.0 minus three 0.1 steps is slightly above 0.7 and still
		// shows as 70.
		_volume.text = "VOLUME " + Mathf.Round(volume * 100).ToString();
		_sfx.setVolume(volume);
		_trailBoss.setVolumePrefs(volume);
	}

	/// <summary>
	/// Exactly one of the three indicator objects ends up active. The pref is written on every
	/// call, including the one from setOptions.
	/// </summary>
	public void setControlType(){
		switch(controlType){
			case control_type.standard:
				_control0.SetActiveRecursively(true);
				_control1.SetActiveRecursively(false);
				_control2.SetActiveRecursively(false);
				break;
			case control_type.single:
				_control0.SetActiveRecursively(false);
				_control1.SetActiveRecursively(true);
				_control2.SetActiveRecursively(false);
				break;
			case control_type.tilt:
				_control0.SetActiveRecursively(false);
				_control1.SetActiveRecursively(false);
				_control2.SetActiveRecursively(true);
				break;
		}
		_trailBoss.setControlPrefs(controlType);
	}
	public void setOptions(){
		volume = _trailBoss.getVolumePrefs();
		controlType = _trailBoss.getControlPrefs();
		// This cast keeps currentControl in step with controlType only if the enum's values follow
		// the 0 standard, 1 single, 2 tilt order used here.
		currentControl = (int)controlType;
		Debug.Log("Control Type: " + controlType);
		updateQualityDisplay(quality_settings.features, _trailBoss.getQualityPrefs(quality_settings.features));
		// The text is set directly rather than through updateVolume, so opening the menu doesn't
		// change the sound volume or rewrite the volume pref.
		_volume.text = "VOLUME " + Mathf.Round(volume * 100).ToString();
		setControlType();
	}

	public override void checkJoystickInput(){
		// The branches form an else-if chain, so at most one input is handled per call, with Fire3
		// first.
		if(Input.GetButtonDown("Fire3")){
			switch(currentButton){
				case 0:
					btnDone();
					break;
				case 1:
					btnReset();
					break;
				case 2:
					btnQuit();
					break;
			}
		}
		else if(Input.GetButtonDown("RightShoulder1")){
			btnUp();
		}
		else if(Input.GetButtonDown("LeftShoulder1")){
			btnDown();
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
		else if(Input.GetAxisRaw("Vertical") == -1 && !isVerticalDown){
			isVerticalDown = true;
			currentControl++;
			if(currentControl >= 3){
				currentControl = 0;
			}
			switch(currentControl){
				case 0:
					btnControl1();
					break;
				case 1:
					btnControl2();
					break;
				case 2:
					btnControl3();
					break;
			}
		}
		else if(Input.GetAxisRaw("Vertical") == 1 && !isVerticalDown){
			isVerticalDown = true;
			// Up steps backward, so 0 wraps to 2.
			currentControl--;
			if(currentControl < 0){
				currentControl = 2;
			}
			switch(currentControl){
				case 0:
					btnControl1();
					break;
				case 1:
					btnControl2();
					break;
				case 2:
					btnControl3();
					break;
			}
		}
		else if(Input.GetAxisRaw("Vertical") == 0 && isVerticalDown){
			isVerticalDown = false;
		} 
	}

	#endregion

	#region button options

	/// <summary>
	/// The step is 0.1, clamped at 1: 0.95 becomes 1.05, then 1.0. The volume is saved even when it
	/// is already at the limit.
	/// </summary>
	public void btnUp(){
		if(volume < 1.0f){
			volume += 0.1f;
			if(volume > 1.0f){
				volume = 1.0f;
			}
		}
		updateVolume();
	}

	/// <summary>
	/// Float steps can leave a tiny positive value, which the next press takes below zero before it
	/// is clamped to 0.
	/// </summary>
	public void btnDown(){
		if(volume > 0f){
			volume -= 0.1f;
			if(volume < 0f){
				volume = 0f;
			}
		}
		updateVolume();
	}

	public void btnControl1(){
		controlType = control_type.standard;
		setControlType();
	}

	public void btnControl2(){
		controlType = control_type.single;
		setControlType();
	}

	public void btnControl3(){
		controlType = control_type.tilt;
		setControlType();
	}

	/// <summary>
	/// Prefs are set as they change, but player data is saved only here.
	/// </summary>
	public void btnDone(){
		_trailBoss.savePlayerData();
		deactivateMenu();
		_menu.menuCommand(menuID.menuGarage, menuAction.activate);
		_menu.menuCommand(menuID.menuCash, menuAction.activate);
		_menu.setFocus(menuID.menuGarage);
	}

	public void btnReset(){
		// Nothing is reset here; the confirm panel takes over.
		deactivateMenu();
		_menu.menuCommand(menuID.menuResetConfirm, menuAction.activate);
		_menu.setFocus(menuID.menuResetConfirm);
	}

	public void btnQuit(){
		Application.Quit();
	}

	/// <summary>
	/// Flips the stored flag and shows the new value.
	/// </summary>
	public void qualitySettings(quality_settings type){
		bool setting = _trailBoss.getQualityPrefs(type);
		_trailBoss.setQualityPrefs(type, !setting);
		updateQualityDisplay(type, !setting);
	}

	/// <summary>
	/// A true features flag means reduced features: the _quality object is hidden, menuDim skips
	/// its fades and trailLeader shortens draw distances.
	/// </summary>
	public void updateQualityDisplay(quality_settings type, bool setting){
		switch(type){
			case quality_settings.features:
				_quality.SetActive(!setting);
				if(setting){
					_qualityDescription.text = "OFF - Best Performance";
				}
				else{
					_qualityDescription.text = "ON - Best Quality";
				}
				break;
		}
	}

	#endregion
}
