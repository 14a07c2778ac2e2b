/*
 * Holds the game's catalogue of achievements, trails and vehicles, plus the player's progress, and
 * keeps it alive across scene loads. On Awake, loadAllData builds the catalogue arrays from XML
 * text assets under Resources/Data. It then replays the XML strings saved in PlayerPrefs on top of
 * them through the same setter methods that gameplay and menus call. During play, callers move the
 * selection (group index, route index, group name) and report trash, recoveries, purchases and
 * scores. The save methods serialise the arrays back to PlayerPrefs strings, which the load path
 * reads on the next start.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class trailBoss : MonoBehaviour {
	/// <summary>
	/// Looked up by name in Awake and used to reach the trophy menu when an achievement unlocks.
	/// </summary>
	private menuController _menus;
	private jukebox _sfx;
	public vehicle_list[] vehicles;
	public achievement_list[] achievements;
	public trail_group[] trails;
	public player_data playerData;
	/// <summary>
	/// Maps achievement title to the value it was unlocked at; only the first value per title is
	/// kept, and this table is what saveAchievements writes.
	/// </summary>
	private Hashtable playerAchievements = new Hashtable();
	/// <summary>
	/// Index into trails used by the index-based methods (collectTrash, getTrailSystemInfo, star
	/// and rating getters); prevSystem and nextSystem wrap it.
	/// </summary>
	private int trailGroupID;
	/// <summary>
	/// Index into the selected group's trailRoutes, shared by both the index-based and the
	/// name-based lookups.
	/// </summary>
	private int selectedTrailID;
	/// <summary>
	/// Per-run counters, cleared by resetTrash and resetRecoveries, alongside the lifetime totals
	/// kept in playerData.
	/// </summary>
	private int currentTrash;
	private int currentRecoveries;
	/// <summary>
	/// Group name used by the name-based lookups (setTrailScores, setTrashCollected,
	/// getTrailInfo()); setTrailName(int) re-derives it from trailGroupID so both selections point
	/// at the same group.
	/// </summary>
	private string selectedTrailGroup = "Crawl Maller";
	private string gameMode = "FreeRun";
	/// <summary>
	/// Credits added per piece of trash collected and per completed trail, through updateCredits.
	/// </summary>
	public int trashReward = 50;
	public int trailCompleteReward = 250;
	public bool force720;

	void Awake(){
		// Requests 1280x720 fullscreen at 60 Hz when the inspector flag is set.
		if(force720)	Screen.SetResolution(1280, 720, true, 60);
		// Keeps this component alive across scene loads so progress held in memory is not lost
		// between the menu and trail scenes.
		DontDestroyOnLoad(this);
		// Both objects must exist in the scene at Awake; a missing "Menus" or "SFX" object makes
		// Find return null and GetComponent throw.
		_menus = GameObject.Find("Menus").GetComponent<menuController>();
		_sfx = GameObject.Find("SFX").GetComponent<jukebox>();
		// The catalogue is loaded here, before any other script can query the arrays in Start.
		loadAllData();
	}

	//--------------------------------------------------------
	//	PLAYER PREFERENCES
	//--------------------------------------------------------
	public void savePlayerData(){
		// Builds a single self-closing playerData element with one attribute per setting; values
		// are written with their default ToString, so the enum is stored by its name and the bool
		// as True/False.
		string dataString = string.Empty;
						
		dataString += "<playerData ";
		dataString += "currentVehicle=\"" + playerData.currentVehicle + "\" ";
		dataString += "credits=\"" + playerData.credits + "\" ";
		dataString += "trashCollected=\"" + playerData.trashCollected + "\" ";
		dataString += "totalRecoveries=\"" + playerData.totalRecoveries + "\" ";
		dataString += "volume=\"" + playerData.volume + "\" ";
		dataString += "controls=\"" + playerData.control + "\" ";
		dataString += "disableFeatures=\"" + playerData.disableFeatures + "\" ";
		dataString += "/>";
		
		// Only stores the string in PlayerPrefs; nothing here calls PlayerPrefs.Save.
		PlayerPrefs.SetString("playerData", dataString);
	}

	private void loadPlayerData(){
		// An empty or absent key means no save exists yet, and the else branch supplies starting
		// values instead.
		if(PlayerPrefs.GetString("playerData") != string.Empty){
			XmlDocument xmlDoc = new XmlDocument();
			// Clearing the resolver stops LoadXml from fetching external DTDs or entities
			// referenced by the stored text.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(PlayerPrefs.GetString("playerData"));
			playerData = new player_data();

			// The saved string holds one playerData element, so this loop normally runs once.
			// credits, currentVehicle, trashCollected and totalRecoveries are required, and a
			// missing one makes GetNamedItem return null and throw.
			foreach(XmlNode node in xmlDoc.SelectNodes("//playerData")){
				playerData.credits = int.Parse(node.Attributes.GetNamedItem("credits").Value);
				playerData.currentVehicle = node.Attributes.GetNamedItem("currentVehicle").Value;
				playerData.trashCollected = int.Parse(node.Attributes.GetNamedItem("trashCollected").Value);
				playerData.totalRecoveries = int.Parse(node.Attributes.GetNamedItem("totalRecoveries").Value);
				
				// volume, controls and disableFeatures are optional, so a string saved without
				// them still loads and the fields keep their prior values.
				if(node.Attributes["volume"] != null)
					playerData.volume = float.Parse(node.Attributes.GetNamedItem("volume").Value);

				if(node.Attributes["controls"] != null)
					playerData.control = (control_type)System.Enum.Parse(typeof(control_type), node.Attributes.GetNamedItem("controls").Value);

				if(node.Attributes["disableFeatures"] != null)
					playerData.disableFeatures = bool.Parse(node.Attributes.GetNamedItem("disableFeatures").Value);
			}
		}else{
			playerData.credits = 0;
			playerData.currentVehicle = "Coyote";
			playerData.trashCollected = 0;
			playerData.totalRecoveries = 0;
			playerData.control = control_type.tilt;
			playerData.volume = 1.0f;
			playerData.disableFeatures = false;
		}

		// Applied after either branch, so the audio volume matches the loaded or default setting.
		_sfx.setVolume(playerData.volume);

		// Each saved entry is replayed through checkAchievementByName with its stored value. This
		// re-marks the catalogue entry as unlocked and refills playerAchievements, because
		// loadAchievements cleared it. showTrophy is false, so no trophy menu appears during
		// loading.
		if(PlayerPrefs.GetString("playerAchievements") != string.Empty){
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(PlayerPrefs.GetString("playerAchievements"));

			foreach(XmlNode node in xmlDoc.SelectNodes("//achievement")){
				checkAchievementByName(node.Attributes["type"].Value, float.Parse(node.Attributes["value"].Value), false);
			}
		}
		
		if(PlayerPrefs.GetString("playerTrails") != string.Empty){
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(PlayerPrefs.GetString("playerTrails"));
			
			foreach(XmlNode node in xmlDoc.SelectNodes("//trailGroup")){
				string groupName = node.Attributes.GetNamedItem("name").Value;
				
				XmlDocument trailDoc = new XmlDocument();
				// The group's InnerXml is the single trails wrapper element written by saveTrails;
				// LoadXml needs exactly one root, which this wrapper provides.
				trailDoc.LoadXml(node.InnerXml);
				
				foreach(XmlNode trail in trailDoc.SelectNodes("//trailRoute")){
					string trailName = trail.Attributes.GetNamedItem("name").Value;
					int tCollected = int.Parse(trail.Attributes.GetNamedItem("trashCollected").Value);
					float pTime = float.Parse(trail.Attributes.GetNamedItem("playerTime").Value);
					int pStars = int.Parse(trail.Attributes.GetNamedItem("playerStars").Value);
					// Progress for routes or groups no longer in the catalogue finds no match in
					// setTrailData and is dropped.
					setTrailData(groupName, trailName, tCollected, pTime, pStars);
				}					
			}
		}
		
		// Only purchased vehicles and purchased parts are saved, so each saved part re-marks its
		// vehicle and itself as purchased through setVehicleData.
		if(PlayerPrefs.GetString("playerVehicles") != string.Empty){
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(PlayerPrefs.GetString("playerVehicles"));
			
			foreach(XmlNode node in xmlDoc.SelectNodes("//vehicle")){
				string vehicleName = node.Attributes.GetNamedItem("name").Value;
				
				XmlDocument partDoc = new XmlDocument();
				partDoc.LoadXml(node.InnerXml);
				
				foreach(XmlNode part in partDoc.SelectNodes("//part")){
					string partName = part.Attributes.GetNamedItem("name").Value;
					bool installed = bool.Parse(part.Attributes.GetNamedItem("installed").Value);
					setVehicleData(vehicleName, partName, installed);
				}					
			}
		}
	}
	
	//--------------------------------------------------------
	//	ACHIEVEMENTS
	//--------------------------------------------------------
	public achievement_list[] getAchievements(){
		return achievements;
	}
	
	/// <summary>
	/// Unlocks every entry of the given type whose threshold is at or below the value and that is
	/// still locked. For example, an entry of type "trash" with value 100 unlocks when collectTrash
	/// passes a lifetime total of 100. Because the check is &gt;=, every lower threshold of that
	/// type unlocks in the same call.
	/// </summary>
	public void checkAchievement(string achievementType, float achievementValue = 0, bool showTrophy = true){
		for(int i=0; i<achievements.Length; i++){
			if(achievementType == achievements[i].achievementType && achievementValue >= achievements[i].achievementValue && !achievements[i].achievementUnlocked){
				Debug.Log("Achievement Unlocked! " + achievements[i].achievementTitle);
				achievements[i].achievementUnlocked = true;
				addAchievement(achievements[i].achievementTitle, achievementValue);
				// SendMessage calls showTrophy on the trophy menu object with the unlocked entry
				// as its argument.
				if(showTrophy)	_menus.getMenu(menuID.menuTrophy).SendMessage("showTrophy", achievements[i]);
			}
		}
	}
	
	/// <summary>
	/// Same rule as checkAchievement, but matched on the title; this is the form saveAchievements
	/// stores, so loading uses it.
	/// </summary>
	public void checkAchievementByName(string achievementName, float achievementValue = 0, bool showTrophy = true){
		for(int i=0; i<achievements.Length; i++){
			if(achievementName == achievements[i].achievementTitle && achievementValue >= achievements[i].achievementValue && !achievements[i].achievementUnlocked){
				achievements[i].achievementUnlocked = true;
				addAchievement(achievements[i].achievementTitle, achievementValue);
				if(showTrophy)	_menus.getMenu(menuID.menuTrophy).SendMessage("showTrophy", achievements[i]);
			}
		}
	}
	
	public void addAchievement(string achievementName, float achievementValue = 0){
		// A title already present keeps its first recorded value; Hashtable.Add would throw on a
		// duplicate key.
		if(!playerAchievements.ContainsKey(achievementName))
			playerAchievements.Add(achievementName, achievementValue);
	}
	
	public void saveAchievements(){
		string dataString = "<savedAchievements>";
		
		foreach(DictionaryEntry entry in playerAchievements){
			// The title is written into the attribute named "type", and loadPlayerData reads it
			// back as a title through checkAchievementByName.
			dataString += "<achievement type=\"" + entry.Key.ToString() + "\" ";
			dataString += "value=\"" + entry.Value.ToString() + "\"/>";
		}
		
		dataString += "</savedAchievements>";

		PlayerPrefs.SetString("playerAchievements", dataString);
	}
	
	private void loadAchievements(){
		// Rebuilds the catalogue from the text asset, resetting every unlocked flag; saved unlocks
		// are applied afterwards by loadPlayerData.
		TextAsset _xmlFile = Resources.Load("Data/achievementsList") as TextAsset;
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(_xmlFile.ToString());
		XmlNodeList list = xmlDoc.GetElementsByTagName("achievement");
		// The array is sized from GetElementsByTagName and filled from
		// SelectNodes("//achievement"). Both match every achievement element, so the counts agree.
		achievements = new achievement_list[list.Count];
		playerAchievements.Clear();

		int i=0;
		foreach(XmlNode node in xmlDoc.SelectNodes("//achievement")){
			achievements[i] = new achievement_list();
			achievements[i].achievementTitle = node.Attributes.GetNamedItem("name").Value;
			// The element's text content becomes the description, and the attributes give title,
			// type, icon and threshold.
			achievements[i].achievementDescription = node.InnerText;
			achievements[i].achievementType = node.Attributes.GetNamedItem("type").Value;
			achievements[i].achievementIcon = node.Attributes.GetNamedItem("icon").Value;
			achievements[i].achievementValue = float.Parse(node.Attributes.GetNamedItem("value").Value);
			i++;
		}
	}
	
	//--------------------------------------------------------
	//	TRAIL MANAGEMENT
	//--------------------------------------------------------

	public void setTrailData(string trailGroupName, string trailName, int trashCollected, float playerTime, int playerStars){
		// Assigning the array length to the loop index ends the loop after the first match. This
		// is the stop used throughout this class.
		for(int i=0; i<trails.Length; i++){
			if(trails[i].trailGroupName == trailGroupName){				
				for(int j=0; j<trails[i].trailRoutes.Length; j++){
					if(trails[i].trailRoutes[j].trailName == trailName){
						// Saved progress for any route in a group unlocks the whole group.
						trails[i].trailUnlocked = true;
						trails[i].trailRoutes[j].playerTime = playerTime;
						trails[i].trailRoutes[j].playerStars = playerStars;
						trails[i].trailRoutes[j].trashCollected = trashCollected;
						j = trails[i].trailRoutes.Length;
					}
				}
				// Only the first group with the name is searched, even when the route is not found
				// in it.
				i = trails.Length;
			}
		}
	}

	public void setTrailScores(float playerTime, int playerStars){
		Debug.Log(selectedTrailGroup + "  " + playerTime + "  " + playerStars);

		for(int i=0; i<trails.Length; i++){
			Debug.Log(trails[i].trailGroupName + "  " + selectedTrailGroup);
			if(trails[i].trailGroupName == selectedTrailGroup){
				// Overwrites the stored time and stars unconditionally; selectedTrailID must be
				// valid for the matched group or indexing throws.
				trails[i].trailRoutes[selectedTrailID].playerTime = playerTime;
				trails[i].trailRoutes[selectedTrailID].playerStars = playerStars;
				i = trails.Length;
			}
		}
	}

	public void setTrashCollected(int trashCollected){
		for(int i=0; i<trails.Length; i++){
			if(trails[i].trailGroupName == selectedTrailGroup){
				// Adds to the route's stored count rather than replacing it.
				trails[i].trailRoutes[selectedTrailID].trashCollected += trashCollected;
				i = trails.Length;
			}
		}
	}

	public void collectTrash(){
		currentTrash++;
		playerData.trashCollected++;
		// Indexes by trailGroupID while setTrailScores finds its group by selectedTrailGroup, so
		// both selections must point at the same group.
		trails[trailGroupID].trailRoutes[selectedTrailID].trashCollected++;
		updateCredits(trashReward);
		// Per-run and lifetime counts feed separate achievement types, "trailtrash" and "trash".
		checkAchievement("trailtrash", currentTrash);
		checkAchievement("trash", playerData.trashCollected);
	}

	public void completeTrail(){
		updateCredits(trailCompleteReward);
	}

	public void resetTrash(){
		currentTrash = 0;
	}

	public int countTrash(){
		return currentTrash;
	}

	public void resetRecoveries(){
		currentRecoveries = 0;
	}

	public void recoverVehicle(){
		currentRecoveries++;
		// The lifetime total is saved with player data, while currentRecoveries is cleared by
		// resetRecoveries.
		playerData.totalRecoveries++;
		Debug.Log("Total Recoveries: " + playerData.totalRecoveries);
	}
	
	public int countRecoveries(){
		return currentRecoveries;
	}

	/// <summary>
	/// Every route of every group is written, including ones never played, so the saved string
	/// holds the full progress table.
	/// </summary>
	public void saveTrails(){
		string dataString = string.Empty;
		
		dataString += "<playerTrails>";
		for(int i=0; i<trails.Length; i++){
			dataString += "<trailGroup name=\"" + trails[i].trailGroupName + "\">";

			// The trails wrapper gives each group's InnerXml a single root, which loadPlayerData
			// relies on when it reloads the group.
			dataString += "<trails>";
			for(int j=0; j<trails[i].trailRoutes.Length; j++){
				dataString += "<trailRoute ";
				dataString += "name=\"" + trails[i].trailRoutes[j].trailName + "\" ";
				dataString += "playerTime=\"" + trails[i].trailRoutes[j].playerTime + "\" ";
				dataString += "playerStars=\"" + trails[i].trailRoutes[j].playerStars + "\" ";
				dataString += "trashCollected=\"" + trails[i].trailRoutes[j].trashCollected + "\" ";
				dataString += "/>";
			}
			dataString += "</trails>";

			dataString += "</trailGroup>";
		}
		dataString += "</playerTrails>";
		
		PlayerPrefs.SetString("playerTrails", dataString);
		Debug.Log("Save Player Trails: " + dataString);
		Debug.Log(PlayerPrefs.GetString("playerTrails"));
	}
	
	private void loadTrails(){
		TextAsset _xmlFile = Resources.Load("Data/trailList") as TextAsset;
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(_xmlFile.ToString());
		
		// As with achievements, the count and the filled nodes both cover every trailGroup element
		// in the asset.
		XmlNodeList list = xmlDoc.GetElementsByTagName("trailGroup");
		trails = new trail_group[list.Count];

		int i=0;
		foreach(XmlNode node in xmlDoc.SelectNodes("//trailGroup")){
			trails[i] = new trail_group();
			trails[i].trailGroupName = node.Attributes.GetNamedItem("name").Value;
			trails[i].trailGroupDescription = node.Attributes.GetNamedItem("description").Value;
			trails[i].trailUnlocked = bool.Parse(node.Attributes.GetNamedItem("unlocked").Value);
			trails[i].trailRating = int.Parse(node.Attributes.GetNamedItem("trailRating").Value);
			trails[i].starsRequired = int.Parse(node.Attributes.GetNamedItem("starsRequired").Value);

			XmlDocument smallDoc = new XmlDocument();
			// The catalogue asset must also wrap each group's routes in a single child element, or
			// LoadXml on the InnerXml fails.
			smallDoc.LoadXml(node.InnerXml);
			XmlNodeList smallList = smallDoc.GetElementsByTagName("trailRoute");
			trails[i].trailRoutes = new trail_route[smallList.Count];

			int j=0;
			foreach(XmlNode smallNode in smallDoc.SelectNodes("//trailRoute")){
				trails[i].trailRoutes[j] = new trail_route();
				trails[i].trailRoutes[j].trailName = smallNode.Attributes.GetNamedItem("name").Value;
				trails[i].trailRoutes[j].trailDescription = smallNode.InnerText;
				trails[i].trailRoutes[j].trashCollected = int.Parse(smallNode.Attributes.GetNamedItem("trashCollected").Value);
				
				// Index 0 to 4 hold the bronze, silver, gold, diamond and platinum target times in
				// that order.
				trails[i].trailRoutes[j].targetTimes = new float[5];
				trails[i].trailRoutes[j].targetTimes[0] = float.Parse(smallNode.Attributes.GetNamedItem("bronze").Value);
				trails[i].trailRoutes[j].targetTimes[1] = float.Parse(smallNode.Attributes.GetNamedItem("silver").Value);
				trails[i].trailRoutes[j].targetTimes[2] = float.Parse(smallNode.Attributes.GetNamedItem("gold").Value);
				trails[i].trailRoutes[j].targetTimes[3] = float.Parse(smallNode.Attributes.GetNamedItem("diamond").Value);
				trails[i].trailRoutes[j].targetTimes[4] = float.Parse(smallNode.Attributes.GetNamedItem("platinum").Value);

				// The catalogue's starting time and stars are later replaced by saved values
				// through setTrailData.
				trails[i].trailRoutes[j].playerTime = float.Parse(smallNode.Attributes.GetNamedItem("playerTime").Value);
				trails[i].trailRoutes[j].playerStars = int.Parse(smallNode.Attributes.GetNamedItem("playerStars").Value);
				j++;
			}
			i++;
		}
	}
	
	//--------------------------------------------------------
	//	VEHICLE MANAGEMENTS
	//--------------------------------------------------------

	public void setVehicleData(string vehicleName, string partName, bool partInstalled){
		// Marks the vehicle purchased when its name matches, even if no part matches partName.
		for(int i=0; i<vehicles.Length; i++){
			if(vehicles[i].vehicleName == vehicleName){				
				vehicles[i].vehiclePurchased = true;
				for(int j=0; j<vehicles[i].parts.Length; j++){
					if(vehicles[i].parts[j].partName == partName){
						vehicles[i].parts[j].partPurchased = true;
						vehicles[i].parts[j].partInstalled = partInstalled;
						j = vehicles[i].parts.Length;
					}
				}
				i = vehicles.Length;
			}
		}
	}
	
	public void saveVehicles(){
		string dataString = string.Empty;
		dataString += "<playerVehicles>";
		// Unpurchased vehicles and parts are skipped, so the saved string only records ownership
		// and install state.
		for(int i=0; i<vehicles.Length; i++){
			if(vehicles[i].vehiclePurchased){
				dataString += "<vehicle name=\"" + vehicles[i].vehicleName + "\">";
				
				dataString += "<parts>";
				for(int j=0; j<vehicles[i].parts.Length; j++){
					if(vehicles[i].parts[j].partPurchased){
						dataString += "<part ";
						dataString += "name=\"" + vehicles[i].parts[j].partName + "\" ";
						dataString += "installed=\"" + vehicles[i].parts[j].partInstalled + "\" ";
						dataString += "/>";
					}
				}
				dataString += "</parts>";
				dataString += "</vehicle>";
			}
		}
		dataString += "</playerVehicles>";
		
		PlayerPrefs.SetString("playerVehicles", dataString);
		Debug.Log("Save Player Vehicles: " + dataString);
		Debug.Log(PlayerPrefs.GetString("playerVehicles"));
	}
	
	private void loadVehicles(){
		TextAsset _xmlFile = Resources.Load("Data/vehicleList") as TextAsset;
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(_xmlFile.ToString());
		
		// Builds the vehicle catalogue with its parts nested the same way loadTrails nests routes.
		XmlNodeList list = xmlDoc.GetElementsByTagName("vehicle");
		vehicles = new vehicle_list[list.Count];

		int i=0;
		foreach(XmlNode node in xmlDoc.SelectNodes("//vehicle")){
			vehicles[i] = new vehicle_list();
			vehicles[i].vehicleName = node.Attributes.GetNamedItem("name").Value;
			vehicles[i].vehicleDescription = node.Attributes.GetNamedItem("description").Value;
			vehicles[i].vehicleModelID = node.Attributes.GetNamedItem("modelID").Value;
			vehicles[i].vehiclePreview = node.Attributes.GetNamedItem("preview").Value;
			vehicles[i].vehicleCost = int.Parse(node.Attributes.GetNamedItem("cost").Value);
			vehicles[i].vehicleRating = int.Parse(node.Attributes.GetNamedItem("trailRating").Value);
			vehicles[i].vehiclePurchased = bool.Parse(node.Attributes.GetNamedItem("purchased").Value);

			XmlDocument smallDoc = new XmlDocument();
			// Each vehicle's parts must sit under a single child element for LoadXml to accept the
			// InnerXml.
			smallDoc.LoadXml(node.InnerXml);
			XmlNodeList smallList = smallDoc.GetElementsByTagName("part");
			vehicles[i].parts = new part_list[smallList.Count];

			int j=0;
			foreach(XmlNode smallNode in smallDoc.SelectNodes("//part")){
				vehicles[i].parts[j] = new part_list();
				vehicles[i].parts[j].partName = smallNode.Attributes.GetNamedItem("name").Value;
				vehicles[i].parts[j].partDescription = smallNode.InnerText;
				vehicles[i].parts[j].partModelID = smallNode.Attributes.GetNamedItem("modelID").Value;
				vehicles[i].parts[j].partPreview = smallNode.Attributes.GetNamedItem("preview").Value;
				vehicles[i].parts[j].partType = smallNode.Attributes.GetNamedItem("type").Value;
				vehicles[i].parts[j].partCost = int.Parse(smallNode.Attributes.GetNamedItem("cost").Value);
				vehicles[i].parts[j].partRating = int.Parse(smallNode.Attributes.GetNamedItem("trailRating").Value);
				vehicles[i].parts[j].partPurchased = bool.Parse(smallNode.Attributes.GetNamedItem("purchased").Value);
				vehicles[i].parts[j].partInstalled = bool.Parse(smallNode.Attributes.GetNamedItem("installed").Value);
				j++;
			}
			i++;
		}
	}
	
	public vehicle_list[] getVehicleList(){
		return vehicles;
	}

	public string getCurrentVehicle(){
		return playerData.currentVehicle;
	}

	public int getCurrentVehicleIndex(){
		// Returns 0 when no vehicle matches the current name, so an unknown name selects the first
		// vehicle.
		int inventory_index = 0;
		
		for(int i=0; i<vehicles.Length; i++){
			if(vehicles[i].vehicleName == playerData.currentVehicle){
				inventory_index = i;
				i = vehicles.Length;
			}
		}

		return inventory_index;
	}
	
	public void updateCredits(int amount){
		playerData.credits += amount;
	}

	public void installPart(string partType, string partName){
		// Clearing every part of the same type first keeps one installed part per type, provided
		// part names are unique within a vehicle.
		uninstallParts(partType);
		for(int i=0; i<vehicles.Length; i++){
			if(vehicles[i].vehicleName == playerData.currentVehicle){
				for(int j=0; j<vehicles[i].parts.Length; j++){
					if(vehicles[i].parts[j].partName == partName){
						// No early exit here, so every part with the given name on the current
						// vehicle is marked installed.
						vehicles[i].parts[j].partInstalled = true;
					}
				}
				i = vehicles.Length;
			}
		}
	}

	public void buyPart(string partName){
		for(int i=0; i<vehicles.Length; i++){
			if(vehicles[i].vehicleName == playerData.currentVehicle){
				for(int j=0; j<vehicles[i].parts.Length; j++){
					if(vehicles[i].parts[j].partName == partName){
						vehicles[i].parts[j].partPurchased = true;
						// The cost is deducted for each matching part, and credits are not checked
						// first, so the balance can go negative.
						updateCredits(-1 * vehicles[i].parts[j].partCost);
					}
				}
				i = vehicles.Length;
			}
		}
	}

	public void uninstallParts(string partType){
		for(int i=0; i<vehicles.Length; i++){
			if(vehicles[i].vehicleName == playerData.currentVehicle){
				for(int j=0; j<vehicles[i].parts.Length; j++){
					if(vehicles[i].parts[j].partType == partType){
						vehicles[i].parts[j].partInstalled = false;
					}
				}
				i = vehicles.Length;
			}
		}
	}

	/// <summary>
	/// Maps each part type to the modelID of the first installed part of that type on the current
	/// vehicle.
	/// </summary>
	public Hashtable getInstalledParts(){
		Hashtable hash = new Hashtable();
		string vName = getCurrentVehicle();
		for(int i=0; i<vehicles.Length; i++){
			if(vehicles[i].vehicleName == vName){
				for(int j=0; j<vehicles[i].parts.Length; j++){
					if(vehicles[i].parts[j].partInstalled && !hash.ContainsKey(vehicles[i].parts[j].partType))
						hash.Add(vehicles[i].parts[j].partType, vehicles[i].parts[j].partModelID);
				}
				i = vehicles.Length;
			}
		}
		return hash;
	}
	
	public int getNumParts(part_type partType){
		int numParts = 0;
		string vName = getCurrentVehicle();
		for(int i=0; i<vehicles.Length; i++){
			if(vehicles[i].vehicleName == vName){
				for(int j=0; j<vehicles[i].parts.Length; j++){
					if(vehicles[i].parts[j].partType == partType.ToString()){
						numParts++;
					}
				}
				i = vehicles.Length;				
			}
		}
		return numParts;
	}
	
	public part_list[] getPartsList(part_type partType){
		// Sized with getNumParts, which applies the same vehicle and type filter, so the fill loop
		// below writes exactly that many entries.
		part_list[] partList = new part_list[getNumParts(partType)];
		int j = 0;
		string vName = getCurrentVehicle();
		for(int i=0; i<vehicles.Length; i++){
			if(vehicles[i].vehicleName == vName){
				for(int k=0; k<vehicles[i].parts.Length; k++){
					if(vehicles[i].parts[k].partType == partType.ToString()){
						// Stores the array elements themselves, not copies.
						partList[j] = vehicles[i].parts[k];
						j++;
					}
				}
				i = vehicles.Length;				
			}
		}
		return partList;
	}

	public int getCredits(){
		return playerData.credits;
	}

	//--------------------------------------------------------
	//	TRAIL MANAGEMENTS
	//--------------------------------------------------------

	public trail_route getTrailInfo(){
		// findTrailGroup returns 0 when the name is not found, so an unknown group name falls back
		// to the first group.
		int tGroupIndex = findTrailGroup(selectedTrailGroup);
		return trails[tGroupIndex].trailRoutes[selectedTrailID];
	}

	public trail_group getTrailSystemInfo(){
		return trails[trailGroupID];
	}

	public trail_route getTrailInfo(string trailGroupName, int trailID){
		int tGroupIndex = findTrailGroup(trailGroupName);
		Debug.Log("Find Trail Info: " + selectedTrailGroup + "   " + selectedTrailID);
		return trails[tGroupIndex].trailRoutes[trailID];
	}

	public int findTrailGroup(string trailGroupName){
		int groupIndex = 0;				
		for(int i=0; i<trails.Length; i++){
			Debug.Log("Find Trail Group: " + trailGroupName + "   " + trails[i].trailGroupName);
			if(trailGroupName == trails[i].trailGroupName){
				groupIndex = i;
				i = trails.Length;
			}
		}
		
		return groupIndex;
	}

	public void prevSystem(){
		Debug.Log("Select Previous System");
		// Wraps around: with 3 groups, going back from 0 gives 2, and nextSystem going forward
		// from 2 gives 0. Either direction resets the route index to 0.
		trailGroupID--;
		selectedTrailID = 0;
		if(trailGroupID < 0)
			trailGroupID = trails.Length - 1;
					
		setTrailGroup(trailGroupID);
	}

	public void nextSystem(){
		Debug.Log("Select Next System");
		trailGroupID++;
		selectedTrailID = 0;
		if(trailGroupID >= trails.Length)
			trailGroupID = 0;
		
		setTrailGroup(trailGroupID);
	}

	public void setTrailName(string trailGroup, int trailID){
		selectedTrailGroup = trailGroup;
		selectedTrailID = trailID;
	}

	public void setTrailName(int trailID){
		selectedTrailID = trailID;
		// Ties the name-based selection to the current group index.
		selectedTrailGroup = trails[trailGroupID].trailGroupName;
	}

	public void setTrailGroup(int groupIndex){
		trailGroupID = groupIndex;
	}

	public string getTrailGroup(){
		return trails[trailGroupID].trailGroupName;
	}

	public int getTrailIndex(){
		return selectedTrailID;
	}
	
	public void setGameMode(string mode){
		gameMode = mode;
	}

	public string getGameMode(){
		return gameMode;
	}
	
	public void switchVehicle(string vehicleID){
		playerData.currentVehicle = vehicleID;
	}
	
	public void buyVehicle(int vehicleIndex){
		vehicles[vehicleIndex].vehiclePurchased = true;
		// Deducted without checking the balance.
		updateCredits(-1 * vehicles[vehicleIndex].vehicleCost);
	}

	public int getTotalStars(){
		int num = 0;
		for(int i=0; i<trails.Length; i++){
			for(int j=0; j<trails[i].trailRoutes.Length; j++){
				// Each route adds its stars plus one. For example, two routes at 0 and 2 stars
				// total 1 + 3 = 4, and this is the total set against getRequiredStars.
				num += trails[i].trailRoutes[j].playerStars + 1;
			}
		}
		return num;
	}

	public int getTotalStarsByTrail(){
		int num = 0;
		for(int j=0; j<trails[trailGroupID].trailRoutes.Length; j++){
			// Same plus-one count as getTotalStars, but only over the routes of the group at
			// trailGroupID.
			num += trails[trailGroupID].trailRoutes[j].playerStars + 1;
			Debug.Log(trails[trailGroupID].trailRoutes[j].trailName + "   " + trails[trailGroupID].trailRoutes[j].playerStars);
		}
		return num;
	}

	public int getRequiredStars(){
		return trails[trailGroupID].starsRequired;
	}

	public int getVehicleTrailRating(){
		int rating = 0;
		for(int i=0; i<vehicles.Length; i++){
			if(vehicles[i].vehicleName == playerData.currentVehicle){
				// No early exit, so every vehicle with the current name adds its base rating plus
				// the ratings of its installed parts.
				rating += vehicles[i].vehicleRating;
				for(int j=0; j<vehicles[i].parts.Length; j++){
					if(vehicles[i].parts[j].partInstalled){
						rating += vehicles[i].parts[j].partRating;
					}
				}
			}
		}
		return rating;
	}

	public int getTrailRating(){
		return trails[trailGroupID].trailRating;
	}
		
	//--------------------------------------------------------
	//	LOAD ALL FILES
	//--------------------------------------------------------
	public void loadAllData(){
		// The three catalogues must load before loadPlayerData, which replays saved progress by
		// searching these arrays.
		loadAchievements();
		loadTrails();
		loadVehicles();
		loadPlayerData();
	}
	
	//--------------------------------------------------------
	//	PLAYER PREFERENCES
	//--------------------------------------------------------
	
	public void setControlPrefs(control_type controlPrefs){
		playerData.control = controlPrefs;
	}
	
	public control_type getControlPrefs(){
		return playerData.control;
	}

	public void setVolumePrefs(float volPrefs){
		playerData.volume = volPrefs;
	}
	
	public float getVolumePrefs(){
		return playerData.volume;
	}

	public void setQualityPrefs(quality_settings type, bool active){
		switch(type){
		case quality_settings.features:
			// Besides storing the flag, this updates a "Vehicle" object in the scene right away
			// when one exists.
			playerData.disableFeatures = active;
			if(GameObject.Find("Vehicle"))
				GameObject.Find("Vehicle").GetComponent<Vehicle>().hideSuspension(active);
			break;
		}
	}
	
	public bool getQualityPrefs(quality_settings type){
		// Types not handled in the switch report true.
		bool val = true;
		switch(type){
		case quality_settings.features:
			val = playerData.disableFeatures;
			break;
		}
		return val;
	}
}
