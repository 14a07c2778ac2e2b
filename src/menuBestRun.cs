/*
 * Fills the best-run panel for one trail. It writes the trail name to the plain text and its
 * highlight copy, switches each star object on or off, and splits playerTime into two-digit hours,
 * minutes and seconds. Every value is written to both copies so the two always match.
 */
using UnityEngine;

public class menuBestRun : menuTray {
	public GameObject[] _stars;
	public TextMesh _hour;
	public TextMesh _hourHighlight;
	public TextMesh _minute;
	public TextMesh _minuteHighlight;
	public TextMesh _second;
	public TextMesh _secondHighlight;

	public TextMesh _trailID;
	public TextMesh _trailIDHighlight;

	public void setBestRun(trail_route trailInfo){
		Debug.Log(trailInfo.trailName + "  " + trailInfo.playerStars);

		_trailID.text = trailInfo.trailName;
		_trailIDHighlight.text = trailInfo.trailName;

		for(int i = 0; i < _stars.Length; i++){
			// playerStars is the index of the best target reached (-1 none, 0 bronze), so star i
			// lights when playerStars >= i: bronze lights one star, -1 lights none.
			if(trailInfo.playerStars >= i){
				_stars[i].SetActiveRecursively(true);
			}
			else{
				_stars[i].SetActiveRecursively(false);
			}
		}
		// playerTime is floored once per unit. For 3725.9: seconds = 3725 % 60 = 5, minutes = 3725
		// / 60 = 62, then % 60 = 2, and hours = 3725 / 3600 = 1, so the panel shows 01:02:05.
		int seconds = Mathf.FloorToInt(trailInfo.playerTime) % 60;
		int minutes = Mathf.FloorToInt(trailInfo.playerTime) / 60 % 60;
		// Hours wrap at 24, so a time of 25 hours shows as 01.
		int hours = Mathf.FloorToInt(trailInfo.playerTime) / 3600 % 24;

		_hour.text = hours.ToString();
		_hourHighlight.text = hours.ToString();
		// Values below 10 get a leading zero so every field stays two characters wide.
		if(hours < 10){
			_hour.text = "0" + _hour.text;
			_hourHighlight.text = "0" + _hourHighlight.text;
		}

		_minute.text = minutes.ToString();
		_minuteHighlight.text = minutes.ToString();
		if(minutes < 10){
			_minute.text = "0" + _minute.text;
			_minuteHighlight.text = "0" + _minuteHighlight.text;
		}
		
		_second.text = seconds.ToString();
		_secondHighlight.text = seconds.ToString();
		if(seconds < 10){
			_second.text = "0" + _second.text;
			_secondHighlight.text = "0" + _secondHighlight.text;
		}
	}
}
