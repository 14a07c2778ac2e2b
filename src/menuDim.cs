/*
 * Fades a black full-screen material in or out in steps of fadeRate from Update. setFadeSceneOut
 * raises alpha from 0 to 1 and then loads levelToLoad. setFadeSceneIn lowers alpha from 1 to 0,
 * hides the object and runs the action named by levelToLoad. When the features quality pref is
 * true, both skip the fade and act at once. The string "none" means nothing happens afterwards.
 */
using UnityEngine;

public class menuDim : menuTray {

	/// <summary>
	/// A full fade takes 50 steps of 0.02. With a 0.002 s delay, in practice there is at most one
	/// step per Update.
	/// </summary>
	private float fadeRate = 0.02f;
	private float timer;
	private float timerDelay = 0.002f;
	private bool fadeIn;
	private bool fadeOut;
	private string levelToLoad = "none";

	public void setFadeSceneOut(string loadLevelOnComplete){
		// forceLoad is called while _trailBoss is still null, before the pref is read below.
		if(_trailBoss == null){
			forceLoad();
		}
		levelToLoad = loadLevelOnComplete;
		if(!_trailBoss.getQualityPrefs(quality_settings.features)){
			this.renderer.material.color = new Color(0, 0, 0, 0);
			fadeOut = true;
		}
		else{
			this.renderer.material.color = new Color(0, 0, 0, 1);
			Application.LoadLevel(loadLevelOnComplete);
		}
		// The object is activated last so that Update runs the fade.
		this.gameObject.SetActiveRecursively(true);
	}

	public void setFadeSceneIn(string loadLevelOnComplete){
		if(_trailBoss == null){
			forceLoad();
		}
		levelToLoad = loadLevelOnComplete;
		if(!_trailBoss.getQualityPrefs(quality_settings.features)){
			this.renderer.material.color = new Color(0, 0, 0, 1);
			this.gameObject.SetActiveRecursively(true);
			fadeIn = true;
		}
		else{
			if(loadLevelOnComplete != "none"){
				runSceneAction();
			}
			this.renderer.material.color = new Color(0, 0, 0, 0);
			this.gameObject.SetActiveRecursively(false);
		}
	}

	private void Update(){
		if(fadeIn){
			fadeSceneIn();
		}
		if(fadeOut){
			fadeSceneOut();
		}
	}

	private void fadeSceneIn(){
		if(Time.time >= timer){
			Color nextColor = this.renderer.material.color;
			if(nextColor.a > 0){
				this.renderer.material.color = new Color(0, 0, 0, this.renderer.material.color.a - fadeRate);
				// Float steps can overshoot, so alpha is pinned to exactly 0. Deactivating the
				// object stops further Update calls.
				if(this.renderer.material.color.a <= 0){
					fadeIn = false;
					this.renderer.material.color = new Color(0, 0, 0, 0);
					this.gameObject.SetActiveRecursively(false);
					if(levelToLoad != "none"){
						runSceneAction();
					}
				}
			}
			timer = Time.time + timerDelay;
		}
	}

	private void fadeSceneOut(){
		if(Time.time >= timer){
			Color nextColor = this.renderer.material.color;
			if(nextColor.a < 1){
				this.renderer.material.color = new Color(0, 0, 0, this.renderer.material.color.a + fadeRate);
				// The object stays active and opaque, covering the screen while the level loads.
				if(this.renderer.material.color.a >= 1){
					fadeOut = false;
					this.renderer.material.color = new Color(0, 0, 0, 1);
					if(levelToLoad != "none"){
						loadLevel();
					}
				}
			}
			timer = Time.time + timerDelay;
		}
	}

	private void loadLevel(){
		// If the level can't be streamed yet, nothing loads and the screen stays black.
		if(Application.CanStreamedLevelBeLoaded(levelToLoad)){
			Application.LoadLevel(levelToLoad);
		}
	}

	public bool isActive(){
		if(fadeIn || fadeOut){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only "launchTimer" has an action; any other name does nothing.
	/// </summary>
	public void runSceneAction(){
		switch(levelToLoad){
			case "launchTimer":
				Instantiate(Resources.Load("Menus/launchTimer"), Vector3.zero, Quaternion.identity);
				break;
		}
	}
}
