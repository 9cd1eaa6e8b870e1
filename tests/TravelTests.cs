// G23-G26: planets, travel, districts and the ship.
using System.Linq;
using UnityEngine;
using Xunit;

public class TravelTests : GameTest
{
	/// <summary>
	/// Looked up on every read rather than cached, so after a scene reload it returns the spawner
	/// on whatever main camera the new scene holds.
	/// </summary>
	static SpawnerScript Spawner { get { return (SpawnerScript)Camera.main.GetComponent("SpawnerScript"); } }
	/// <summary>
	/// Tiles and Walls are separate ChunkWorld components on two objects; the G26 tests compare
	/// tiles by grid plus gridSpecial, and walls by grid alone.
	/// </summary>
	static ChunkWorld Tiles { get { return Game.chunkWorldObj.GetComponent<ChunkWorld>(); } }
	static ChunkWorld Walls { get { return Game.WallManager.GetComponent<ChunkWorld>(); } }
	/// <summary>
	/// The scout console is found by its clone name; using it opens the planet menu that the G23
	/// tests click through.
	/// </summary>
	static GameObject Scout { get { return Host.Find("npc2105(Clone)"); } }

	// the ship's portal, that shows the next planet
	static PortalScript Ship() { return Host.Get<PortalScript>(Host.Find("portal")); }

	// ready at the ship's portal: the mission starts and the player is beamed down into the district, where it lands
	static void Launch(PortalScript portal)
	{
		// A wait of 4 is longer than the 3 after which G24 finds the player in the district, so
		// callers read the district after the landing.
		Use(portal.gameObject);
		Host.Wait(4);
	}

	// a step to the right (to the next door or keeper in the town and the market), then Up
	static void WalkRightAndUse()
	{
		// The wait after the half-second hold lets the player come to rest before Up uses the door
		// or keeper it stands at.
		Hold("Right", 0.5f);
		Host.Wait(1);
		Tap("Up");
	}

	// the mouse at a point of the ship in build mode, then a click there
	static void Hover(float x, float y, int button)
	{
		// A Step after the move and another after the button: the game sees the new mouse position
		// before the click, and the click is handled before the next call.
		Host.Mouse(x, y);
		Host.Step();
		Host.MouseButton(button);
		Host.Step();
	}

	/// <summary>
	/// Takes the newest error text, since Last returns the latest match; Enumerable.Last throws if
	/// no error object was ever made.
	/// </summary>
	static string ErrorShown()
	{
		return Host.instantiated.Last(g => g.name == "txtError(Clone)").GetComponent<TxtScript>().text[0].text;
	}

	// a clone of the district's prefabs under obj/ (ore, trees, plants, bug nests) or npc/ (stands, houses, npcs)
	static bool FromObj(string name) { return new[] { "ore", "tree", "plant", "dunebugHive" }.Any(name.StartsWith); }
	static bool FromNpc(string name) { return new[] { "itemStand", "house", "npc" }.Any(name.StartsWith); }

	static string Info(GameObject portal) { return Text(portal.GetComponent<PortalScript>().infoText); }

	[Fact]
	public void G23_the_scout_console_sends_the_portal_to_the_planet_picked()
	{
		// Picking planet 2 sets the shown name at once, but nextBiome and the portal's sign change
		// only after the teleport button.
		NewCharacter();
		PortalScript portal = Ship();
		Use(Scout);
		Assert.True(Game.menuPlanets.activeSelf);
		Assert.Equal("传送门使用：无限", Text(Game.txtPortalUses));
		Click("2", "planet", 16);
		Assert.Equal("空荡洞窟", Text(Game.txtPlanetName));
		Click("bPlanetTele");
		Assert.False(Game.menuPlanets.activeSelf);
		Assert.Equal(2, GameScript.nextBiome);
		Assert.Equal("sign/sign2", Shown(portal.graphic));
	}

