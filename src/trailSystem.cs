using UnityEngine;

/// <summary>
/// The trail select scene's own object: opens the level select and trail pass trays, fills them
/// with the current trail group and moves between groups.
/// </summary>
public class trailSystem : MonoBehaviour {
	private trailBoss _trailBoss;
	private menuController _menu;
	private menuID[] _menuIDs = { menuID.menuTrailPass0, menuID.menuTrailPass1, menuID.menuLevelSelect };
	private int currentMenu;
	private bool isDown;

	void Awake(){
		_trailBoss = GameObject.Find("trailBoss").GetComponent<trailBoss>();
		_menu = GameObject.Find("Menus").GetComponent<menuController>();
		_menu.menuCommand(menuID.menuLevelSelect, menuAction.activate);
		_menu.menuCommand(menuID.menuTrailPass0, menuAction.activate);
		_menu.menuCommand(menuID.menuTrailPass1, menuAction.activate);
		setTrailInfo();
	}

	void Start(){
		_menu.getMenu(menuID.menuDim).GetComponent<menuDim>().setFadeSceneIn("none");
		resetFocus();
	}

	void Update(){
		checkJoystickInput();
	}

	public void prevSystem(){
		_trailBoss.prevSystem();
		setTrailInfo();
	}

	public void nextSystem(){
		_trailBoss.nextSystem();
		setTrailInfo();
	}

	public void resetFocus(){
		currentMenu = 0;
		_menu.setFocus(menuID.menuTrailPass0);
	}

	//*** Vertical moves the focus one step a push through both trail pass pages and the level select
	public void checkJoystickInput(){
		float vertical = Input.GetAxisRaw("Vertical");
		if((vertical == 1 || vertical == -1) && !isDown && GameObject.Find("menuLevelSelect")){
			isDown = true;
			do{
				currentMenu = (currentMenu + _menuIDs.Length + (int)vertical) % _menuIDs.Length;
			}while(!GameObject.Find(_menuIDs[currentMenu].ToString()));
			_menu.setFocus(_menuIDs[currentMenu]);
		}else if(vertical == 0 && isDown){
			isDown = false;
		}
	}

	//*** Fills the level select and both trail pass pages with the current trail group
	private void setTrailInfo(){
		_menu.getMenu(menuID.menuLevelSelect).GetComponent<menuLevelSelect>().setTrailInfo(_trailBoss.getTrailGroup());
		_menu.getMenu(menuID.menuTrailPass0).GetComponent<menuTrailPass>().setTrailInfo(_trailBoss.getTrailSystemInfo());
		_menu.getMenu(menuID.menuTrailPass1).GetComponent<menuTrailPass>().setTrailInfo(_trailBoss.getTrailSystemInfo());
	}
}
