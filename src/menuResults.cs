/*
 * Fills the end-of-trail results screen. It reads the final time, star index and trail record from
 * the time menu and shows the stars and the time. It then stores scores when earned, reports
 * collected trash and cash, marks the trail complete and checks achievements. initializeResults is
 * the entry point; menuTime.stopTimer sends it by name after activating this menu.
 */
using UnityEngine;

public class menuResults : menuTray {
	private trail_route _trail;
	public TextMesh _trailID;
	public TextMesh _trailIDHighlight;
	public GameObject[] _stars;
	public TextMesh _hour;
	public TextMesh _hourHighlight;
	public TextMesh _minute;
	public TextMesh _minuteHighlight;
	public TextMesh _second;
	public TextMesh _secondHighlight;
	public TextMesh _millisecond;
	public TextMesh _millisecondHighlight;
	public TextMesh _bestTime;
	public TextMesh _trashCollected;
	public TextMesh _trashCollectedHighlight;
	public TextMesh _cashEarned;
	private float timer = 0f;
	private int totalStars;
	
	public menuResults() {
		
	}
	
	/// <summary>
	/// Relies on menuTime having stopped, since getTotalTime and getFinalStars return values frozen
	/// by stopTimer.
	/// </summary>
	private void initializeResults() {
		timer = _menu.getMenu(menuID.menuTime).GetComponent<menuTime>().getTotalTime();
		totalStars = _menu.getMenu(menuID.menuTime).GetComponent<menuTime>().getFinalStars();
		_trail = _menu.getMenu(menuID.menuTime).GetComponent<menuTime>().getTrailInfo();
		
		// The shown trail number is the zero-based index plus one, so index 0 is shown as the
		// group name followed by 1.
		string trailID = _trailBoss.getTrailGroup() + " " + (_trailBoss.getTrailIndex() + 1);
		_trailID.text = trailID;
		_trailIDHighlight.text = trailID;
		
		showTargetStars();
		updateTimer();
		
		// A stored playerTime of 0 means there was no previous run. Scores are saved on a first
		// run or a strictly faster one; a slower run shows the old best instead.
		if (_trail.playerTime != 0f && timer < _trail.playerTime) { // We have a best time already and the new time is better
			Debug.Log(_trail.playerTime + "   " + timer);
			_bestTime.text = "NEW BEST RUN!";
			_trailBoss.setTrailScores(timer, totalStars);
		}
		else if (_trail.playerTime != 0f) { // We have a best time already and the new time is worse
			Debug.Log(_trail.playerTime + "   " + timer);
			_bestTime.text = "PREVIOUS BEST " + convertTime(_trail.playerTime);
		}
		else { // The trail has never been completed
			Debug.Log(_trail.playerTime + "   " + timer);
			_bestTime.text = "NEW BEST RUN!";
			_trailBoss.setTrailScores(timer, totalStars);
		}
		
		int trash = _trailBoss.countTrash();
		_trashCollected.text = trash + "x Cans Collected";
		_trashCollectedHighlight.text = trash + "x Cans Collected";
		// Cash is only displayed here, as trash count times trashReward; for example, 3 cans with
		// a reward of 5 show $15.
		if (trash > 0)
			_cashEarned.text = "You earned $" + (trash * _trailBoss.trashReward) + "!";
		else
			_cashEarned.text = "Collect trash to earn money!";
		
		_trailBoss.completeTrail();
		
		// Checks one achievement keyed by the trail group name against that group's star total,
		// and another against the overall star total.
		_trailBoss.checkAchievementByName(_trailBoss.getTrailGroup(), _trailBoss.getTotalStarsByTrail(), true);
		_trailBoss.checkAchievement("stars", _trailBoss.getTotalStars(), true);
	}
	
	public void showTargetStars() {
		for (int i = 0; i < _stars.Length; i++) {
			// totalStars is a top index, not a count. A value of 2 lights stars 0, 1 and 2; a
			// value of -1, reached when every target time was missed, lights none.
			if (i <= totalStars) {
				_stars[i].SetActiveRecursively(true);
			}
			else {
				_stars[i].SetActiveRecursively(false);
			}
		}
	}
	
	public void updateTimer() {
		// The smallest unit is hundredths of a second. For example, 65.25 gives 00, 01, 05 and 25,
		// each padded to two digits, and hours wrap at 24.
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
	/// Same split and padding as updateTimer but joined with dots, so 65.25 becomes 00.01.05.25.
	/// </summary>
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
}
