using System.Collections;
using UnityEngine;

public partial class GameScript : MonoBehaviour {
	public GameObject atlas;
	public GameObject lenny; //Lenny object, or that waiting text that pops up when waiting for players on the ship
	public TextMesh[] txtBookOption = new TextMesh[5]; //Text on arena/combat/planet options on the book.
	public static bool arenaing; //True when a player is in any arena
	private int[] arenaUnlocked = new int[5]; //Array containing which arenas are unlocked for the level bracket
	public static bool arenaSummoned; //True only if you are in an arena you were teleported into via a code/vote
	public GameObject menuBook; //Gameobject of the book menu

	private bool moloching;    //Async loop for Ancient Allegiance Quest - the four headed diety "Mol is thinking/moloching"
	private bool caiusing;     //Async loop for Corps Methodology Allegiance Quest - the Obelite God King Caius eyes light up when he speaks
	public static int choice;  //For story text and end planet story scenerio

	public GameObject
		menuStory; //Gameobject pertaining to the story choice menu, used when you are given a choice like "join these people?"
	public TextMesh[] txtStoryDesc = new TextMesh[2]; //The description of this choice dialog

	public TextMesh[] txtChoice0 =
		new TextMesh[2]; //Text for choice0. Dialogs have their choices hardcoded and thus, uses less space.

	public TextMesh[] txtChoice1 = new TextMesh[2];      //Choice 1
	public TextMesh[] txtChoice2 = new TextMesh[2];      //Choice 2
	public static int allegianceQuest; //0 - no allegiance, 1 - Ancient Allegiance, 2 - Corps (which is what class)
	public GameObject classObj;                          //Mesh given the class hologram in Status windows
	public GameObject allegianceObj;                     //Mesh given the allegiance hologram in Status windows
	public TextMesh[] txtAllegiance = new TextMesh[2];   //Text with what your current allegiance is in Status windows
	public GameObject crystalObj;                        //Life Crystal object
	private bool cantdying;                              //Async Wait For Immortal Damage
	private string cheatstring;                          //String to detect special typed codes
	public static int poison;                            //Poison Status
	public TextMesh[] txtPoison = new TextMesh[2];       //Status message for Poison
	public static int frost;                             //Frost Status
	public TextMesh[] txtFrost = new TextMesh[2];        //Frost status message
	public static int burn;                              //Burn Status
	public TextMesh[] txtBurn = new TextMesh[2];         //Burn status message

	public GameObject
		recipeButtons; //List of Buttons for toggles on when you get Victory=Freedom always on
	public GameObject ultLocksObj;
	public GameObject modWires;
	public GameObject menuGearMods;
	public GameObject menuQuest;
	public GameObject[] ultLocks = new GameObject[36];
	private int[,] ultLocksUnlocked = new int[6, 36];
	public GameObject[] modObj = new GameObject[3];
	public TextMesh[] txtMods = new TextMesh[6];
	public GameObject[] modIcon = new GameObject[1];
	public GameObject[] modIconBack = new GameObject[1];
	private Item[] modSlot = new Item[1];
	private bool warding;                            //Async Checker for Trench Allegiance Quest - The Warden senses you approach
	private bool auguring;                           //Async Checker for Augur Allegiance Quest - The Augur is summoning it's minions
	private bool prisming;                           //Async Checker for when you're Prism-ing
	public static int sliverCount;                   //Quest for Trench Allegiance, halt after obtaining enough sliver
	public static bool hoveringobj;                  //True if you're hovering over an object
	public GameObject cursorPrism;                   //Cursor Prism gameobject
	public GameObject bbPrism;                       //Background of which you find prisms, disposable edition (since activate/deactivate)
	private bool flushing;                           //Async Loop for the flush animation (purple ring that goes across a prism)
	private bool exitingcombatmode;                  //Async Loop to reset combat mode. Some animations take more than one frame.
	public GameObject menuPrism;                     //Prism Menu gameobject

	public static int
		townBiome; //Expert God Mode. The Draconian Empire refuses to let the player leave through the Southern Inferno.

	private bool trashing;                               //Async Loop for the recycler via pressing F
	public GameObject cursorTrasher;                     //Recycler cursor gameobject
	public static int challengeLevel;                    //Challenge Match level on entry. Some quests require a minimum challenge level
	public GameObject itemexpbar;                        //The experience bar beside your item
	public Material hoverItemMat3;
	private bool trashAgain;                             //Async Prevent Bug from Spam Pressing F to recycle an empty slot
	private bool prismAgain;                             //Async Prevent Bug from Storage Prism
	public static int cadetValue;                        //If 0, instantly go to town. Checks if pod is empty too.
	public static int startingGear;                      //Reset starting equipment
	public GameObject meteor2;                           //Meteor falling animation #2
	public GameObject meteor;                            //Meteor falling animation #1
	public GameObject menuTrasher;                       //Recycler Menu
	public GameObject bbTrasher;
	private bool skilling;                               //Async animation for item unlocked after battle.
	private bool emblemAgain;                            //Async prevent bug from Emblem forging
	private bool activateWaiting;                        //Async loop for Leader to activate a warp point
	private float immobile;                              //Animation counter for barImmobile and halfBarImmobile
	public GameObject barImmobile;                       // The bar that slowly depletes to telepoke you to town
	public GameObject halfBarImmobile;                   // blockade so it doesn't go over the "half" marker
	public static int curBonusPortal;                    //Cap for number of bonus exits
	public static int portalLevel;                       //Bonus portal level
	public TextMesh txtHost;                             //Host name above your character

