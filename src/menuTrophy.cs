/*
 * Announces unlocked achievements one at a time. showTrophy queues each title with its description
 * and ignores titles already waiting. Update shows one queued entry once nothing is on screen and
 * the hide animation has stopped, drops it from the queue, and hides it after timerDelay seconds.
 */
using UnityEngine;
using System.Collections;

public class menuTrophy : menuTray {
	
	private bool beginTimer;
	private float timer;
	private float timerDelay = 5f;
	private bool displayActive;
	
	public TextMesh _title;
	public TextMesh _titleHighlight;
	public TextMesh _description;
	
	private Hashtable achievementQueue = new Hashtable();
	

	public void showTrophy(achievement_list trophy)
	{
		if(!achievementQueue.ContainsKey(trophy.achievementTitle))
		{
			achievementQueue.Add(trophy.achievementTitle,trophy.achievementDescription);	
		}
	}
	
	void Update()
	{
		if((achievementQueue.Count > 0) && (!displayActive) && !(animation["menuTrophy_hideTrophy"].enabled))
		{
			int count = 0;
			foreach(DictionaryEntry entry in achievementQueue)
			{
				// Only the first enumerated entry is shown. Hashtable order is not insertion
				// order, so queued trophies may appear in any order.
				if((count == 0) && (!displayActive))
				{
					_title.text = entry.Key.ToString();
					_titleHighlight.text = entry.Key.ToString();
					_description.text = entry.Value.ToString();
					displayActive = true;
					
					animation.Play("menuTrophy_showTrophy");
				}
				count = count + 1;
			}
			// Removal happens after the loop because a Hashtable cannot be changed while it is
			// being enumerated.
			achievementQueue.Remove(_title.text);
			timer = Time.time + timerDelay;
		}
		else if(displayActive && Time.time >= timer)
		{
			timer = Time.time + timerDelay;
			displayActive = false;
			animation.Play("menuTrophy_hideTrophy");
		}
	}
	
	

}
