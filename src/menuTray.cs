/*
 * Base class for every menu tray. At Awake it looks up the shared menu controller, trail data and
 * sound objects by their scene names. It shows and hides itself, optionally dimming the screen,
 * and handles joystick focus. Each frame it calls the subclass's checkJoystickInput only when a
 * joystick is connected, useJoystick is set, the scene fade object is inactive and the tray has
 * focus, while customUpdate runs every frame. setFocus creates a highlight marker that nextButton
 * and prevButton move across _buttons with wrap-around.
 */
using UnityEngine;

public class menuTray : MonoBehaviour
{
	private string checkAnimation="none";
	private bool isPlaying = false;
	
	public menuController _menu;
	public trailBoss _trailBoss;
	public jukebox _sfx;
	public bool usesDim;
	public bool useJoystick = false;
	public GameObject _sceneFade;
	public bool hasFocus;
	public bool isActive;
	public GameObject _activeButton;
	/// <summary>
	/// Set on each stick step and cleared by subclasses when the horizontal axis returns to 0.
	/// Holding the stick therefore moves one button, not one per frame.
	/// </summary>
	public bool isDown;
	public int currentButton;
	public Transform[] _buttons;		
	
	void Awake()
	{
		_menu = GameObject.Find("Menus").GetComponent<menuController>();
		_trailBoss = GameObject.Find("trailBoss").GetComponent<trailBoss>();
		_sfx = GameObject.Find("SFX").GetComponent<jukebox>();	
	}

	/// <summary>
	/// Repeats the Awake lookups so subclasses can refill the shared references on demand.
	/// </summary>
	protected void forceLoad()
	{
		_menu = GameObject.Find("Menus").GetComponent<menuController>();
		_trailBoss = GameObject.Find("trailBoss").GetComponent<trailBoss>();
		_sfx = GameObject.Find("SFX").GetComponent<jukebox>();	
	}
	
	void Update()
	{
		if(isPlaying)
		{
			if(!(animation[checkAnimation].enabled))
			{
				checkAnimation = "none";
				isPlaying = false;
			}
		}
		else
		{
			// _sceneFade must be assigned on trays with useJoystick set, because its active state
			// is read here.
			if((Input.GetJoystickNames().Length > 0) && (useJoystick) && !(_sceneFade.activeInHierarchy))
			{
				if(hasFocus)
				{
					checkJoystickInput();
				}
			}
		}
		customUpdate();
	}
	
	public void showMenu()
	{
		
		//do nothing here
	}
	
	public void hideMenu()
	{
		
		//do nothing here
	}
	
	public void activateMenu()
	{
		isActive = true;
		this.gameObject.SetActiveRecursively(true);
		showMenu();
		if(usesDim)
		{
			_menu.activateDim();
		}		
	}
	
	public void deactivateMenu()
	{
		isActive = false;
		// When the tray is already hidden, this check skips the call to deactivateDim, so a
		// repeated deactivation does not release the dim again.
		if(this.gameObject.active)
		{	
			this.gameObject.SetActiveRecursively(false);
			if(usesDim)
			{
				_menu.deactivateDim();
			}
		}
	}
		

	public virtual void handleNavigation(string buttonID)
	{
		Debug.Log("Button "+buttonID+" pressed!");
	}
	
	public virtual void checkJoystickInput()
	{
		Debug.Log("Check for joystick input: "+this.name);
	}
	
	public virtual void customUpdate()
	{
	}
	
	public virtual void setFocus()
	{
		
		hasFocus = true;
		// The marker exists only when a joystick is connected at focus time. setButtonHighlight
		// uses _activeButton, so navigation must follow setFocus.
		if(Input.GetJoystickNames().Length > 0)
		{
			_activeButton = Instantiate(Resources.Load("Menus/activeButton"),Vector3.zero,Quaternion.identity) as GameObject;
			_activeButton.transform.parent = this.gameObject.transform;
			_activeButton.transform.localEulerAngles = Vector3.zero;
			
			setButtonHighlight();
		}
	}
	
	public virtual void clearFocus()
	{
		hasFocus=false;
		if(_activeButton != null)
		{
			Destroy(_activeButton);
		}
	}
		
	public void nextButton()
	{
		isDown = true;
		currentButton++;
		if(currentButton >= _buttons.Length)
		{
			// Wraps around. With 3 buttons, stepping past index 2 returns to 0.
			currentButton = 0;
		}
		setButtonHighlight();
	}
	
	public void prevButton()
	{
		isDown = true;
		currentButton--;
		if(currentButton < 0)
		{
			currentButton = (_buttons.Length-1);
		}
		setButtonHighlight();
	}
	
	public void setButtonHighlight()
	{
		if(_buttons.Length > 0)
		{
			// Places the marker at the selected button's position, offset 2 units toward negative
			// z.
			_activeButton.transform.position = new Vector3(_buttons[currentButton].position.x, _buttons[currentButton].position.y, _buttons[currentButton].position.z-2);
		}
	}
}