	public TextMesh
		txtCost; //The cost of an item when you mouseover to buy from vendor. Also the species prices until discount occurs.

	private bool exitTalking;   //Async animation for Talking Text for Story and Vendors. Exit Dialog
	private bool writing;       //Async animation for Talking Text for Story and Vendors. Write Dialog.
	public GameObject menuTalking; //This is the gameobject that holds all the items for talking with NPCs.
	public GameObject talkingPortrait; //This is the meshrenderer for talking with NPCs since all dialogs have custom images.
	public static bool talking; //Self-Explanatory but a static boolean.
	public TextMesh[] txtTalkingName = new TextMesh[2];
	private bool shiftclicking;
	private bool shifting;
	private bool quickCrafting;
	private int talkNpc;
	private int talkTopic;
	private int talkLine;
	private int playerExp;   //Player experience;
	private int levelCap; //For leveling profile, this is the backend value.
	private int pastCap; //For player experience capping - CurEXP does not go below this level after you level up.
	public static int playerLevel; //Profile Level
	public TextMesh[] txtEXP = new TextMesh[2]; //Text for the experience profile bar.
	public static int nextBiome;
	public static bool isTown;
	public static int districtLevel;
	private int[,] recipeUnlocked0 = new int[10, 12]; //Pattern-derived recipes
	private int[,] recipeUnlocked1 = new int[2, 12]; //Augur Recipes, those that you can get from the Augur vendor
	public GameObject[] recipeLock = new GameObject[12]; //Recipe Lock objects when you attempt crafting tiers that are locked
	public TextMesh[] txtRecipeName = new TextMesh[2];
	public TextMesh[] txtRecipeUnlocked = new TextMesh[2];
	public static int wormBossCounter;
	public static int hivemindCounter;
	public static int bullyCounter;
	private int[] portalUses = new int[26]; //How often you've taken the bonus exits
	public TextMesh[] txtRelics = new TextMesh[2];
	public TextMesh[] txtPortalUses = new TextMesh[2];
	public static bool spawnedRelic; //Set to true when one relic is found
	public static int[] planetRelics = new int[26]; //Guardian relic needed per planet
	public GameObject[] planetGuard = new GameObject[26];
	public TextMesh[] txtEpic = new TextMesh[2];
	public GameObject droidManager; //This is the gameobject that holds all the droid behaviors
	private int fullscreen; //True/False
	public GameObject holdingItemBack; //Just the meshrender of your item you're dragging
	public TextMesh itemName; //Name of your current held item (default empty)
	public TextMesh itemLevel; //Level of your current held item, or empty
	public TextMesh itemDesc; //Stat of your current held item, or empty
	public GameObject txtStats;
	public TextMesh[] txtObjectives = new TextMesh[2];
	public TextMesh[] txtName = new TextMesh[2];
	public GameObject hoverItem; //Cursor for hovering over a slot
	public Material hoverItemMat1; //Reddish colour
	public Material hoverItemMat2; //Blueis colour
	public GameObject txtCombat; //The number for combat mode displayed in the middle of the screen
	public GameObject skillBar; //Those little boxes next to SPACEBAR
	public GameObject actionCursor; //Aiming reticle for skill that uses cards
	public GameObject barHP; //Health bar just for the heart logo
	public GameObject barEnergy; //Energy bar just for the wind logo
	public GameObject barMana; //Mana bar just for the star logo
	public GameObject barHPback; //Health bar back
	public GameObject barEnergyback; //Energy bar back
	public GameObject barManaback; //Mana bar back
	public GameObject BARMANA;
	private GameObject[] portal = new GameObject[3]; //Bonus exit objects
	private GameObject[] portalUA = new GameObject[3]; //PvP status above the portals
	public static GameObject[] bonusPortals = new GameObject[3];
	public static GameObject[] bonusPortalsUA = new GameObject[3];
	public static GameObject[] endPortal = new GameObject[4];
	public static GameObject[] endPortalUA = new GameObject[4];
	public static bool inventoryFull;
	public GameObject fadeObj; //The fxFade that plays in town and black screens as you teleport via special portals
	public static bool inInstance;
	public GameObject inventoryBar; //This is the bar that sits at the bottom of each slot
	public GameObject inventoryMain; //The 9 chip slot-based gameobject, with 6 droid slots + (3) bonus portal active
	public GameObject levelObj; // The upper unlocked slots for accessories addition
	public GameObject itemWiper; // What you drag onto a slot to destroy it or reset it to default.
	/// <summary>
	/// The index is the aspect id minus 200. Entries 7, 8 and 9 shorten burn, frost and poison
	/// ticks.
	/// </summary>
	public static int[] MODS = new int[25]; // Aspect levels summed over the equipped slots
	public static Quest[] quest = new Quest[3]; // Quests
	public static int[] questline = new int[20];
	private Item holdingItem; // The item you're hovering over
	public static bool inventoryOpen; // Any of the inventory screens open
	public GameObject holdingItemObj; // Bar that holds the item
	public GameObject holdingItemIcon; // The icon of the item you're hovering over
	public TextMesh holdingItemTxt; // Text that shows the stats
	public static bool pausing; // Paused the game
	public GameObject menuPause; // Menu that shows you're paused.
	public static int[] BASESTAT = new int[6];
	public static int[] GEARSTAT = new int[6];
	public static int[] playerBaseStat = new int[6]; // Base player stats allocated via stat points from leveling (includes chip bonuses)
	public static int[] playerStats = new int[6];
	public static int[] equippedIDs = new int[8];
	public static int[] teleporter = new int[10];
	public static bool debugMode = false;
	public static int hp = 0;
	public static int maxhp = 0;
	public static int mana = 0;
	public static int maxmana = 0;
	public static int energy = 0;
	public static int maxenergy = 0;
	public GameObject[] combatChipObj = new GameObject[38]; // Combat chip tiers 0 -> end
	public TextMesh[] txtChipTitle = new TextMesh[2];
	public TextMesh[] txtChipName = new TextMesh[2]; // Name of combat chip for mouseovers
	public TextMesh[] txtChipDesc = new TextMesh[2]; // Description
	public TextMesh[] txtChipCost = new TextMesh[2];
	public GameObject menuCombat;
	private int[] combatChips = new int[38]; // How many combat chips you have
	private bool holdingCombatChip;
	private bool hovering; // When hovering over a chip or item or npc
	private Ray ray;
	private RaycastHit hit;
	public static bool combatMode; // you're in combat mode?
	private int selectedOption; // The Chip selected default none
	public bool combatSwitching; // when you're switching into combat mode animation time
	private int readyPlayers;
	public GameObject bClone;
	public GameObject bMainMenu;
	public GameObject txtWaiting; // "Please wait while others are ready"

