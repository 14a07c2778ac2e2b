/*
 * Routes input and commands to the menu panels in _menus and survives scene loads. Each frame, a
 * left click casts a ray from the camera on this object through the mouse. The hit collider's tag
 * selects the menu, and its name is passed on as the button ID. Every lookup matches GameObject
 * names against menuID.ToString(), so each panel object must be named exactly like its enum
 * member.
 */
using UnityEngine;

public class menuController : MonoBehaviour {

	private jukebox _sfx;
	public menuTray[] _menus;
	public GameObject _dim;
	
	private void Awake(){
		Object.DontDestroyOnLoad(this.gameObject);
		_sfx = GameObject.Find("SFX").GetComponent<jukebox>();
	}

	private void Update(){
		Ray ray = this.gameObject.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		int index;
		// Clicks that hit nothing, or hit a collider whose tag names no menu, play no sound and do
		// nothing.
		if(Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit)){
			index = findMenuIndex(hit.collider.tag);
			if(index >= 0){
				_sfx.playSFX("btn01");
				_menus[index].handleNavigation(hit.collider.name);
			}
		}
	}

	public void menuCommand(menuID menu, menuAction action){
		if(findMenuIndex(menu.ToString()) >= 0){
			switch(action){
				case menuAction.activate:
					_menus[findMenuIndex(menu.ToString())].activateMenu();
					break;
				case menuAction.deactivate:
					_menus[findMenuIndex(menu.ToString())].deactivateMenu();
					break;
				case menuAction.hide:
					_menus[findMenuIndex(menu.ToString())].hideMenu();
					break;
				case menuAction.show:
					_menus[findMenuIndex(menu.ToString())].showMenu();
					break;
				case menuAction.setFocus:
					_menus[findMenuIndex(menu.ToString())].setFocus();
					break;
			}
		}
		else{
			Debug.Log("The menu " + menu.ToString() + " can not be found!");
		}
	}

	/// <summary>
	/// This is a linear search that returns the first match. Setting i to the length ends the loop
	/// early, and -1 means no match.
	/// </summary>
	public int findMenuIndex(string menuName){
		int index = -1;
		for(int i = 0; i < _menus.Length; i++){
			if(_menus[i].gameObject.name == menuName){
				index = i;
				i = _menus.Length;
			}
		}
		return index;
	}

	/// <summary>
	/// Returns null when no panel has that name, so callers that chain GetComponent or SendMessage
	/// need the menu to exist.
	/// </summary>
	public GameObject getMenu(menuID menuName){
		GameObject menu = null;
		int index = findMenuIndex(menuName.ToString());
		if(index >= 0){
			menu = _menus[index].gameObject;
		}
		return menu;
	}

	public void activateDim(){
		_dim.SetActiveRecursively(true);
	}

	public void deactivateDim(){
		_dim.SetActiveRecursively(false);
	}

	/// <summary>
	/// Focus is cleared on every panel first so only one holds it. The index is used without a
	/// check, so the menu must be present in _menus.
	/// </summary>
	public void setFocus(menuID menu){
		clearFocus();
		_menus[findMenuIndex(menu.ToString())].setFocus();
	}

	public void clearFocus(){
		for(int i = 0; i < _menus.Length; i++){
			_menus[i].clearFocus();
		}
	}
}