	[Fact]
	public void G23_planet_12_needs_portal_uses_and_a_challenge_level_needs_credits()
	{
		// After one challenge press GetCredits is 0, so the first challenge level takes all the
		// credits loaded here, and the second press is refused with the level left at 1.
		SavedCharacter(0, 0, 0, 44, 1, 1, 52, 5000);
		PortalScript portal = Ship();
		Use(Scout);
		Click("12", "planet", 16);
		Assert.Equal("荒凉峡谷", Text(Game.txtPlanetName));
		Click("bChallenge");
		Assert.Equal(1, GameScript.challengeLevel);
		Assert.Equal(0, Game.GetCredits());
		Assert.Equal("挑战等级2", Text(Game.txtChallengeLevel));
		Click("bChallenge");
		Assert.Equal("资金不足！", ErrorShown());
		Assert.Equal(1, GameScript.challengeLevel);
		Assert.Equal("挑战等级1", Text(portal.txtChallengeLevel));

		// After the first bag item is used, the menu shows 3 portal uses for planet 12;
		// teleporting there spends one, and the saved pref portalUses12 reads 2.
		Tap("Cancel");
		Tap("UseItem1");
		Use(Scout);
		Click("12", "planet", 16);
		Assert.Equal("传送门使用：3", Text(Game.txtPortalUses));
		Assert.Equal("禁忌竞技场 敌人等级20", Game.itemName.text + " " + Game.itemLevel.text);
		Click("bPlanetTele");
		Assert.Equal(12, GameScript.nextBiome);
		Assert.Equal(2, Pref("portalUses12"));
	}

	[Fact]
	public void G24_ready_at_the_ship_portal_starts_the_mission()
	{
		NewCharacter();
		// beamed is true as soon as the portal is used and false again after the 3-second landing,
		// when the ship is hidden and the district is level 1.
		Use(Ship().gameObject);
		Assert.True(PlayerScript.beamed);
		Host.Wait(3);
		Assert.True(GameScript.inInstance);
		Assert.Equal(1, GameScript.districtLevel);
		Assert.False(Spawner.ship.activeSelf);
		Assert.False(PlayerScript.beamed);
		Assert.InRange(MenuScript.player.transform.position.x, 240, 244);
		Assert.Equal(new[] { "port0", "port1", "port2" }, GameScript.endPortal.Take(3).Select(p => p.name));
	}

	[Fact]
	public void G24_the_mission_waits_for_every_player_and_the_fuel_room_door_leads_back()
	{
		NewCharacter();
		PortalScript portal = Ship();
		// With a second player connected, one ready player is not enough: playersReady is 1 and
		// the ship stays up, and pressing Up takes the readiness back to 0.
		Host.Connect();
		Use(portal.gameObject);
		Host.Wait(1);
		Assert.Equal(1, MenuScript.playersReady);
		Assert.True(Spawner.ship.activeSelf);
		Tap("Up");
		Assert.Equal(0, MenuScript.playersReady);
		Assert.False(PlayerScript.beamed);

		// The ship door position is taken first; each trip below, to the fuel room through the
		// keeper and to the market, must end back at this exact point.
		Vector3 door = Host.Find("shipDoor").transform.position;
		Use(Host.Find("npc2108(Clone)"));
		Host.Wait(1);
		Assert.Equal(new Vector3(-221.5f, 9.5f, 0), MenuScript.player.transform.position);
		WalkRightAndUse();
		Assert.Equal(door, MenuScript.player.transform.position);
		Use(Host.Find("doorToMarket2"));
		Host.Wait(1);
		Assert.Equal(new Vector3(-284, 2, 0), MenuScript.player.transform.position);
		WalkRightAndUse();
		Assert.Equal(door, MenuScript.player.transform.position);
	}