	public GameObject recipeVictory;
	public GameObject recipePage; // Page counter
	public GameObject bRecipe; // Button when crafting that shows the recipe guide
	private int curRecipePage; // Which Page do you want to go to
	public GameObject menuRecipe; // Opening Menu, with the pages
	private bool planetTeleing; // Got a vote from leader to warp point to a planet!
	public GameObject planetSelector; // the planet sphere
	public GameObject menuPlanets; // Planet teleport menu
	public TextMesh[] txtPlanetName = new TextMesh[2];
	public TextMesh[] txtHostile = new TextMesh[2];
	public Material planetMat; // Normal planet
	public Material planetGuardMat; // Red planet - guardian encounter
	public GameObject planetObj; // The planet in question
	public static int curPlanet; // Which planet you're on
	public static int curPlanetTrue;
	public GameObject hoverDroid; // Cursor that moves as you hover over droids, so you can insta pickup the item in the slot.
	public Material hoverDroidMaterial;
	public GameObject menuGather; // "Is Gathering" bar
	private bool usingItem; // Used an item (i.e. consumable)
	public GameObject menuCraftObj; // Crafting area
	private int craftType;
	public GameObject bbEmblem; // Emblem slot background object for forging
	public GameObject barExp; // Exp bar
	public TextMesh[] txtClass = new TextMesh[2]; // Class name
	public TextMesh[] txtPlayerStat = new TextMesh[12]; // Text of player stats
	public TextMesh[] statUptxt = new TextMesh[12];
	public GameObject[] statUp = new GameObject[6]; // Objects to upgrade stats per lvl up
	public TextMesh[] txtHP = new TextMesh[2]; // Health status amount
	public TextMesh[] txtEnergy = new TextMesh[2]; // Energy status amount
	public TextMesh[] txtMana = new TextMesh[2]; // Mana status amount
	public TextMesh[] txtMusic = new TextMesh[2]; // Music toggle
	public TextMesh[] txtSound = new TextMesh[2]; // SFX toggle
	public TextMesh[] txtfullscreen = new TextMesh[2]; // Toggle fullscreen/borderless
	public GameObject loopBox;
	public GameObject cursorEmblemForge; // Cursor that is an Arena emblem
	public GameObject menuEmblemForge; // The options for forging emblems.
	public GameObject[] invIcon = new GameObject[36];
	public GameObject[] invIconBack = new GameObject[36];
	public TextMesh[] txtQ = new TextMesh[36];
	/// <summary>
	/// Slots 36 to 41 are the equipped slots that RefreshMODS reads.
	/// </summary>
	private Item[] inventory = new Item[45]; // Inventory usage. Contains the 36 storage slots and the active slots.
	public GameObject[] inventoryQuestIcon = new GameObject[3];  // Quest icons for quests accepted, for obtaining quest rewards if completed.
	public GameObject[] invQuestIconBack = new GameObject[3]; // Quest icon back objects
	/// <summary>
	/// Holds a reward item only while the matching quest is complete, otherwise an empty item.
	/// </summary>
	private Item[] inventoryQuest = new Item[3];                    // Internal inventory for Quest rewards
	private int questsCompleted; // Counter for number of quests completed
	public TextMesh[] txtQuestsCompleted = new TextMesh[2]; // Counter - Player - number of quests done
	public GameObject[] questObj = new GameObject[3]; // 3 quest slots
	public TextMesh[] txtQQuest = new TextMesh[3]; // Text of quest status
	public TextMesh[] txtQuestReward = new TextMesh[6]; // Text of quest reward item
	public TextMesh[] txtQuestName = new TextMesh[6]; // Name of quest
	public TextMesh[] txtCraft = new TextMesh[2];
	public TextMesh[] txtChallengeCost = new TextMesh[2];  // Cost of challenge for arena match entry
	public TextMesh[] txtChallengeLevel = new TextMesh[2];
	public TextMesh[] txtArea = new TextMesh[2];           // Which Environment its from
	public TextMesh[] txtStorageCost = new TextMesh[2];
	public GameObject[] inventoryBarObj = new GameObject[6]; // Hovering over a slot, inventory bar Object
	private int[] CHIPSTAT = new int[6];
	public TextMesh[] txtScore = new TextMesh[2];            // Player Score in Game
	public static int scarabCounter;
	public GameObject[] lootChestObj = new GameObject[6];   // Lootbox type
	private int[] chestHit = new int[6];                     // Hit reg per chest
	private int[] depth = new int[6];                        // Loot Spawn left to right depth position
	private int[,] CHESTLOOT = new int[6, 10];               // Loot chest contents.
	private bool selectingChest;                            // Async animation loop pertaining to locking/unlocking/breaking lootbox chests.
	private int curChest;                                   // Which chest did you target
	public GameObject lockbox;                              // Lockbox mesh object
	public GameObject explode;                              // Explode prefab object for lootboxes
	public GameObject unlockedObj;                          // "Item Unlocked" animation obj
	public GameObject unlockedParticles;
	public TextMesh[] txtUnlockedType = new TextMesh[2];
	public TextMesh[] txtUnlockedName = new TextMesh[2];
	private bool[] skillUsing = new bool[6]; // space use animation
	public Material hoverStat2Material;
	public GameObject unlockedIcon;
	public GameObject menuUnlocked; //Boost of Exp and Credits after beating an arena
	private float age; //Age the player has died at as a memento for Profile section
	public TextMesh[] txtDeathLevel = new TextMesh[2];
	public TextMesh[] txtAge = new TextMesh[2];
	public GameObject menuTop;	//Top Menu element on the Main Screen
	public GameObject menuLeft; //Left menu/middle menu on Main Screen
	public GameObject menuRight; //Right menu on Main Screen
	public static bool retrying;
	public GameObject savingGameMenu; //Menu that you saved your game.
	public static int curBlockID;
	private int curBlockSlot;
	public GameObject WallManager; // GObj for wall manager
	public GameObject buildBar;
	private ChunkWorld chunkWorld; // Chunk world for the Tiles
	private ChunkWorld chunkWorldWall; // Chunk world for the walls
	public GameObject chunkWorldObj; // Another chunkworld object...
	public GameObject TileManager; // Public Manager that manages the building/deletion of tiles, walls, materials
	public GameObject hoverSprite; // Prefab texture for building so you know where you are hovering, in build mode
	public GameObject hoverBuild;
	public static bool buildMode;
	public GameObject buildGrid;
	private Item geartobecrafted;
	private Item alchemytobecrafted;
	public GameObject previewObj;
	private int score; // Score Counter in game
	public GameObject menuObjectivesComplete;
	public static int objectivesComplete;
	public Material hoverStatMaterial;
	public TextMesh txtHoverStatInfo; // Stat information when hovering over a slot
	public ParticleSystem sparks2; // particle effect object
	public ParticleSystem sparks; // same
	public GameObject [] particles = new GameObject[2]; // same
	public GameObject buttonCraft;
	private bool canCraft; // If you can craft or not
	private bool crafting;
	public GameObject barCraft;
	public GameObject menuCraft; // Menu Object holds all of the crafting objects
	public GameObject musicbox; //Music On/Off
	public static bool dead; // Player is dead
	private bool menuDeathing;
	private int deathCounter;
	public GameObject menuDeath; // Menu Object that shows up when you die.
	public GameObject[] menudeathsub = new GameObject[3];
	public GameObject[] deathStat = new GameObject[11];
	public TextMesh[] txtDeathStat = new TextMesh[22];
	public TextMesh[] txtHoverStat = new TextMesh[2];
	public TextMesh[] txtDeathName = new TextMesh[2];
	public TextMesh[] txtQuit = new TextMesh[2];
	public TextMesh[] txtCraftName = new TextMesh[2];
	public TextMesh[] txtCraftTip = new TextMesh[2];
	private int craftValue;
	private int[] tempCharacterStat = new int[11]; // Character stat
	public GameObject[] craftIconBack = new GameObject[4]; // Crafting icon back
	public GameObject[] craftIcon = new GameObject[4]; // Crafting icon
	public TextMesh[] txtQCraft = new TextMesh[4]; // Crafting icon
	private bool savingGame; // Saving game animation
	private Item[] craft = new Item[4]; //4 crafting objects
	public static int[] shipDroid = new int[6];
	public GameObject[] shipDroidObj = new GameObject[6]; // Droid objects
	public GameObject[] shipDroidIcon = new GameObject[6]; // Droid icons
	public GameObject[] droid = new GameObject[6];
	public GameObject[] gatherStorageIcon = new GameObject[9]; // Gather result slots icons
	public GameObject[] gatherStorageIconBack = new GameObject[9]; // Gather Result slots icons
	public TextMesh[] txtQgatherStorage = new TextMesh[9]; // Text for gathering result slots
	private Item[] gatherStorage = new Item[9]; // Gather Storage object
	public GameObject txtBuild;
	public bool gatherer;
	private bool inShip;
	private bool gathering; // If droids are gathering
	private bool onPurpose;
	private bool droppingItem;
	private int slotID;
	private int droidCount;
	private int capped;
	public static Vector3 spawnPos; // spawnPos
	public static Vector3 doorPos; // door of town npc/spawn for npc

