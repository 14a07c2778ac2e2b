/*
 * Scrollable achievement browser. It shows a window of _trophyList.Length slots over the
 * achievement list from trailBoss and scrolls one entry at a time. setTrophies loads the list and
 * resets to the top. btnUp and btnDown move the window, and updateTrophies rewrites titles,
 * descriptions, on/off icons and an "x - y of n" label. btnDone returns to the garage tray.
 */
using UnityEngine;
using System;

[Serializable]
public class trophy_entry
{
	public TextMesh _title;
	public TextMesh _titleHighlight;
	public TextMesh _subtitle;
	public GameObject _trophyOn;
	public GameObject _trophyOff;	
}

public class menuTrophies : menuTray {
	
	private achievement_list[] trophies;

	public TextMesh _trophySet;
	
	private int currentTrophy;
	
	public trophy_entry[] _trophyList;	
	
	public override void handleNavigation(string buttonID)
	{
		switch(buttonID)
		{
		case "btnDone":
			btnDone();
			break;
		case "btnNext":
			//things to do when the NEXT button is pressed or R1
			btnUp();
			break;
		case "btnPrev":
			//things to do when the BACK button is pressed or L1
			btnDown();
			break;
		default:
			Debug.Log("A button was pressed: "+buttonID+" in "+this.name);
			break;
		}
	}
	
	public void setTrophies()
	{
		trophies = _trailBoss.getAchievements();	
		currentTrophy = 0;
		updateTrophies();
	}
	
	public void updateTrophies()
	{
		// With 4 slots and the window at 0, the label reads "1 - 4 of n".
		_trophySet.text = (currentTrophy+1)+" - "+(currentTrophy+(_trophyList.Length))+" of "+ trophies.Length;
		// Reads trophies[currentTrophy + l], so the achievement list must hold at least as many
		// entries as there are slots.
		for(int l = 0; l < _trophyList.Length; l++)
		{
			_trophyList[l]._title.text = trophies[(currentTrophy+l)].achievementTitle;
			_trophyList[l]._titleHighlight.text = trophies[(currentTrophy+l)].achievementTitle;
			_trophyList[l]._subtitle.text = trophies[(currentTrophy+l)].achievementDescription;
			if(trophies[(currentTrophy+l)].achievementUnlocked)
			{
				_trophyList[l]._trophyOn.SetActiveRecursively(true);
				_trophyList[l]._trophyOff.SetActiveRecursively(false);
			}
			else
			{
				_trophyList[l]._trophyOn.SetActiveRecursively(false);
				_trophyList[l]._trophyOff.SetActiveRecursively(true);	
			}
		}	
	}
	
	public override void checkJoystickInput()
	{					
		if(Input.GetButtonDown("LeftShoulder1"))
		{
			btnDown();
		}
		else if(Input.GetButtonDown("RightShoulder1"))
		{
			btnUp();
		}

		else if(Input.GetButtonDown("Fire3"))
		{
			btnDone();
		}
	}
	
	public void btnUp()
	{
		// Stops when the last slot reaches the last achievement. With 10 achievements and 4 slots,
		// currentTrophy tops out at 6 and shows entries 6 to 9.
		if((currentTrophy+1+_trophyList.Length) <= trophies.Length)
		{
			currentTrophy++;
			updateTrophies();
		}
	}
	
	public void btnDown()
	{
		if(currentTrophy > 0)
		{
			currentTrophy--;
			updateTrophies();
		}
	}
	
	public void btnDone()
	{
		deactivateMenu();
		_menu.menuCommand(menuID.menuGarage, menuAction.activate);
		_menu.setFocus(menuID.menuGarage);
	}	
}