	[Fact]
	public void G25_a_district_is_built_from_the_seed()
	{
		NewCharacter();
		Launch(Ship());
		// The names of everything made so far are snapshotted once, so each count below reads the
		// same list: 1 entrance, 5 chunks, 5 mid chunks and 1 exit.
		string[] made = Host.instantiated.Select(g => g.name).ToArray();
		Assert.Equal(1, made.Count(n => n == "entrance(Clone)"));
		Assert.Equal(5, made.Count(n => n == "chunk(Clone)"));
		Assert.Equal(5, made.Count(n => n.StartsWith("midChunk")));
		Assert.Equal(1, made.Count(n => n == "exit(Clone)"));
		Assert.Equal(-8.2f, MenuScript.player.transform.position.y, 2);
		Assert.Equal("bg/b0bg0", Shown(Spawner.bg[0]));
		Transform chunk = Host.Find("chunk(Clone)").transform;
		Assert.Equal("plat/p0s0", Shown(chunk.FindChild("platform").GetComponent<PlatformScript>().b));
		Assert.Equal("z/z0bg0", Shown(chunk.FindChild("ground").GetComponent<GroundScript>().b));
		// three chunks hold an objective; each an enemy and a relic, gear chalice, ancient building or plague stand
		Assert.DoesNotContain(Host.errors, e => e.Contains("SetObjective"));
		// Distinct positions show the three objectives sit at three different places rather than
		// stacked on one.
		Assert.Equal(3, Placed("objective").Select(g => g.transform.position).Distinct().Count());
		Assert.Equal(5, Placed("glibglob").Length);
		// Relics 2 plus one each of the other three make 5, the same count as the glibglob placed
		// above.
		Assert.Equal(new[] { 2, 1, 1, 1 }, new[] { "relic", "gearChalice", "ancientBuilding", "plagueStand" }.Select(n => Placed(n).Length));
		Assert.Contains(Host.networkInstantiated, g => g.name == "矿物");
		Assert.Empty(Placed("itemStand"));
		Assert.InRange(SpawnerScript.hazards, 1, 10);
		Assert.All(GameScript.endPortal.Take(3), p => Assert.Contains(Info(p), new[] { "荒凉峡谷", "深邃丛林", "空荡洞窟" }));
	}

	// what the district's chunks, platforms and grounds placed, by a part of its name
	static GameObject[] Placed(string name) { return Host.networkInstantiated.Where(g => g && g.name.Contains(name)).ToArray(); }

	[Fact]
	public void G25_the_player_walks_the_district_from_where_it_lands_across_its_chunks()
	{
		NewCharacter();
		Launch(Ship());
		Host.Button("Left", true);
		Host.Wait(1);
		Host.Button("Left", false);
		// A 1-second hold to the left moves from the 240–244 landing to 236–238; 20 seconds to the
		// right carries the player into a later chunk.
		Assert.InRange(MenuScript.player.transform.position.x, 236, 238);
		Host.Button("Right", true);
		Host.Wait(20);
		Assert.InRange(MenuScript.player.transform.position.x, 364, 492);
		// The player's y plus 8.2 must be a whole multiple of 64: y = 55.8 gives (55.8 + 8.2) / 64
		// = 1, a ground one chunk level up.
		float ground = (MenuScript.player.transform.position.y + 8.2f) / 64;
		Assert.Equal(System.Math.Round(ground), ground, 2);
	}

	[Fact]
	public void G25_a_district_portal_clears_the_district_for_a_town_whose_ship_portal_leads_home()
	{
		NewCharacter();
		Launch(Ship());
		// Collected before the portal is used, so the check after the wait can tell that every
		// district object, ore, objective, relic and portal was destroyed.
		GameObject[] old = Host.instantiated.Concat(Host.networkInstantiated)
			.Where(g => g.name == "chunk(Clone)" || g.name == "矿物" || g.name.StartsWith("objective") || g.name == "relic(Clone)" || g.name.StartsWith("port")).ToArray();
		Use(Host.Find("port1"));
		// Read right after the use, before the town is built, so it can be compared with the biome
		// the town ends up on.
		int next = GameScript.nextBiome;
		Host.Wait(3);
		Assert.All(old, g => Assert.True(!g));
		Assert.Equal(2, GameScript.districtLevel);
		Assert.True(GameScript.isTown);
		Assert.Equal(next, SpawnerScript.curBiome);
		Assert.Single(Host.Objects(), g => g.name == "chunk(Clone)");
		// stands on the town's ground and platforms, and the chunk's chip and advanced stands
		GameObject[] stands = Placed("itemStand(Clone)");
		Assert.Contains(stands, g => g.transform.position.y == -6.7f);
		// Platform stands sit at 1.3, 9.3 or 17.3, 8 apart; rounding to one decimal keeps float
		// error from failing the match.
		Assert.Contains(stands, g => new[] { 1.3, 9.3, 17.3 }.Contains(System.Math.Round(g.transform.position.y, 1)));
		Assert.All(new[] { "chipStand(Clone)", "itemStand2(Clone)", "chipStand2(Clone)" }, n => Assert.Single(Placed(n)));
		Assert.Empty(Placed("objective"));
		Assert.Equal("回到船只处", Info(Host.Find("port3")));

		// The town's port3 returns to the ship: districtLevel goes back to 0 and the player lands
		// near x = 10.
		Use(Host.Find("port3"));
		Host.Wait(3);
		Assert.True(Spawner.ship.activeSelf);
		Assert.False(GameScript.inInstance);
		Assert.Equal(0, GameScript.districtLevel);
		Assert.InRange(MenuScript.player.transform.position.x, 9, 11);
	}