	public GameObject storageSelect;
	public GameObject menuStorage;
	public GameObject[] storageButton = new GameObject[12]; // Storage button objects
	public GameObject[] storageIcon = new GameObject[36]; // Storage Icon
	public GameObject[] storageIconBack = new GameObject[36]; // Storage Icon Back
	public TextMesh[] txtQStorage = new TextMesh[36]; // Storage text
	private Item[] storage = new Item[360]; // Storage Object
	private int curStoragePage;
	private int storageLevel;
	private bool emblemForging;
	public GameObject[] aspectObj = new GameObject[3];
	public GameObject[] aspectShadeObj = new GameObject[3];
	public TextMesh[] itemAspect = new TextMesh[3];
	public TextMesh[] itemStat = new TextMesh[6];
	public GameObject[] blackBar = new GameObject[2];

	private int lastHoveredSlot = 99;
	public bool[] activated = new bool[6]; // When a droid is gathering, set true.

	void Awake () {
		inShip = true;
		buildMode = false;
		chunkWorld = chunkWorldObj.GetComponent<ChunkWorld>();
		chunkWorldWall = WallManager.GetComponent<ChunkWorld>(); // See Above but for walls

		InitializeQuests();
		if (Menuu.menuFirst == false) {
			// The intro menu has not been passed in this session, so the scene is sent back to
			// index 0 and none of the set-up below runs.
			Application.LoadLevel(0);
			} else {
			PlayerScript.beamed = false;
			retrying = false;
			// Only the server clears the static fields. They outlive scene loads, so clients keep
			// whatever values they already hold.
			if (Network.isServer) {
				ResetStatics(); // Initialize statics.
			}
			// Time.timeScale is global and survives a scene load, so it is set back to normal
			// speed here.
			Time.timeScale = 1;
			Network.minimumAllocatableViewIDs = 500;
			savingGame = false;
			dead = false; // Initialize game each time
			Menuu.musicLevel = PreviewLabs.PlayerPrefs.GetInt("musicLevel");
			Menuu.soundLevel = PreviewLabs.PlayerPrefs.GetInt("soundLevel");
			RefreshAudio();
			objectivesComplete = 0;
			// A level of 0 means no profile level has been set yet. The lowest valid level is 1.
			if (playerLevel == 0) {
				playerLevel = 1; // You must be at least level 1.
			}
			districtLevel = 0;
			isTown = false;
			// The held item must be an empty item rather than null before the Initialize calls and
			// RefreshStats read it.
			holdingItem = EmptyItem();
			inventoryBar.SetActive(false);
			InitializeVariables();
			InitializeStorage();
			InitializeGatherStorage();
			InitializeInventory();
			InitializeMods();
			InitializeCraft();
			InitializePlanets();
			// This repeats the reset in ResetStatics so that clients, which skip that method, also
			// start with no teleporter state.
			for (int a = 0; a < 10; a++) {
				teleporter[a] = 0;
			}
			// Stats are set up first because UpdateMana, the regeneration coroutines and the
			// energy fill below all depend on the maximums.
			InitializeStats();
			UpdateMana();
			StartCoroutine(ReplenishHP());
			StartCoroutine(ReplenishMana());
			StartCoroutine(ReplenishEnergy());
			droidCount = GetActiveDroidCount();
			// The player starts each scene with full energy, which relies on InitializeStats
			// having already set maxenergy.
			energy = maxenergy;
			portalLevel = PreviewLabs.PlayerPrefs.GetInt("portalLevel" + Menuu.curChar);
			txtName[0].text = Menuu.curName + string.Empty;
			txtName[1].text = txtName[0].text;
			// ResetStatics leaves the allegiance quest at 0, and an allegiance quest of 0 is
			// raised to 1 here, so after Awake it is never 0.
			if (allegianceQuest == 0) {
				allegianceQuest = 1;
			}
			RefreshStats();
			classObj.GetComponent<Renderer> ().material = (Material) Resources.Load("cc/ic" + Menuu.curClass); // Actual holomesh class
			allegianceObj.GetComponent<Renderer> ().material = (Material) Resources.Load("cc/ia" + Menuu.curAllegiance);
		}
	}

