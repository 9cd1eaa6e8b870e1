// The host's part of the game's two scenes (and of the project's cinematic and network-test scenes) and of
// the prefabs they load, as the unwritten Unity scenes would hold them: the main camera with its scripts,
// the scene objects that the scripts' fields point at (blank placeholders, but for the ones the code looks
// for scripts on) and the prefabs.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Counts the Hold calls since the last reset; it picks each held object's cell.
	/// </summary>
	static int placed;
	// the screens of the scene built last that hold buttons
	public static readonly List<GameObject> screens = new List<GameObject>();

	public static void Register()
	{
		// the Unity project's gravity: a jump (29) rises a deck or a little more, a phase (0.35 s) falls through a platform
		Host.gravity = -44;
		Host.Scene(0, Menu);
		Host.Scene(1, Game);
		Host.Scene(2, CinematicScene);
		Host.Scene(3, NetworkScene);
		// Effects runs once, at registration, while Prefabs runs with each build of the game
		// scene.
		Effects();
	}

	// the Unity project's two scenes beside the game's, that the game itself never loads: the cinematic (its
	// actors, the cinematic ship and a cloud) and the network test
	static void CinematicScene()
	{
		MainCamera();
		Host.Fill(new GameObject("cinematic").AddComponent<Cinematic>().gameObject);
		Host.Fill(new GameObject("ship").AddComponent<ship>().gameObject);
		new GameObject("cloud").AddComponent<move>().transform.position = new Vector3(0, 3, 0);
	}

	static void NetworkScene()
	{
		MainCamera().AddComponent<MainScript>();
	}

	static GameObject MainCamera()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// The camera looks along +z, so it sees what is placed at z 0 and the layers behind it.
		cam.transform.position = new Vector3(0, 0, -5);
		return cam;
	}

	// scene 0: the main menu
	public static void Menu()
	{
		GameObject cam = MainCamera();
		Menuu menu = cam.AddComponent<Menuu>();
		menu.beam = new GameObject[13];
		menu.buttonHolder = new GameObject[19];
		menu.txtRaceStats = new TextMesh[12];
		Host.Fill(cam);
		MenuButtons(menu);
		// the music box, kept from the menu on into the game and back
		if (!Host.Find("musicBox")) new GameObject("musicBox").AddComponent<DontDestroy>();
	}

	// the menu's screens with their buttons; the prompts, the picker and the warnings hidden until the menu shows them
	static void MenuButtons(Menuu menu)
	{
		// Cleared together with placed, so that screens and the cells belong only to this build.
		// Screens does the same for the game.
		screens.Clear();
		placed = 0;
		Hold(menu.menuMain, "bPlay", "bData", "bOptions", "bQuit", "退出", "bTwitter", "bFacebook", "bReddit");
		for (int i = 0; i < 6; i++)
		{
			Hold(menu.menuCharSelect, "bs" + i);
			Hold(menu.menuCharSelect, menu.buttonDelete[i], "del" + i);
		}
		Hold(menu.menuCharSelect, "bBack");
		Hold(menu.menuDeleteChar, "delYes", "delNo");
		Hold(menu.menuCreateCharacter, "enterName", "bRace", "bAugment", "bUniform", "bVariant", "bTrait0", "bTrait1", "bProf", "bFlag", "bCreate", "bBack");
		for (int i = 1; i <= 6; i++) Hold(menu.menuCreateCharacter, new GameObject(), i.ToString(), "stat", 16);
		for (int i = 0; i < menu.box.Length; i++) Hold(menu.menuStuffSelect, menu.box[i], i.ToString(), "Untagged", 22);
		Hold(menu.menuStuffSelect, "bBack2");
		Hold(menu.menuData, "bResetShip", "bDelData2", "bBack");
		Hold(menu.menuOptions, "bHigherM", "bLowerM", "bHigherS", "bLowerS", "bFullscreen", "bBack");
		// Moved under their screens after Hold. Hiding a parent screen now hides them too, and
		// Button, which checks activeInHierarchy, skips them then.
		menu.menuDeleteChar.transform.parent = menu.menuCharSelect.transform;
		menu.menuStuffSelect.transform.parent = menu.menuCreateCharacter.transform;
		menu.warning0.transform.parent = menu.menuData.transform;
		menu.warning1.transform.parent = menu.menuData.transform;
		// Hidden after reparenting, so they stay off even while their parent screen shows.
		foreach (GameObject hidden in new[] { menu.menuDeleteChar, menu.menuStuffSelect, menu.warning0, menu.warning1 })
			hidden.SetActive(false);
	}

	// scene 1: the game, on the ship
	public static void Game()
	{
		Prefabs();
		// Reuses the box that came along from the menu. If the game scene is built directly, it
		// makes a plain box without DontDestroy.
		GameObject music = Host.Find("musicBox") ?? new GameObject("musicBox");
		GameObject cam = MainCamera();
		GameScript game = cam.AddComponent<GameScript>();
		SpawnerScript spawner = cam.AddComponent<SpawnerScript>();
		cam.AddComponent<MenuScript>();
		new GameObject("World").AddComponent<World>();
		// the ship: its tiles are one mesh on the walls' layer, that the player stands on and jumps up through, laid
		// flat (grid x, z) and turned up so that cell (x, z) is centred at (x*4-62, z*4-62); its walls stand behind
		spawner.ship = new GameObject("ship");
		// The objects parented to the ship below are given world positions after parenting, so
		// this offset does not move them as they are placed.
		spawner.ship.transform.position = new Vector3(10, -6, 0);
		game.chunkWorldObj = Ship("chunkWorldObj", spawner.ship, 2);
		game.chunkWorldObj.layer = 23;
		game.chunkWorldObj.AddComponent<ChunkWorld>();
		game.TileManager = game.chunkWorldObj;
		game.WallManager = Ship("WallManager", spawner.ship, 6);
		game.WallManager.AddComponent<ChunkWorld>().isWall = true;
		game.hoverBuild = new GameObject("hoverBuild");
		game.hoverBuild.AddComponent<HoverBuild>();
		game.hoverBuild.SetActive(false);
		game.musicbox = music;
		spawner.musicbox = music;
		game.invIcon = new GameObject[45];
		game.invIconBack = new GameObject[45];
		game.particles = new GameObject[3];
		game.meteor = (GameObject)Resources.Load("proj/meteor");
		game.meteor2 = (GameObject)Resources.Load("proj/meteor2");
		Crew(game, spawner);
		Host.Fill(cam);
		// the scene holds its menus and status texts hidden until the game shows them
		foreach (GameObject hidden in new[] { game.menuBook, game.menuCombat, game.menuCraft, game.menuDeath, game.menuEmblemForge, game.menuGather, game.menuGearMods, game.menuObjectivesComplete, game.menuPause, game.menuPlanets, game.menuPrism, game.menuQuest, game.menuRecipe, game.menuStorage, game.menuStory, game.menuTalking, game.menuTrasher, game.menuUnlocked, game.txtFrost[0].gameObject, game.txtBurn[0].gameObject, game.txtPoison[0].gameObject })
			hidden.SetActive(false);
		// holdingItemBack is a single object, wrapped in an array so the same loop gives it
		// AnimIcon.
		foreach (GameObject[] backs in new[] { game.invIconBack, game.storageIconBack, game.craftIconBack, game.modIconBack, game.gatherStorageIconBack, game.invQuestIconBack, new[] { game.holdingItemBack } })
			foreach (GameObject back in backs) back.AddComponent<AnimIcon>();
		Screens(game);
		Scenery(game, spawner);
	}

	// the game's screens with their buttons and slots (the icons that the screens' fields hold are the slots)
	static void Screens(GameScript game)
	{
		screens.Clear();
		placed = 0;
		Slots(game.inventoryMain, game.invIcon, 45, "Untagged");
		// the floor of the bag's screen: all around it, behind the world, so that a held item is let go where the mouse is
		GameObject floor = Hold(game.inventoryMain, new GameObject(), "floor", "Untagged", 17);
		floor.transform.position = new Vector3(-1000, -900, 2.45f);
		floor.transform.localScale = new Vector3(5000, 5000, 1);
		for (int i = 1; i <= 6; i++) Hold(game.inventoryMain, new GameObject(), i.ToString(), "stat", 16);
		Slots(game.menuStorage, game.storageIcon, 30, "storage");
		for (int i = 0; i < 12; i++) Hold(game.menuStorage, game.storageButton[i], "page" + i);
		Hold(game.menuStorage, "bStorageU");
		Slots(game.menuCraft, game.craftIcon, 4, "craft");
		Hold(game.menuCraft, game.buttonCraft, "bCraft");
		Hold(game.menuCraft, game.bRecipe, "bRecipe");
		Slots(game.menuRecipe, new GameObject[12], 12, "recipe");
		Hold(game.menuRecipe, "bRecUp", "bRecDown", "bRecipe2");
		Slots(game.menuGearMods, game.modIcon, 1, "mod");
		Hold(game.menuGearMods, "bAddMod0", "bAddMod1", "bAddMod2");
		Slots(game.menuQuest, game.inventoryQuestIcon, 3, "quest");
		Hold(game.menuQuest, "bShuffle");
		Slots(game.menuGather, game.gatherStorageIcon, 9, "gather");
		Slots(game.menuGather, game.shipDroidIcon, 6, "sd");
		Slots(game.menuCombat, game.combatChipObj, 38, "combat");
		Slots(game.menuPlanets, game.planetGuard, 26, "planet");
		Hold(game.menuPlanets, "bPlanetTele", "bChallenge");
		Hold(game.menuEmblemForge, game.bbEmblem, "bEmblem");
		Hold(game.menuTrasher, game.bbTrasher, "bTrasher");
		Hold(game.menuPrism, game.bbPrism, "bPrism");
		Hold(game.menuBook, "bb0", "bb1", "bb2", "bb3", "bb4");
		Hold(game.menuPause, "bResume", "bOptions", "bQuit", "bHigherM", "bLowerM", "bHigherS", "bLowerS", "bFullscreen");
		// the death screen's loot chests are packages that shake when clicked
		for (int i = 0; i < 6; i++) Hold(game.menuDeath, game.lootChestObj[i], "p" + i).AddComponent<PackageScript>();
		Host.Fill(game.menuDeath);
		Hold(game.menuDeath, game.bMainMenu, "bMainMenu");
		Hold(game.menuDeath, game.bClone, "bClone");
		Hold(game.menuUnlocked, "bAccept");
		Hold(game.menuTalking, "talking");
		Hold(game.menuStory, "bChoice0", "bChoice1", "bChoice2");
		game.inventoryMain.SetActive(false);
	}

	// a button or slot that the screen shows: the object (a placeholder that a script's field holds, or a new
	// one) as the screen's child with a box collider, at a place of its own far from the world
	static GameObject Hold(GameObject screen, GameObject go, string name, string tag = "Untagged", int layer = 0)
	{
		// Each screen is listed once, in the order in which it first gets a button.
		if (!screens.Contains(screen)) screens.Add(screen);
		go.name = name;
		go.tag = tag;
		go.layer = layer;
		go.AddComponent<BoxCollider>();
		go.transform.parent = screen.transform;
		// Forty objects to a row, 2 apart, with each new row 2 lower. placed 0 lands at (-1000,
		// -1000) and placed 41 at (-998, -1002). Because placed is reset for each build, every
		// held object of the scene built last gets a cell of its own.
		go.transform.position = new Vector3(-1000 + placed % 40 * 2, -1000 - placed / 40 * 2, 0);
		placed++;
		return go;
	}
	static void Hold(GameObject screen, params string[] names)
	{
		foreach (string name in names) Hold(screen, new GameObject(), name);
	}
	// the numbered slots of a screen, tagged by the screen, on the items' layer
	static void Slots(GameObject screen, GameObject[] icons, int count, string tag)
	{
		// icons needs at least count entries. A null entry gets a new object, which is not written
		// back into the array. The recipe screen passes an empty array of 12, so all of its slots
		// are new.
		for (int i = 0; i < count; i++) Hold(screen, icons[i] ?? new GameObject(), i.ToString(), tag, 16);
	}

	static GameObject Ship(string name, GameObject ship, float depth)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = ship.transform;
		go.transform.position = new Vector3(-64, -64, depth);
		// Turning -90 about x sends the grid's z to world y. At scale 4, cell (x, z) starts at -64
		// + 4x. The depth puts the tiles at z 2 and the walls at z 6, both behind z 0 as seen from
		// the camera at -5.
		go.transform.rotation = Quaternion.Euler(-90, 0, 0);
		go.transform.localScale = new Vector3(4, 4, 4);
		return go;
	}

	// what the player uses with Up where it stands: on the ship (middle deck's floor at y -8, corridor deck's 0,
	// lower deck's -20) its portal, crew, storage keeper and the stations that it shows as clones, and the spot
	// that the doors back to the ship lead to; the town (floor 9, with the arena book) where the fuel room's door
	// leads, the HQ (floor 93.5) and the market (floor 1.5) that the town's doors lead to, each with a door back to
	// the ship
	static void Crew(GameScript game, SpawnerScript spawner)
	{
		GameObject ship = spawner.ship;
		PortalScript portal = Place(Interactive(new GameObject("portal")), 25.5f, -8, ship).AddComponent<PortalScript>();
		portal.portalOut = true;
		Host.Fill(portal.gameObject);
		Place(new GameObject("shipDoor"), -22, -8, ship).AddComponent<DoorScript>();
		Place(Interactive(new GameObject("npcStorage")), 2, -8, ship);
		Person("npcHelpBot", -7.5f, -8, ship);
		Person("npcHelpBot2", -14, 0, ship);
		Place(Clone("npcQuest"), -6, 0, ship);
		Place(Clone("npcUltimate"), -22, 0, ship);
		Place(Clone("npcPrism"), -22, -20, ship);
		Place(Clone("npcGearMod"), -14, -20, ship);

		Area("town", -260, -183, 9);
		Place(Interactive(new GameObject("doorToMarket2")), -256.5f, 9);
		Person("npcCard", -249.5f, 9);
		Person("npcHedwig", -242.5f, 9);
		Person("npcFlora", -235.5f, 9);
		Person("npcGafgard", -228.5f, 9);
		Place(Clone("chaliceBook"), -221.5f, 9);
		Place(Interactive(new GameObject("doorToShip")), -214.5f, 9);
		Place(Interactive(new GameObject("doorToHQ")), -207.5f, 9);
		Place(Interactive(new GameObject("npcCooking")), -200.5f, 9);
		Place(Interactive(new GameObject("npcTrasher")), -193.5f, 9);
		Person("npcPeon", -186.5f, 9);

		Area("HQ", -256, -226, 93.5f);
		game.crystalObj = Place(new GameObject("crystalObj"), -253, 93.5f);
		game.lenny = Person("npcLenny", -250.5f, 93.5f);
		game.atlas = Person("npcAtlas", -236.5f, 93.5f);
		Place(Interactive(new GameObject("doorToShip")), -229.5f, 93.5f);

		Area("market", -309, -273, 1.5f);
		// The build stand sells item 2000 and the other stand item 60; Stand sets the price of
		// both to 30.
		Stand("buildStand", -305, 2000).isBuild = true;
		Stand("lorsavelStand", -298, 60);
		Person("npcLorsavel", -291, 1.5f);
		Place(Interactive(new GameObject("doorToShip")), -277, 1.5f);
		foreach (Vector2 t in new[] { new Vector2(-253, 9), new Vector2(-190, 9), new Vector2(-246, 93.5f), new Vector2(-240, 93.5f) })
			Place(new GameObject("torch"), t.x, t.y).AddComponent<AnimationRandom>();
	}

	// an object that the player uses with Up: a trigger box on the interactive layer, a cell wide and tall
	static GameObject Interactive(GameObject go)
	{
		Touch(go, 12, 4);
		return go;
	}
	// the object standing on the floor at x (under the parent, if one)
	static GameObject Place(GameObject go, float x, float floor, GameObject parent = null)
	{
		if (parent) go.transform.parent = parent.transform;
		// x and floor are world coordinates even under a parent, because the world position is set
		// after parenting. The centre is raised by half the local height so the bottom rests on
		// the floor. An Interactive object (4 high) on floor -8 is centred at -6; a plain object
		// (1 high) at -7.5.
		go.transform.position = new Vector3(x, floor + go.transform.localScale.y / 2, 0);
		return go;
	}
	static GameObject Clone(string prefab) { return (GameObject)Object.Instantiate(Resources.Load(prefab), Vector3.zero, Quaternion.identity); }
	// a stand of the market that sells the item for 30
	static LorsavelStand Stand(string name, float x, int item)
	{
		LorsavelStand s = Place(Interactive(new GameObject(name)), x, 1.5f).AddComponent<LorsavelStand>();
		s.itemID = item;
		s.cost = 30;
		Host.Fill(s.gameObject);
		return s;
	}
	// a crew member who turns to face the player
	static GameObject Person(string name, float x, float floor, GameObject parent = null)
	{
		GameObject go = Place(Interactive(new GameObject(name)), x, floor, parent);
		go.AddComponent<npcTurnScript>().e = Host.Child(go, "e").transform;
		return go;
	}
	// a floor from x0 to x1 with its top at y, walled at both ends, on the walls' layer (that the player stands
	// on and is stopped by, but cannot drop through)
	static void Area(string name, float x0, float x1, float y)
	{
		// The floor box is as wide as the span and 1 high, centred half a unit below y so its top
		// is at y. The town's -260 to -183 gives a box 77 wide centred at -221.5.
		Solid(name, (x0 + x1) / 2, y - 0.5f, x1 - x0, 1);
		// Each wall is 1 wide, just outside its end, and 20 high about y+9. It reaches from 1
		// below the floor's top to 19 above it; the town's walls stand at -260.5 and -182.5.
		Solid(name + "Wall", x0 - 0.5f, y + 9, 1, 20);
		Solid(name + "Wall", x1 + 0.5f, y + 9, 1, 20);
	}
	static void Solid(string name, float x, float y, float width, float height)
	{
		GameObject go = new GameObject(name);
		go.layer = 23;
		go.AddComponent<BoxCollider>();
		go.transform.position = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(width, height, 4);
	}

	// the scripts that the scene holds on its screens and scenery: the dialogue box that types and its portrait
	// that blinks, the gear mod's wires, the stars scrolling past the ship, the parallax, the controller's cursor
	static void Scenery(GameScript game, SpawnerScript spawner)
	{
		game.menuTalking.AddComponent<MenuTalking>();
		game.talkingPortrait.transform.parent = game.menuTalking.transform;
		game.talkingPortrait.AddComponent<PortraitScript>();
		Host.Fill(game.menuTalking);
		AnimOffset wires = game.modWires.AddComponent<AnimOffset>();
		wires.isMod = true;
		wires.increment = 0.25f;
		Host.Fill(game.modWires);
		GameObject stars = new GameObject("stars");
		stars.transform.parent = spawner.ship.transform;
		stars.transform.position = new Vector3(0, 0, 10);
		stars.AddComponent<AnimOffset>().increment = 0.01f;
		GameObject parallax = new GameObject("parallax");
		parallax.AddComponent<ParallaxScript>();
		Host.Fill(parallax);
		new GameObject("controllerCursor").AddComponent<ControllerCursor>();
	}

	// the ship's stations that its tiles load and the stations that the ship shows as clones
	static void ShipPrefabs()
	{
		for (int i = 2100; i <= 2108; i++)
		{
			// These are npc2100 to npc2108, and only 2107 also gathers.
			GameObject npc = Interactive(Host.Prefab("npc/npc" + i));
			if (i == 2107) npc.AddComponent<GatherNPCScript>();
			Host.Fill(npc);
		}
		foreach (string clone in new[] { "npcPrism", "npcUltimate", "npcGearMod" }) Interactive(Host.Prefab(clone));
		Interactive(Host.Prefab("chaliceBook")).AddComponent<ChaliceBook>();
		GameObject quest = Interactive(Host.Prefab("npcQuest"));
		quest.AddComponent<QuestNPC>();
		Host.Fill(quest);
	}

	// the prefabs of both scenes' effects: the short-lived ones go after a second, Telvaren flies off
	static void Effects()
	{
		foreach (string fx in new[] { "clickBurst", "clickBurst2", "beam", "burst", "pclicky", "target", "ex1", "ex2", "ex3", "ex4", "ex5", "爆炸" })
			Host.Prefab(fx).AddComponent<DestroyScript>().wait = 1;
		Host.Prefab("telvaren").AddComponent<Telvaren>();
	}

	// the prefabs that entering the game loads
	public static void Prefabs()
	{
		ShipPrefabs();
		GameObject player = Host.Prefab("player");
		player.layer = 8;
		player.AddComponent<BoxCollider>();
		PlayerScript script = player.AddComponent<PlayerScript>();
		player.AddComponent<NetworkPlayerN>();
		player.AddComponent<DustScript>();
		script.trigObj = Host.Child(player, "trigObj");
		script.trigObj.AddComponent<BoxCollider>().isTrigger = true;
		script.trigObj.AddComponent<PlayerTrigger>().player = player;
		script.e = Host.Child(player, "e");
		PlayerAppearance look = script.e.AddComponent<PlayerAppearance>();
		look.player = player;
		look.reviveObj = Host.Child(script.e, "revive");
		// Put on layer 12, the same layer that Interactive gives the objects used with Up.
		look.reviveObj.layer = 12;
		look.reviveObj.AddComponent<BoxCollider>().isTrigger = true;
		look.reviveObj.AddComponent<ReviveScript>().player = player;
		look.reviveObj.SetActive(false);
		DroidManager droids = Host.Child(player, "DM").AddComponent<DroidManager>();
		for (int i = 0; i < 6; i++)
		{
			droids.droid[i] = Host.Child(player, "droid" + i);
			droids.droid[i].SetActive(false);
			droids.droid[i].AddComponent<BoxCollider>().isTrigger = true;
			DroidScript d = droids.droid[i].AddComponent<DroidScript>();
			d.id = i;
			d.player = player.transform;
			droids.droidHead[i] = Host.Child(droids.droid[i], "head");
			droids.droidBody[i] = Host.Child(droids.droid[i], "body");
		}
		Host.Fill(player);
		// the effects the prefab holds hidden until the code shows them; the attack cubes are triggers with AttackCube
		foreach (GameObject fx in new[] { script.attackCube, script.attackCube2, script.attackCube3, script.levelup, script.levelup2, script.frostObj, script.burnObj, script.poisonObj, script.bubbleShield, script.prismShield, script.swiftness, script.berserk, script.enhance, script.mechanic, script.trickster, script.megaslash, script.photonBlades, script.particleTriple })
			fx.SetActive(false);
		foreach (GameObject cube in new[] { script.attackCube, script.attackCube2, script.attackCube3 })
		{
			cube.transform.localScale = new Vector3(4, 2, 1);
			cube.AddComponent<BoxCollider>().isTrigger = true;
			cube.AddComponent<AttackCube>();
			Host.Fill(cube);
		}

		foreach (string txt in new[] { "txt", "txt2", "txt3", "txt4", "txt5", "txtError", "txtF", "txtRelic" }) Prefab<TxtScript>(txt);
		// loot and exp orbs fall and lie on the floor (a solid box beside the trigger that draws them to the player:
		// loot's reaches 5 around it)
		foreach (string item in new[] { "i", "i2", "i3" })
		{
			ItemScript loot = Prefab<ItemScript>(item);
			// At this point Prefab's trigger is the loot's only collider. The solid box is added
			// after it so that the box keeps its own size.
			Host.Size(loot.GetComponent<Collider>(), new Vector3(10, 10, 1));
			loot.gameObject.AddComponent<BoxCollider>();
			loot.localItem = item == "i3";
			loot.back.AddComponent<AnimIcon>();
		}
		// exp/expN is worth worth[N]: exp0 gives 1, exp7 gives 1000.
		int[] worth = { 1, 5, 10, 15, 20, 60, 250, 1000 };
		for (int i = 0; i < worth.Length; i++)
		{
			EXPScript orb = Prefab<EXPScript>("exp/exp" + i);
			orb.gameObject.AddComponent<BoxCollider>();
			orb.exp = worth[i];
			orb.gameObject.layer = 21;
		}
		CombatPrefabs();
		DistrictPrefabs();
	}

	// the shots and gadgets of the player's weapons and chips; the enemies, their shots and hazards
	static void CombatPrefabs()
	{
		// the player's shots, on the layer that the Atalanta eye looks for (guns' and cannons' it speeds up); the
		// mega weapon's (496) primes the worm bosses that it hits
		for (int id = 400; id < 600; id++)
		{
			Projectile shot = Shot("proj/shot" + id);
			// Ids 400 to 499 are the guns' and cannons' shots, and 500 to 599 are not. Only 496 is
			// mega.
			shot.gunorcannon = id < 500;
			shot.isMega = id == 496;
		}
		foreach (string path in new[] { "proj/shot900", "proj/lightning", "proj/blaze", "proj/runelance", "proj/excalibur", "proj/ringaboltp", "proj/shock", "proj/gadgetShot", "spec/silversh", "spec/pyreh", "spec/copterP", "spec/magemashP", "spec/inferno", "spec/atma", "spec/cerberus", "spec/coldsnap", "spec/devilsbane", "spec/doom", "spec/firestorm", "spec/fractured", "spec/hyper", "spec/king1", "spec/king2", "spec/lost", "spec/messenger", "spec/stormbringer", "spec/trigoddess", "spec/valflame" })
			Shot(path);
		// the gadgets: the plasma ball and its blast, the turrets, the copter, the gadget, the Atalanta eye,
		// the force's push and the mage mash totem
		Prefab<PlasmaGadget>("proj/plasma");
		Prefab<PlasmaExplode>("proj/explode").transform.localScale = new Vector3(4, 4, 1);
		Prefab<TurretScript>("proj/turret");
		Prefab<TurretScript>("spec/silver").isSilver = true;
		Prefab<TurretScript>("spec/pyre").isPyre = true;
		TurretScript copter = Prefab<TurretScript>("proj/copter");
		copter.isCopter = true;
		copter.gameObject.AddComponent<Rigidbody>().useGravity = false;
		Host.Fill(copter.gameObject.AddComponent<Copter>().gameObject);
		Prefab<GadgetScript>("proj/gadget");
		Prefab<AtalantaEye>("proj/eye").transform.localScale = new Vector3(4, 4, 1);
		Prefab<Force>("spec/force").transform.localScale = new Vector3(6, 6, 1);
		Prefab<MageMash>("spec/magemash").transform.localScale = new Vector3(6, 6, 1);
		// the ward heals, the bubble and the prism shield the players they reach
		string[][] wards = { new[] { "proj/ward", "WardHeal" }, new[] { "proj/bubble", "Bubble2" }, new[] { "proj/prism", "Prism2" } };
		foreach (string[] w in wards)
		{
			WardScript ward = Prefab<WardScript>(w[0]);
			ward.transform.localScale = new Vector3(8, 8, 1);
			ward.message = w[1];
			// Only the ward's heal is not networked; the bubble and the prism are.
			ward.networked = w[1] != "WardHeal";
		}

		// the enemies' shots and hazards hurt the player they touch, some with frost, burn or poison
		foreach (string path in new[] { "proj/pirateproj", "proj/golem" }) EnemyShot(path, 2);
		foreach (string path in new[] { "proj/overseerP", "proj/lennyProj", "proj/demonProj" }) EnemyShot(path, 5);
		Projectile treant = EnemyShot("proj/treantProj", 4);
		treant.treant = true;
		treant.GetComponent<DamageScript>().frost = 20;
		foreach (string path in new[] { "proj/meteorite", "proj/meteor", "proj/meteor2" }) EnemyShot(path, 2).GetComponent<DamageScript>().burn = 2;
		EnemyShot("proj/gromegg", 1).GetComponent<DamageScript>().poison = 2;
		DestroyScript swords = Prefab<DestroyScript>("proj/lennyS");
		swords.wait = 1;
		swords.transform.localScale = new Vector3(10, 4, 1);
		swords.gameObject.AddComponent<DamageScript>().damage = 5;
		Prefab<DemonSword>("haz/demonsword").gameObject.AddComponent<DamageScript>().damage = 5;

		// the enemies that districts, events and bosses spawn: the ids that quests count, and their touch's
		// damage (one more than a fifth of the level that each script gives itself); those that let a target go 40 away
		// notice it within 30
		Hurt(Enemy<FireSlime>("fireSlime", 36, 2)).burn = 2;
		Hurt(Enemy<Lavablob>("lavablob", 35, 3, true)).burn = 2;
		Enemy<Ancient>("ancient", 21, 2, false, 60);
		Enemy<seedScript>("seed", 31, 1);
		Enemy<GlibglobScript>("glibglob", 12, 1, true);
		GrompulusScript grompulus = Enemy<GrompulusScript>("grompulus", 7, 1, false, 60);
		// Both eggs are the same prefab.
		grompulus.egg = grompulus.egg1 = (GameObject)Resources.Load("proj/gromegg");
		Enemy<Tyrannog>("tyrannog", 22, 1).meteor = (GameObject)Resources.Load("proj/meteor");
		Enemy<TreantScript>("treant", 32, 4, false, 60).particless.SetActive(false);
		Enemy<GlitterBug>("glitterbug", 27, 1, true);
		Enemy<Pirate>("pirate", 29, 2, true);
		Enemy<GolemScript>("golem", 24, 2);
		// the plague beast flies through walls, as the worms do, from where it comes to the player
		PlagueBeast plague = Enemy<PlagueBeast>("plagueBeast", 28, 2, true);
		plague.GetComponent<BoxCollider>().isTrigger = true;
		Hurt(plague).poison = 3;
		foreach (GameObject fx in plague.particles) fx.SetActive(false);
		foreach (GameObject fx in Enemy<DemonScript>("demon", 30, 5, true, 200).particle) fx.SetActive(false);
		Enemy<LennyBoss>("lennyBoss", 40, 5, true, 200);
		Enemy<OverseerScript>("overseer", 41, 5, true, 200);
		// Id 0, like the minions below; isCelestial is set on top of the glitterbug script.
		Enemy<GlitterBug>("celestial", 0, 1, true, 400).isCelestial = true;
		foreach (string worm in new[] { "destroyerTrue", "destroyer", "millipede", "ancientWorm" }) Worm(worm);
		Worm("lavadragon").isLava = true;
		// the arena's and the events' bosses and the summoned ones, whose own scripts the tree lacks, on the
		// nearest it holds: the scarab charges as the golem, the bully throws as the treant, the hivemind
		// watches as the overseer, the slivers and ice worms dart as lava blobs
		Enemy<GolemScript>("scarab", 16, 2);
		TreantScript bully = Enemy<TreantScript>("bully", 19, 4);
		bully.isShroomy = true;
		bully.particless.SetActive(false);
		Enemy<OverseerScript>("hivemind", 11, 5, true, 200);
		foreach (string minion in new[] { "demonsliver", "iceWorm" }) Enemy<Lavablob>(minion, 0, 3, true);
	}

	// a shot of the player's: a projectile on the layer that the Atalanta eye looks for
	static Projectile Shot(string path)
	{
		Projectile p = Prefab<Projectile>(path);
		p.gameObject.layer = 18;
		p.speed = 30;
		p.deathTimer = 1;
		return p;
	}

	// an enemy's shot: a projectile that flies at the player and hurts the one it touches
	static Projectile EnemyShot(string path, int damage)
	{
		Projectile p = Prefab<Projectile>(path);
		p.isEnemy = true;
		p.speed = 20;
		p.deathTimer = 2;
		p.gameObject.AddComponent<DamageScript>().damage = damage;
		return p;
	}

	// an enemy at e/<name>: its script on a body of the enemies' layer that stands on floors (or flies), the
	// id that quests count, a trigger child whose TriggerScript hands it the players that come near, and a
	// trigger child as big as the body that hurts the player it touches
	static T Enemy<T>(string name, int id, int damage, bool flies = false, float reach = 80) where T : EnemyScript
	{
		GameObject go = Host.Prefab("e/" + name);
		go.layer = 9;
		go.AddComponent<BoxCollider>();
		go.AddComponent<Rigidbody>().useGravity = !flies;
		go.AddComponent<NetworkR2>();
		T enemy = go.AddComponent<T>();
		enemy.enemyID = id;
		Reach(go, reach);
		GameObject hurt = Host.Child(go, "hurt");
		hurt.AddComponent<BoxCollider>().isTrigger = true;
		hurt.AddComponent<DamageScript>().damage = damage;
		Host.Fill(go);
		// Cleared after Fill, so the enemy starts with no target whatever Fill set.
		enemy.target = null;
		return enemy;
	}
	/// <summary>
	/// Needs an enemy made by Enemy, which gave it the "hurt" child and that child's DamageScript.
	/// </summary>
	static DamageScript Hurt(EnemyScript enemy) { return Host.Get<DamageScript>(enemy.transform.FindChild("hurt").gameObject); }
	static void Reach(GameObject go, float reach)
	{
		GameObject trigger = Host.Child(go, "trigger");
		// The trigger's size is local, so the body's own scale multiplies it. The default reach is
		// 80.
		trigger.transform.localScale = new Vector3(reach, reach, 1);
		trigger.AddComponent<BoxCollider>().isTrigger = true;
		trigger.AddComponent<TriggerScript>().parent = go;
	}

	// a worm at e/<name>: the head and nine parts, each following the one before and handing its hits to the
	// head; they fly through the ground, on the enemies' layer, and hurt the player they touch
	static DestroyerTrue Worm(string name)
	{
		GameObject head = Host.Prefab("e/" + name);
		DestroyerTrue worm = WormPart(head);
		worm.isMainHead = true;
		// Index 0 stays empty, since the head is not in the array. Part 1 follows the head, and
		// every later part follows the part before it: part 5 follows part 4.
		worm.wormPart = new GameObject[10];
		for (int i = 1; i < 10; i++)
		{
			worm.wormPart[i] = Host.Child(head, "part" + i);
			DestroyerTrue part = WormPart(worm.wormPart[i]);
			part.parent = i == 1 ? head : worm.wormPart[i - 1];
			part.mainHead = head;
		}
		// the head four across, its parts with it, and its reach 200 across
		head.transform.localScale = new Vector3(4, 4, 1);
		Reach(head, 50);
		Host.Fill(head);
		// Cleared after Fill, so the head follows nothing; only its parts follow the one before
		// them.
		worm.parent = null;
		return worm;
	}
	static DestroyerTrue WormPart(GameObject go)
	{
		go.layer = 9;
		go.AddComponent<BoxCollider>().isTrigger = true;
		// Kinematic, so physics forces and gravity do not move the parts. As triggers, they pass
		// through the ground.
		go.AddComponent<Rigidbody>().isKinematic = true;
		go.AddComponent<DamageScript>().damage = 5;
		return go.AddComponent<DestroyerTrue>();
	}

	// the district that SpawnerScript builds: chunks 128 wide and 64 high about their place (turned upside down),
	// the entrance at their left and the exit at their right, 23 wide; the ground of each 8.7 below its middle,
	// under where the player lands (242, -2); everything at z 0
	static void DistrictPrefabs()
	{
		// Both turns are half turns, which Part relies on: a half turn applied twice is no turn at
		// all.
		Quaternion chunkTurn = Quaternion.Euler(0, 180, 180), exitTurn = Quaternion.Euler(0, 0, 180);
		GameObject chunk = Host.Prefab("z/chunk");
		ChunkScript content = chunk.AddComponent<ChunkScript>();
		// the ground, with a gap down to the chunk below that a plug closes where there is none; the top and the walls
		// that close the other sides with no chunk beyond (above, right, left)
		Floor(chunk, chunkTurn, "ground", -28, -8.7f, 72).AddComponent<GroundScript>().isBG = true;
		Floor(chunk, chunkTurn, "ground2", 44, -8.7f, 40);
		// side holds the pieces by index: 0 is the top, 1 the wall at x 64, 2 the plug, 3 the wall
		// at -64.
		content.side[2] = Floor(chunk, chunkTurn, "plug", 16, -8.7f, 16);
		content.side[0] = Floor(chunk, chunkTurn, "top", 0, 32, 128, true);
		// The walls are 64 high about y 0, so they run from -32 up to the top at 32.
		content.side[1] = Wall(chunk, chunkTurn, 64, 0, 1, 64);
		content.side[3] = Wall(chunk, chunkTurn, -64, 0, 1, 64);
		// platforms (x, y, width), each a jump above the one below, that climb towards the ground of the chunk above; the
		// spots of the chunk's stands or enemy and feature on the right of its ground, and of its objective
		float[] plat = { -22, -0.7f, 20, 0, 7.3f, 30, 22, 15.3f, 20 };
		for (int i = 0; i < plat.Length; i += 3)
			Floor(chunk, chunkTurn, "platform", plat[i], plat[i + 1], plat[i + 2]).AddComponent<PlatformScript>().isBig = plat[i + 2] > 20;
		// Spots 0 to 2 stand on ground2 at x 36, 46 and 56, and spot 3 at -20. All are at -7.7,
		// one above the ground's top.
		for (int i = 0; i < 4; i++) content.spot[i] = Part(chunk, chunkTurn, "spot" + i, i < 3 ? 36 + i * 10 : -20, -7.7f);
		Host.Fill(chunk);
		// The entrance's wall at -11.5 closes its left end. exitTurn mirrors x, so once the exit
		// is turned, its wall is back at 11.5 and closes its right end.
		Side("z/entrance", Quaternion.identity, -11.5f);
		Side("z/exit", exitTurn, 11.5f);
		foreach (string blank in new[] { "z/midChunk0", "z/midChunk1", "obj/babyStand" }) Host.Prefab(blank);
		// the district's portal: its appearance the first child, that the RPCs set
		GameObject portal = Host.Prefab("portal");
		Interactive(portal).AddComponent<PortalScript>();
		Host.Child(portal, "ua").AddComponent<PortalAppearance>().portal = portal;
		Host.Fill(portal);

		// what the platforms and grounds place: ore, trees, plants and bug nests (on the layer that droids harvest,
		// named by id), vines with the gas they let out, stands, houses and folk of each biome
		Obj("obj/ore", 0);
		Obj("obj/dunebugHive", 150);
		GameObject gas = Thing<VineGasScript>("haz/gas", 0, 2).gameObject;
		// the gas poisons the player it reaches
		DamageScript fumes = gas.AddComponent<DamageScript>();
		// The gas deals no damage of its own; it hurts only by poison.
		fumes.damage = 0;
		fumes.poison = 1;
		for (int b = 0; b <= 12; b++)
		{
			// The ids repeat over the 13 biomes. Trees get 50 to 56 (tree7 is 50 again), plants
			// 100 to 102 (plant9 is 100).
			Obj("obj/tree" + b, 50 + b % 7);
			Obj("obj/plant" + b, 100 + b % 3);
			GameObject vine = Host.Prefab("haz/haz" + b);
			VineScript v = vine.AddComponent<VineScript>();
			v.haz = gas;
			v.sliver = (GameObject)Resources.Load("e/demonsliver");
			v.vineBase = Host.Child(vine, "base");
			Touch(v.vineBase, 0, 3);
			v.vineBase.AddComponent<VineBaseScript>().p = vine;
			Host.Fill(vine);
			Host.Prefab("npc/house" + b);
			GameObject folk = Host.Prefab("npc/npc" + b);
			folk.AddComponent<npcTurnScript>().e = Host.Child(folk, "e").transform;
		}
		string[] stands = { "npc/itemStand", "npc/itemStand2", "npc/chipStand", "npc/chipStand2" };
		for (int i = 0; i < stands.Length; i++)
		{
			ItemStandScript stand = Thing<ItemStandScript>(stands[i], 12, 4);
			// The odd entries (itemStand2, chipStand2) are the advanced stands, and the last two
			// sell chips.
			stand.isAdvanced = i % 2 == 1;
			stand.isChipStand = i > 1;
			stand.hover.SetActive(false);
		}
		// what the chunks place: objectives, relics, gear chalices, ancient buildings, plague stands
		for (int i = 1; i <= 3; i++) Thing<ObjectiveScript>("objective" + i, 12, 4);
		Thing<RelicScript>("obj/relic", 0, 3).shine.SetActive(false);
		Thing<GearChalice>("obj/gearChalice", 0, 3).txtDood = (GameObject)Resources.Load("txt");
		Thing<AncientBuilding>("obj/ancientBuilding", 0, 6);
		Thing<PlagueStand>("obj/plagueStand", 0, 4);
	}

	// a part of a district prefab that the spawner places turned so (a half turn): at (x, y) from its place, at z 0
	static GameObject Part(GameObject prefab, Quaternion turn, string name, float x, float y)
	{
		GameObject go = Host.Child(prefab, name);
		// The offset is turned by the same half turn that the prefab gets, and a half turn undoes
		// itself. Once the prefab is turned, the part is back at (x, y, -5) from its place. With
		// the chunks' turn, the ground's (-28, -8.7) is stored as (-28, 8.7, 5).
		go.transform.localPosition = turn * new Vector3(x, y, -5);
		return go;
	}

	// a floor so wide, its top at (x, y): a mesh facing up that the player stands on and jumps up through, on the
	// walls' layer (23) or, a platform, on the platforms' (11) that the player drops through; or facing down, that
	// stops what comes from below and lets in what falls from above
	static GameObject Floor(GameObject prefab, Quaternion turn, string name, float x, float y, float width, bool down = false)
	{
		GameObject go = Part(prefab, turn, name, x, y);
		// The name decides the layer: only a part named "platform" goes on 11.
		go.layer = name == "platform" ? 11 : 23;
		// The quad is 1 by 1 in local x and z, so this scale makes it width across and 2 deep.
		go.transform.localScale = new Vector3(width, 1, 2);
		Mesh quad = new Mesh();
		quad.vertices = new[] { new Vector3(-0.5f, 0, -0.5f), new Vector3(-0.5f, 0, 0.5f), new Vector3(0.5f, 0, 0.5f), new Vector3(0.5f, 0, -0.5f) };
		// The winding decides which side of the quad is its face. Under Unity's clockwise
		// front-face rule, 0,1,2 faces local +y. When the prefab's turn sends local up to world
		// down, as the chunks' half turn does, the reversed winding keeps the face pointing up in
		// the world. Setting down flips it once more, so the chunk's top faces down.
		quad.triangles = (turn * Vector3.up).y > 0 != down ? new[] { 0, 1, 2, 0, 2, 3 } : new[] { 0, 2, 1, 0, 3, 2 };
		go.AddComponent<MeshCollider>().sharedMesh = quad;
		return go;
	}

	// a solid wall so wide and high about (x, y)
	static GameObject Wall(GameObject prefab, Quaternion turn, float x, float y, float width, float high)
	{
		GameObject go = Part(prefab, turn, "wall", x, y);
		go.layer = 23;
		go.transform.localScale = new Vector3(width, high, 2);
		go.AddComponent<BoxCollider>();
		return go;
	}

	// the entrance or the exit: EntranceScript with its spots (the exit's hold the portals) on a floor as high as the
	// chunks' ground, walled at the district's end
	static void Side(string path, Quaternion turn, float end)
	{
		GameObject go = Host.Prefab(path);
		EntranceScript side = go.AddComponent<EntranceScript>();
		Floor(go, turn, "floor", 0, -8.7f, 23);
		Wall(go, turn, end, 0, 1, 64);
		// The four spots fall at x -7.5, -2.5, 2.5 and 7.5, inside the 23-wide floor (-11.5 to
		// 11.5) and on its top.
		for (int i = 0; i < 4; i++) side.spawnSpot[i] = Part(go, turn, "spot" + i, i * 5 - 7.5f, -8.7f);
		Host.Fill(go);
	}

	// a world object's prefab with its script and a trigger box 2 wide and so high about its place, on the layer
	static T Thing<T>(string path, int layer, float high) where T : MonoBehaviour
	{
		T script = Prefab<T>(path);
		Touch(script.gameObject, layer, high);
		return script;
	}
	static void Obj(string path, int id)
	{
		ObjectScript o = Thing<ObjectScript>(path, 10, 3);
		o.id = id;
		o.hover.SetActive(false);
	}
	static void Touch(GameObject go, int layer, float high)
	{
		go.layer = layer;
		go.transform.localScale = new Vector3(2, high, 2);
		// An object that already has a collider keeps it, and only its layer and scale change. On
		// a Prefab<T> object, that collider is the trigger it came with.
		if (Host.Get<Collider>(go) == null) go.AddComponent<BoxCollider>().isTrigger = true;
	}

	// a prefab at the path with the script on it, filled as the inspector would
	public static T Prefab<T>(string path) where T : MonoBehaviour
	{
		GameObject go = Host.Prefab(path);
		// Every Prefab<T> object starts with a trigger box, which Touch and the loot's resizing
		// work on. Enemies come from Host.Prefab instead and get a solid box.
		go.AddComponent<BoxCollider>().isTrigger = true;
		T script = go.AddComponent<T>();
		Host.Fill(go);
		return script;
	}

	// the clickable object that the scene holds with that name (and, when given, tag and layer) and shows, or
	// also hides when asked; null where there is none
	public static GameObject Button(string name, string tag = null, int layer = -1, bool hidden = false)
	{
		foreach (GameObject g in Host.Objects())
			if (g.name == name && (hidden || g.activeInHierarchy) && Host.Get<Collider>(g) != null && (tag == null || g.tag == tag) && (layer < 0 || g.layer == layer)) return g;
		return null;
	}
}
