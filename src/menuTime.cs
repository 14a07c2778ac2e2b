/*
 * Runs the on-screen trail timer. resetTimer starts it, and customUpdate recomputes the elapsed
 * time each frame while stepping down through the trail's target times. pause toggles a paused
 * state that freezes game time and shows the pause menu. stopTimer freezes the final time and
 * hands over to the results menu, which reads the final time, the remaining target index and the
 * trail record through the getters.
 */
using UnityEngine;

public class menuTime : menuTray {
	private float timer = 0f;
	private float startTime;
	/// <summary>
	/// Elapsed time carried across pauses; while running, the time is Time.time minus startTime
	/// plus this value.
	/// </summary>
	private float pausedTime;
	/// <summary>
	/// Index into the trail's targetTimes. It starts at 4 and drops by one each time a target is
	/// passed, sets how many stars are lit, and ends at -1 once every target is missed.
	/// </summary>
	private int currentTarget = 4;
	private bool timerActive = false;
	private trail_route _trail;
	private float finalTime;
	public TextMesh _hour;
	public TextMesh _hourHighlight;
	public TextMesh _minute;
	public TextMesh _minuteHighlight;
	public TextMesh _second;
	public TextMesh _secondHighlight;
	public TextMesh _millisecond;
	public TextMesh _millisecondHighlight;
	public TextMesh _gpsFound;
	public TextMesh _targetTime;
	public GameObject[] _stars;
	
	public menuTime() {
		
	}
	
	public override void handleNavigation(string buttonID) {
		
	}
	
	public void resetTimer() {
		currentTarget = 4;
		_trail = _trailBoss.getTrailInfo();
		// targetTimes must hold at least five entries, because index 4 is read at once.
		_targetTime.text = convertTime(_trail.targetTimes[currentTarget]);
		showTargetStars();
		startTime = Time.time;
		pausedTime = 0f;
		timer = 0f;
		timerActive = true;
	}
	
	public override void customUpdate() {
		if (timerActive) {
			timer = Time.time - startTime + pausedTime;
			updateTimer();
			
			// At most one target is dropped per frame. Once currentTarget reaches -1 the target
			// text is hidden and this check no longer runs.
			if (currentTarget >= 0 && timer > _trail.targetTimes[currentTarget]) {
				currentTarget--;
				if (currentTarget >= 0)
					_targetTime.text = convertTime(_trail.targetTimes[currentTarget]);
				else
					_targetTime.gameObject.SetActiveRecursively(false);
				
				showTargetStars();
			}
		}
	}
	
	public string convertTime(float timeInSecs) {
		int milliseconds = Mathf.FloorToInt((timeInSecs % 1) * 100);
		int seconds = Mathf.FloorToInt(timeInSecs) % 60;
		int minutes = Mathf.FloorToInt(timeInSecs) / 60 % 60;
		int hours = Mathf.FloorToInt(timeInSecs) / 3600 % 24;
		
		string result = hours + ".";
		if (hours < 10)
			result = "0" + result;
		
		if (minutes < 10)
			result = result + "0";
		
		result = result + minutes + ".";
		
		if (seconds < 10)
			result = result + "0";
		
		result = result + seconds + ".";
		
		if (milliseconds < 10)
			result = result + "0";
		
		result = result + milliseconds;
		
		return result;
	}
	
	public void updateTimer() {
		int milliseconds = Mathf.FloorToInt((timer % 1) * 100);
		int seconds = Mathf.FloorToInt(timer) % 60;
		int minutes = Mathf.FloorToInt(timer) / 60 % 60;
		int hours = Mathf.FloorToInt(timer) / 3600 % 24;
		
		_hour.text = hours.ToString();
		_hourHighlight.text = hours.ToString();
		if (hours < 10) {
			_hour.text = "0" + _hour.text;
			_hourHighlight.text = "0" + _hourHighlight.text;
		}
		
		_minute.text = minutes.ToString();
		_minuteHighlight.text = minutes.ToString();
		if (minutes < 10) {
			_minute.text = "0" + _minute.text;
			_minuteHighlight.text = "0" + _minuteHighlight.text;
		}
		
		_second.text = seconds.ToString();
		_secondHighlight.text = seconds.ToString();
		if (seconds < 10) {
			_second.text = "0" + _second.text;
			_secondHighlight.text = "0" + _secondHighlight.text;
		}
		
		_millisecond.text = milliseconds.ToString();
		_millisecondHighlight.text = milliseconds.ToString();
		if (milliseconds < 10) {
			_millisecond.text = "0" + _millisecond.text;
			_millisecondHighlight.text = "0" + _millisecondHighlight.text;
		}
	}
	