	/// <summary>
	/// Resets every static field to its fresh-game value. Statics keep their values across scene
	/// loads and retries, so anything added as a static needs a reset line here.
	/// </summary>
	void ResetStatics () {
		arenaing = false;
		arenaSummoned = false;
		choice = 0;
		allegianceQuest = 0;
		poison = 0;
		frost = 0;
		burn = 0;
		sliverCount = 0;
		hoveringobj = false;
		townBiome = 0;
		challengeLevel = 0;
		cadetValue = 0;
		curBonusPortal = 0;
		portalLevel = 0;
		talking = false;
		// Level 1, not 0, matching the minimum enforced in Awake.
		playerLevel = 1;
		nextBiome = 0;
		isTown = false;
		districtLevel = 0;
		wormBossCounter = 0;
		hivemindCounter = 0;
		bullyCounter = 0;
		scarabCounter = 0;
		spawnedRelic = false;
		inventoryFull = false;
		inInstance = false;
		inventoryOpen = false;
		pausing = false;
		combatMode = false;
		buildMode = false;
		curPlanet = 0;
		curPlanetTrue = 0;
		curBlockID = 0;
		objectivesComplete = 0;
		dead = false;
		hp = 0;
		maxhp = 0;
		mana = 0;
		maxmana = 0;
		energy = 0;
		maxenergy = 0;
		for (int a = 0; a < 26; a++) {
			planetRelics[a] = 0;
		}
		for (int a = 0; a < 25; a++) {
			MODS[a] = 0;
		}
		for (int a = 0; a < 20; a++) {
			questline[a] = 0;
		}
		for (int a = 0; a < 10; a++) {
			teleporter[a] = 0;
		}
		for (int a = 0; a < 6; a++) {
			BASESTAT[a] = 0;
			GEARSTAT[a] = 0;
			playerBaseStat[a] = 0;
			playerStats[a] = 0;
		}
	}

