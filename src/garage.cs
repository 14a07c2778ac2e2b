/*
 * Runs the garage scene. On wake it spawns the vehicle that trailBoss reports, from Resources at a
 * fixed point, with brakes on, and opens the cash and garage menus. Browsing parts wraps an index
 * over parts, and each change plays an "airwrench" sound and sends the chosen part to the upgrades
 * menu's setShop. Each frame, vertical joystick input moves menu focus through _menuIDs, skipping
 * entries whose menu object is not in the scene. The isDown flag makes one push of the stick move
 * focus by exactly one step until the axis returns to zero.
 */
using UnityEngine;

    public class garage : MonoBehaviour
    {
        private trailBoss  _trailBoss;
        private menuController _menu;
        private jukebox _jukebox;
        private GameObject _vehicle;
        private bool checkParts;
        public part_type[] parts;
        private int currentPart;
        private GameObject _accessories;
        public menuID[] _menuIDs;
        private int  currentMenu;
        private bool isDown;

        void Awake()
        {
            //find reference to the trailBoss
            _trailBoss = GameObject.Find("trailBoss").GetComponent<trailBoss>();
            _menu = GameObject.Find("Menus").GetComponent<menuController>();
            //setup vehicle
            _vehicle = Instantiate(Resources.Load("Vehicles/" + _trailBoss.getCurrentVehicle() + "/" + _trailBoss.getCurrentVehicle()) as GameObject, new Vector3(0,5,0),Quaternion.identity) as GameObject;
            _jukebox = GameObject.Find("SFX").GetComponent<jukebox>();
            //turn on menu
            _menu.menuCommand(menuID.menuCash, menuAction.activate);
            _menu.menuCommand(menuID.menuGarage, menuAction.activate);
            // The cash menu is told, by message, to refresh both its cash and its trail rating
            // display.
            _menu.getMenu(menuID.menuCash).SendMessage("setCash");
            _menu.getMenu(menuID.menuCash).SendMessage("setTrailRating");
            _vehicle.transform.GetComponent<Vehicle>().applyBrakes(true);
        }

        void Start()
        {
            _menu.getMenu(menuID.menuDim).GetComponent<menuDim>().setFadeSceneIn("none");
            // currentMenu starts at 0, so the first entry of _menuIDs takes focus; this runs in
            // Start, after Awake has opened the menus.
            _menu.setFocus(_menuIDs[currentMenu]);
        }

        void Update()
        {

            checkJoystickInput();
        }

        /// <summary>
        /// Destroys the current instance and spawns whatever trailBoss now reports, using the same
        /// path, spawn point and brakes as Awake.
        /// </summary>
        public void switchVehicle()
        {
            Destroy(_vehicle);
            Debug.Log("Switch Vehicle: " + "Vehicles/" + _trailBoss.getCurrentVehicle());
            _vehicle = Instantiate(Resources.Load("Vehicles/" + _trailBoss.getCurrentVehicle() + "/" + _trailBoss.getCurrentVehicle()) as GameObject, new Vector3(0,5,0),Quaternion.identity) as GameObject;
            _vehicle.transform.GetComponent<Vehicle>().applyBrakes(true);
        }

        public void nextPart()
        {

            currentPart ++;

            // Wraps forward: with 3 parts, index 2 becomes 3 and then resets to 0.
            if(currentPart >= parts.Length)
            {
                currentPart = 0;
            }
            Debug.Log("Vehicle Part: " + parts[currentPart]);
            //play SFX
            _jukebox.playSFX("airwrench");
            //update upgrades menu
            _menu.getMenu(menuID.menuUpgrades).SendMessage("setShop", parts[currentPart]);

        }

    public void prevPart()
    {

        currentPart --;

        // Wraps backward: with 3 parts, index 0 becomes -1 and then goes to 2.
        if(currentPart < 0)
        {
            currentPart = parts.Length-1;
        }
        Debug.Log("Vehicle Part: " + parts[currentPart]);
        //play SFX
        _jukebox.playSFX("airwrench");
        //update upgrades menu
        _menu.getMenu(menuID.menuUpgrades).SendMessage("setShop", parts[currentPart]);
    }

    public void setPart(int partNum)
    {

        // Sets the index as given with no wrapping, so partNum has to lie within parts.
        currentPart = partNum;

        Debug.Log("Vehicle Part: " + parts[currentPart]);
        //play SFX
        _jukebox.playSFX("airwrench");
        //update upgrades menu
        _menu.getMenu(menuID.menuUpgrades).SendMessage("setShop", parts[currentPart]);
    }

    //*** Hides the garage parts: closes the parts list, which menuOptionsIcon and menuSupportIcon leave open
    public void hideParts()
    {
        _menu.menuCommand(menuID.menuPartsList, menuAction.deactivate);
    }

    public void checkJoystickInput()
    {
        // Only a raw axis of exactly 1 or -1 counts, and only while an object named "menuGarage"
        // exists; isDown blocks repeats until the axis reads 0.
        if(Input.GetAxisRaw("Vertical") == 1 && !isDown && GameObject.Find("menuGarage"))
        {
            isDown = true;
            currentMenu ++;
            if(currentMenu >= _menuIDs.Length)
            {
                currentMenu = 0;
            }

            // Menu objects are looked up by the enum name, and IDs with no object present are
            // skipped, wrapping at the array end.
            while(!GameObject.Find(_menuIDs[currentMenu].ToString()))
            {
                currentMenu ++;
                if(currentMenu >= _menuIDs.Length)
                    currentMenu = 0;
            }

            _menu.setFocus(_menuIDs[currentMenu]);
            
        } else if(Input.GetAxisRaw("Vertical") == -1 && !isDown && GameObject.Find("menuGarage")) {

            isDown = true;
            currentMenu --;
            if(currentMenu < 0)
            {
                currentMenu = _menuIDs.Length-1;
            }

            // Same skip as moving forward, but walking backward and wrapping to the last entry.
            while(!GameObject.Find(_menuIDs[currentMenu].ToString()))
            {
                currentMenu --;
                if(currentMenu < 0)
                    currentMenu = _menuIDs.Length-1;
            }
            Debug.Log("Set Focus on: " + _menuIDs[currentMenu]);
            _menu.setFocus(_menuIDs[currentMenu]);

        } else if(Input.GetAxisRaw("Vertical") == 0 && isDown) {

            isDown = false;
        }
    }
}