	/// <summary>
	/// With currentTarget at 4, stars 0–4 are shown; each passed target hides one more from the
	/// top.
	/// </summary>
	public void showTargetStars() {
		for (int i = 0; i < _stars.Length; i++) {
			if (i <= currentTarget) {
				_stars[i].SetActiveRecursively(true);
			}
			else {
				_stars[i].SetActiveRecursively(false);
			}
		}
	}
	
	public void pause() {
		
		if (timerActive) {
			timerActive = false;
			// Time.time stops advancing while timeScale is 0, so the elapsed time is banked here
			// before freezing.
			pausedTime += Time.time - startTime;
			Time.timeScale = 0f;
			GameObject.Find("vehicleControls").GetComponent<vehicleControls>().hideControls();
			_menu.menuCommand(menuID.menuPause, menuAction.activate);
			_menu.setFocus(menuID.menuPause);
		}
		else {
			// On resume startTime restarts at the current time, so banked pausedTime plus time
			// since resume gives the total. timer is recomputed on the next update.
			startTime = Time.time;
			timer = 0f;
			timerActive = true;
			Time.timeScale = 1f;
			GameObject.Find("vehicleControls").GetComponent<vehicleControls>().showControls();
			_menu.clearFocus();
			_menu.menuCommand(menuID.menuPause, menuAction.deactivate);
		}
	}
	
	public void stopTimer() {
		GameObject.Find("vehicleControls").GetComponent<vehicleControls>().lockControls();
		// finalTime is kept apart from timer so the value read by getTotalTime stays fixed after
		// the timer stops.
		finalTime = Time.time - startTime + pausedTime;
		timerActive = false;
		deactivateMenu();
		// menuResults is activated before it is sent initializeResults, and focus then goes to the
		// trail complete menu.
		_menu.menuCommand(menuID.menuResults, menuAction.activate);
		_menu.menuCommand(menuID.menuTrailComplete, menuAction.activate);
		_menu.getMenu(menuID.menuResults).SendMessage("initializeResults");
		_menu.setFocus(menuID.menuTrailComplete);
	}
	
	public float getTotalTime() {
		return finalTime;
	}
	
	public int getFinalStars() {
		return currentTarget;
	}
	
	public trail_route getTrailInfo() {
		return _trail;
	}
	
	public void closeTime() {
		// Restores timeScale to 1, because menuPause sends closeTime while the game is paused. It
		// then zeroes the display.
		Time.timeScale = 1f;
		timerActive = false;
		_hour.text = "00";
		_hourHighlight.text = "00";
		_minute.text = "00";
		_minuteHighlight.text = "00";
		_second.text = "00";
		_secondHighlight.text = "00";
		_millisecond.text = "00";
		_millisecondHighlight.text = "00";
		deactivateMenu();
	}
	
	public void gpsFound(string markersFound) {
		_gpsFound.text = "GPS FOUND " + markersFound;
	}
	
	public override void checkJoystickInput() {
		if (Input.GetButtonDown("Fire1")) {
			Debug.Log(!GameObject.Find("menuResults") + "   " + !GameObject.Find("menuDim"));
			// Pauses only when no active object named menuResults or menuDim exists, since
			// GameObject.Find only returns active objects.
			if (!GameObject.Find("menuResults") && !GameObject.Find("menuDim"))
	    	_menu.getMenu(menuID.menuTime).SendMessage("pause");
		}
	}
}