	/// <summary>
	/// Stacks frost onto the current amount. A countdown coroutine starts only while the frost text
	/// is hidden, so repeated hits add to one running loop instead of starting extra ones.
	/// </summary>
	public void Frosted(int amount) {
		frost += amount;
		if (!txtFrost[0].gameObject.activeSelf) {
			txtFrost[0].gameObject.SetActive(true);
			StartCoroutine(Frosted2());
		}
	}

	/// <summary>
	/// Frost drops once per second by 1 + MODS[8] / 2 using integer division. For example, MODS[8]
	/// = 5 removes 3 per tick. The value can end below zero, and that also ends the loop.
	/// </summary>
	IEnumerator Frosted2() {
		while (frost > 0) {
			frost -= 1 + MODS[8] / 2;
			txtFrost[0].text = "FROST " + frost + "%";
			txtFrost[1].text = txtFrost[0].text;
			yield return new WaitForSeconds(1);
		}
		txtFrost[0].gameObject.SetActive(false);
		// Tells all peers the frost effect is over.
		MenuScript.player.GetComponent<NetworkView>().RPC("fro", RPCMode.All, 0);
	}

	/// <summary>
	/// Same stacking rule as Frosted: adding burn while the text is visible only extends the
	/// running loop.
	/// </summary>
	public void Burned(int amount) {
		burn += amount;
		if (!txtBurn[0].gameObject.activeSelf) {
			txtBurn[0].gameObject.SetActive(true);
			StartCoroutine(Burned2());
		}
	}

	/// <summary>
	/// Each tick deals 2 damage plus 2 for every full 50 of burn above 50, taken from the amount
	/// before this tick's decrease. For example, burn 120 gives 2 + 2 + 2 = 6. Burn 50 gives 2, and
	/// burn 51 gives 4.
	/// </summary>
	IEnumerator Burned2() {
		while (burn > 0) {
			int burnDmg = 2;
			int burnCounter = burn;
			while (burnCounter > 50) {
				burnCounter -= 50;
				burnDmg += 2;
			}
			// Burn falls by 2 + MODS[7] / 2 per tick, with integer division.
			burn -= 2 + MODS[7] / 2;
			txtBurn[0].text = "BURN " + burn + "%";
			txtBurn[1].text = txtBurn[0].text;
			// The damage lands after the one-second wait. The first hit therefore comes a second
			// after the burn is applied, and the tick that brings burn to zero or below still
			// deals its damage.
			yield return new WaitForSeconds(1);
			MenuScript.player.GetComponent<NetworkView>().RPC("TDTEXT", RPCMode.All, burnDmg);
			TD(burnDmg);
		}
		txtBurn[0].gameObject.SetActive(false);
		MenuScript.player.GetComponent<NetworkView>().RPC("bur", RPCMode.All, 0);
	}

	/// <summary>
	/// Same stacking rule as Frosted: while the poison text is visible, new poison only extends the
	/// running loop.
	/// </summary>
	public void Poisoned(int amount) {
		poison += amount;
		if (!txtPoison[0].gameObject.activeSelf) {
			txtPoison[0].gameObject.SetActive(true);
			StartCoroutine(Poisoned2());
		}
	}

