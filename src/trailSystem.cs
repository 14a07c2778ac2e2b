using UnityEngine;

/// <summary>
/// The trail select scene's own object: opens the level select and trail pass trays, fills them
/// with the current trail group and moves between groups.
/// </summary>
public class trailSystem : MonoBehaviour {
	private trailBoss _trailBoss;
	private menuController _menu;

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

	public void prevSystem(){
		_trailBoss.prevSystem();
		setTrailInfo();
	}

	public void nextSystem(){
		_trailBoss.nextSystem();
		setTrailInfo();
	}

	public void resetFocus(){
		_menu.setFocus(menuID.menuTrailPass0);
	}

	//*** Fills the level select and both trail pass pages with the current trail group
	private void setTrailInfo(){
		_menu.getMenu(menuID.menuLevelSelect).GetComponent<menuLevelSelect>().setTrailInfo(_trailBoss.getTrailGroup());
		_menu.getMenu(menuID.menuTrailPass0).GetComponent<menuTrailPass>().setTrailInfo(_trailBoss.getTrailSystemInfo());
		_menu.getMenu(menuID.menuTrailPass1).GetComponent<menuTrailPass>().setTrailInfo(_trailBoss.getTrailSystemInfo());
	}
}
