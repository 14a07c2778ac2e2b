/*
 * Runs the start countdown, showing each countdown texture for countdownDelay seconds and playing
 * "start" for every texture but the last. When the last texture appears, it releases the brakes on
 * "Vehicle", plays "go", resets the time menu with the trailBoss trail info, focuses that menu and
 * starts the trailLeader course. One interval later it destroys its own object.
 */
using UnityEngine;

public class launchTimer : MonoBehaviour {
    private float countdownDelayLength;
    public Texture2D[] countdownTextures;
    private int currentCountdown;
    public GUITexture countdown_tex;
    private jukebox _sfx;
    private menuController _menu;
    private trailBoss _trailBoss;
    private trailLeader _trailLeader;
    private float countdownDelay = 1.0f;

    void Awake()
    {
        _menu = GameObject.Find("Menus").GetComponent<menuController>();
        _sfx = GameObject.Find("SFX").GetComponent<jukebox>();
        _trailBoss = GameObject.Find("trailBoss").GetComponent<trailBoss>();
        _trailLeader = GameObject.Find("trailLeader").GetComponent<trailLeader>();
    }

	void Start ()
    {
        countdown_tex.texture = countdownTextures[currentCountdown];
        _sfx.playSFX("start");
        countdownDelayLength = Time.time + countdownDelay;
        // GUITexture positions are in viewport coordinates, so (.5,.5) centers the countdown on
        // screen.
        this.transform.position = new Vector3(.5f,.5f,0);
	}
	
	void Update ()
    {
	    // For example, with 4 textures: steps 1 and 2 play "start", step 3 (Length-1) is "go", and
	    // step 4 falls through to Destroy.
	    if(Time.time >= countdownDelayLength)
        {
            countdownDelayLength = Time.time + countdownDelay;
            currentCountdown ++;
            if(currentCountdown < countdownTextures.Length)
            {
                countdown_tex.texture = countdownTextures[currentCountdown];
                if(currentCountdown < countdownTextures.Length-1)
                {
                    _sfx.playSFX("start");
                } else {
                    GameObject.Find("Vehicle").GetComponent<Vehicle>().applyBrakes(false);
                    _sfx.playSFX("go");

                    _menu.getMenu(menuID.menuTime).SendMessage("resetTimer", _trailBoss.getTrailInfo());
                    _menu.setFocus(menuID.menuTime);
                    _trailLeader.beginCourse();
                }

            } else {
                Destroy(this.gameObject);
            }
        }
	}
}