	/// <summary>
	/// Each tick deals 1 damage plus 1 for every full 50 of poison above 50, for example poison 120
	/// gives 3. Poison then falls by 1 + MODS[9] / 2, and the damage is applied after the wait, as
	/// with burn.
	/// </summary>
	IEnumerator Poisoned2() {
		while (poison > 0) {
			int poisonDmg = 1;
			int poisonCounter = poison;
			while (poisonCounter > 50) {
				poisonCounter -= 50;
				poisonDmg++;
			}
			poison -= 1 + MODS[9] / 2;
			txtPoison[0].text = "POISON " + poison + "%";
			txtPoison[1].text = txtPoison[0].text;
			yield return new WaitForSeconds(1);
			MenuScript.player.GetComponent<NetworkView>().RPC("TDTEXT", RPCMode.All, poisonDmg);
			TD(poisonDmg);
		}
		txtPoison[0].gameObject.SetActive(false);
		MenuScript.player.GetComponent<NetworkView>().RPC("poi", RPCMode.All, 0);
	}


	/// <summary>
	/// Spends 1500 credits to replace all three quests. Each slot is reset to type 0, which
	/// RefreshQuests treats as empty and regenerates, so any progress on the old quests is lost.
	/// </summary>
	void Shuffle() {
		if (GetCredits() >= 1500) {
			GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/chesthit2"), Menuu.soundLevel / 10f);
			RemoveCredits(1500);
			for (int a = 0; a < 3; a++) {
				quest[a] = new Quest(0, 0, 0, 0, 0, 0, 0, 0);
			}
			RefreshQuests();
		} else {
			Error(0);
		}
	}

	/// <summary>
	/// Rebuilds MODS from nothing each time, so it must be called after any change to the equipped
	/// slots. Inventory slots 36 to 41 are the ones counted.
	/// </summary>
	private void RefreshMODS() {
		for (int a = 0; a < 25; a++) {
			MODS[a] = 0;
		}
		for (int a = 36; a < 42; a++) {
			// An item id of 0 or less is an empty slot.
			if (inventory[a].id > 0) {
				for (int b = 0; b < 3; b++) {
					if (inventory[a].aspectLvl[b] > 0) {
						// Aspect ids map to MODS by subtracting 200, so they must lie between 200
						// and 224 for the 25 entries. Levels from several items with the same
						// aspect add together.
						MODS[inventory[a].aspect[b] - 200] += inventory[a].aspectLvl[b];
					}
				}
			}
		}
	}

	/// <summary>
	/// LoadQuests writes into the fields of quest[a] instead of replacing it, so every slot is
	/// given a Quest first.
	/// </summary>
	void InitializeQuests() {
		for (int a = 0; a < 3; a++) {
			quest[a] = new Quest(0, 0, 0, 0, 0, 0, 0, 0);
		}
		LoadQuests();
	}

	/// <summary>
	/// Each quest is stored under keys prefixed with its slot index, such as "0qType". A slot
	/// loaded with type 0 is regenerated by RefreshQuests.
	/// </summary>
	void LoadQuests() {
		questsCompleted = PreviewLabs.PlayerPrefs.GetInt("qCompleted");
		for (int a = 0; a < 3; a++) {
			quest[a].type = PreviewLabs.PlayerPrefs.GetInt(a + "qType");
			quest[a].numberOf = PreviewLabs.PlayerPrefs.GetInt(a + "qNumberOf");
			quest[a].thingID = PreviewLabs.PlayerPrefs.GetInt(a + "qThingID");
			quest[a].challengeLevel = PreviewLabs.PlayerPrefs.GetInt(a + "qChallenge");
			quest[a].tier = PreviewLabs.PlayerPrefs.GetInt(a + "qTier");
			quest[a].numberOf2 = PreviewLabs.PlayerPrefs.GetInt(a + "qNumberOf2");
			quest[a].rewardID = PreviewLabs.PlayerPrefs.GetInt(a + "qRewardID");
			quest[a].rewardQ = PreviewLabs.PlayerPrefs.GetInt(a + "qRewardQ");
		}
		RefreshQuests();
	}