	// the town's portal back to the ship touched (not used) as the next district comes: it is of the town's planet
	[Fact]
	public void G25_a_district_that_comes_after_the_town_portal_to_the_ship_was_touched_is_of_the_towns_planet()
	{
		NewCharacter();
		Launch(Ship());
		Use(Host.Find("port1"));
		Host.Wait(3);
		int town = SpawnerScript.curBiome;
		// Reach only touches the portal; the reload is then sent as an RPC to all, so the next
		// district comes while port3 is merely touched. A town on biome 2 must give a background
		// named bg/b2bg0.
		Reach(Host.Find("port3"));
		MenuScript.player.GetComponent<NetworkView>().RPC("ReloadLevel", RPCMode.All);
		Host.Wait(3);
		Assert.False(GameScript.isTown);
		Assert.Equal(town, SpawnerScript.curBiome);
		Assert.Equal("bg/b" + town + "bg0", Shown(Spawner.bg[0]));
	}

	[Fact]
	public void G26_a_ship_built_is_the_same_after_a_save_and_a_new_game()
	{
		SavedCharacter(0, 0, 0, 2000, 2, 1, 2200, 2);
		Tap("UseItem1");
		// Cells map to 4 world units in x here: (30,30) fills tile [23,23] and (34,30) fills wall
		// [24,23].
		Hover(30, 30, 0);
		Tap("UseItem2");
		Hover(34, 30, 0);
		// A right click off the ship changes no cell; [13,13] staying 0 shows nothing was built
		// away from the two clicks.
		Hover(-10, -10, 1);
		Assert.Equal(2000, Tiles.grid[23, 23]);
		Assert.Equal(2200, Walls.grid[24, 23]);
		Assert.Equal(0, Tiles.grid[13, 13]);
		// Both grids are copied to arrays before saving, so the comparison after SaveAndContinue
		// is against the built state and not a live reference.
		int[] tiles = Tiles.grid.Cast<int>().Concat(Tiles.gridSpecial.Cast<int>()).ToArray(), walls = Walls.grid.Cast<int>().ToArray();

		// Build mode is left before saving.
		Tap("Cancel"); // out of build mode
		SaveAndContinue();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(tiles, Tiles.grid.Cast<int>().Concat(Tiles.gridSpecial.Cast<int>()));
		Assert.Equal(walls, Walls.grid.Cast<int>());
	}

	[Fact]
	public void G26_blocks_go_on_free_cells_of_the_ship_only_and_come_back_when_removed()
	{
		SavedCharacter(0, 0, 0, 2000, 1);
		Tap("UseItem1");
		Assert.True(GameScript.buildMode);
		Hover(-10, -10, 0);
		// The click at (-10,-10) places nothing; (31.5,28.7) lands in the same cell [23,23], and
		// using the single block loaded here ends build mode.
		Hover(31.5f, 28.7f, 0);
		Assert.Equal(2000, Tiles.grid[23, 23]);
		Assert.False(GameScript.buildMode);

		// B re-enters build mode. A right click clears the cell and sends an Init RPC whose first
		// array starts with 2000, the block coming back; a second right click on the now-empty
		// cell sends no second Init.
		Host.Key(KeyCode.B, true);
		Host.Step();
		Host.Key(KeyCode.B, false);
		Hover(30, 30, 1);
		Assert.Equal(0, Tiles.grid[23, 23]);
		Assert.Equal(2000, ((int[])Host.rpcs.Last(r => r.name == "Init").args[0])[0]);
		Hover(30, 30, 1);
		Assert.Equal(1, Host.rpcs.Count(r => r.name == "Init"));

		// Once the player is in a district, B leaves build mode off and shows the ship-only error.
		Launch(Ship());
		Host.Key(KeyCode.B, true);
		Host.Step();
		Assert.False(GameScript.buildMode);
		Assert.Equal("只能在飞船上建造！", ErrorShown());
	}
}