	void RefreshQuests() {
		for (int a = 0; a < 3; a++) {
			// Type 0 marks an empty slot, both for a fresh save and after Shuffle.
			if (quest[a].type == 0) {
				quest[a] = GenerateQuest();
			}
			// Tiers 0 to 3 are the only ones that get a colour. Any other tier keeps the previous
			// colour.
			if (quest[a].tier == 0) {
				txtQuestName[a].color = Color.white;
			} else if (quest[a].tier == 1) {
				txtQuestName[a].color = Color.cyan;
			} else if (quest[a].tier == 2) {
				txtQuestName[a].color = Color.magenta;
			} else if (quest[a].tier == 3) {
				txtQuestName[a].color = Color.yellow;
			}
			// Type 1 is a delivery quest. Every other type is shown as a defeat quest.
			if (quest[a].type == 1) {
				txtQuestName[a].text = "Deliver " + quest[a].numberOf + " " + GetItemName(quest[a].thingID);
				txtQuestName[a].text += "s";
			} else {
				txtQuestName[a].text = "Defeat " + quest[a].numberOf + " " + GetEnemyName(quest[a].thingID);
				if (quest[a].challengeLevel > 0) {
					txtQuestName[a].text += " [ChLv." + quest[a].challengeLevel + "]";
				}
				// These enemy ids are the bosses listed in GenerateQuest. Their names stay
				// singular because boss quests always ask for one kill.
				if (!(quest[a].thingID == 6 || quest[a].thingID == 11 || quest[a].thingID == 16 || quest[a].thingID == 19 || quest[a].thingID == 24 || quest[a].thingID  == 28 || quest[a].thingID == 37 )) {
					txtQuestName[a].text += "s";
				}
			}
			// Entries a + 3 are the second text of each pair and mirror the first three.
			txtQuestName[a + 3].text = txtQuestName[a].text;
			questObj[a].GetComponent<Animation>().Play();
		}
		RefreshQuestProgress();
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so the tier is 0 to 3.
	/// </summary>
	Quest GenerateQuest() {
		int tier = Random.Range(0, 4);
		Quest q;
		if (Random.Range(0, 2) == 0) { // deliver ores, plants, monster parts or bugs of a level that grows with the tier
			// Delivery: 5 to 10 items. The item id is (0 to 3) * 10 + tier + (1 to 3). For
			// example, 2 * 10 + 3 + 2 = 25, and the full range is 1 to 36. Delivery quests carry
			// challenge level 0.
			q = new Quest(1, Random.Range(5, 11), Random.Range(0, 4) * 10 + tier + Random.Range(1, 4), 0, tier, 0, 0, 0);
		} else {
			// The enemy id is 1 to 37. The kill count is 5 to 10 plus 5 per tier, so tier 3 asks
			// for 20 to 25.
			int enemy = Random.Range(1, 38);
			int number = Random.Range(5, 11) + tier * 5;
			if (enemy == 6 || enemy == 11 || enemy == 16 || enemy == 19 || enemy == 24 || enemy == 28 || enemy == 37) { // bosses
				// A boss quest is the only kind with a count of 1, because every other count is at
				// least 5. EnemyID2 relies on this to tell boss quests apart.
				number = 1;
			}
			// The required challenge level equals the tier.
			q = new Quest(2, number, enemy, tier, tier, 0, 0, 0);
		}
		// Rewards by tier: tier 0 gives item 52 times 100 to 500. Tier 1 gives one item from 201
		// to 224. Tier 2 gives 1 to 3 of an item from 86 to 88. Tier 3 gives one item from 89 to
		// 91.
		if (tier == 0) {
			q.rewardID = 52;
			q.rewardQ = Random.Range(1, 6) * 100;
		} else if (tier == 1) {
			q.rewardID = Random.Range(201, 225);
			q.rewardQ = 1;
		} else if (tier == 2) {
			q.rewardID = Random.Range(86, 89);
			q.rewardQ = Random.Range(1, 4);
		} else {
			q.rewardID = Random.Range(89, 92);
			q.rewardQ = 1;
		}
		return q;
	}

	/// <summary>
	/// Records a kill of enemy id for every matching defeat quest.
	/// </summary>
	public void EnemyID(int id) {
		StartCoroutine(EnemyID2(id));
	}

	/// <summary>
	/// All counting happens before the single yield, so the kill is recorded in the frame of the
	/// call. The on-screen progress is not refreshed here, and the count is not capped until
	/// RefreshQuestProgress runs.
	/// </summary>
	IEnumerator EnemyID2(int id) {
		for (int i = 0; i < 3; i++) {
			if (quest[i].type == 2) {
				// A boss quest counts only at exactly its challenge level. Other defeat quests
				// count at that level or any higher one.
				if (quest[i].numberOf == 1) {
					if (quest[i].thingID == id && challengeLevel == quest[i].challengeLevel) {
						quest[i].numberOf2++;
					}
				} else {
					if (quest[i].thingID == id && challengeLevel >= quest[i].challengeLevel) {
						quest[i].numberOf2++;
					}
				}
			}
		}
		yield return null;
	}

	void RefreshQuestProgress() {
		txtQuestsCompleted[0].text = "已完成远征：" + questsCompleted;
		txtQuestsCompleted[1].text = txtQuestsCompleted[0].text;
		for (int a = 0; a < 3; a++) {
			// Clamps progress so that extra kills never show more than the target.
			if (quest[a].numberOf2 > quest[a].numberOf) {
				quest[a].numberOf2 = quest[a].numberOf;
			}
			// An unfinished quest keeps its reward slot empty. Once progress reaches the target,
			// the reward item is placed in the slot for the player to collect.
			if (quest[a].numberOf2 < quest[a].numberOf) {
				txtQuestReward[a].text = "进程：" + quest[a].numberOf2 + "/" + quest[a].numberOf + "\n奖励:" + GetItemName(quest[a].rewardID) + " x" + quest[a].rewardQ;
				txtQuestReward[a + 3].text = txtQuestReward[a].text;
				inventoryQuest[a] = EmptyItem();
			} else {
				questObj[a].GetComponent<Animation>().Play();
				txtQuestReward[a].text = "进程：" + quest[a].numberOf2 + "/" + quest[a].numberOf + "\n完成！";
				txtQuestReward[a + 3].text = txtQuestReward[a].text;
				inventoryQuest[a] = new Item(quest[a].rewardID, quest[a].rewardQ, 0, 0, 0, new int[3], new int[3]);
			}
			RefreshQuestSlot(a);
		}
	}

}
