/*
 * Drives the world objects of a district, its town and the ship through a running game. Each test
 * loads a character with NewCharacter or SavedCharacter, moves it with District or Town, finds
 * objects in Host.networkInstantiated by exact name, prefix or script, then acts by moving the
 * player onto them, hovering the mouse, tapping keys, or sending RPCs and messages. Checks read
 * game statics, UI text and the instantiations, sounds, errors and RPCs that Host records. Waits
 * between steps let timed effects such as objective bars, droid trips and drifting gas play out.
 * PlayerPrefs set before SavedCharacter feed gear experience into the loaded character.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// G30 droids, G32 objectives and the gear chalice, G33 shops, G34 relics, ancient buildings, vines and
// plague stands: the world objects that a district, its town or the ship holds
public class WorldTests : GameTest
{
	/// <summary>
	/// Read anew on each use, so it follows the player after every move.
	/// </summary>
	static Vector3 At { get { return MenuScript.player.transform.position; } }

	// what the district (or its town) placed: the objects so named, and the first with the script
	static GameObject[] Placed(string name) { return Host.networkInstantiated.Where(g => g && g.name == name).ToArray(); }
	static GameObject[] Objectives() { return Host.networkInstantiated.Where(g => g.name.StartsWith("objective")).ToArray(); }

	// the player walks up to the object (its droids follow), and the mouse is put on it
	static void Hover(GameObject o)
	{
		// The player is set 2 units to the right of the object, not on it, so touch effects are
		// not set off; the 2-second wait gives the hover time to register.
		MenuScript.player.transform.position = o.transform.position + new Vector3(2, 0, 0);
		Host.Mouse(o.transform.position.x, o.transform.position.y);
		Host.Wait(2);
	}

	// the player walks into the object
	static void Touch(MonoBehaviour o)
	{
		// Placing the player right on the object, then a short wait, lets the object's touch
		// response run.
		MenuScript.player.transform.position = o.transform.position;
		Host.Wait(0.2f);
	}

	// through the district's portal to its town
	static void Town()
	{
		// Needs a district first; port1 is the district portal that leads to the town, and 4
		// seconds lets the town finish building.
		District();
		Use(Host.Find("port1"));
		Host.Wait(4);
	}

	static GameObject Droid(int i) { return Game.droid[i]; }
	/// <summary>
	/// Dropped items are found by the i3 name prefix and given as the sprite each shows, so tests
	/// can compare item icons.
	/// </summary>
	static string[] Drops() { return Host.instantiated.Where(g => g && g.name.StartsWith("i3")).Select(g => Shown(g.GetComponent<ItemScript>().b)).ToArray(); }
	static string LastError() { return Host.instantiated.Last(g => g.name == "txtError(Clone)").GetComponent<TxtScript>().text[0].text; }

	[Fact]
	public void G30_the_ship_gatherer_fills_gather_storage()
	{
		NewCharacter();
		// Fifteen seconds on the ship lets the gatherer fill storage slot 0 with 2 of item 51
		// before the menu is opened.
		Host.Wait(15);
		Use(Host.Find("npc2107(Clone)"));
		Assert.True(Game.menuGather.activeSelf);
		Assert.Equal("i/i51", Shown(Game.gatherStorageIcon[0]));
		Assert.Equal("2", Game.txtQgatherStorage[0].text);
	}

	[Fact]
	public void G30_a_gatherer_upgrade_is_refused_without_credits()
	{
		NewCharacter();
		Use(Host.Find("npc2107(Clone)"));
		Click("1", "sd", 16);
		Assert.Equal("资金不足！", LastError());
		// A refused upgrade leaves the droid level at 0.
		Assert.Equal(0, GameScript.shipDroid[1]);
	}

	[Fact]
	public void G30_gatherer_upgrades_take_credits_up_to_level_5()
	{
		// The sd2 pref is set before loading, so ship droid 2 starts at 5. With 150 credits,
		// upgrading droid 1 leaves 50, a cost of 100; clicking droid 2 at level 5 leaves it at 5
		// and the credits at 50.
		PreviewLabs.PlayerPrefs.SetInt("sd2", 5);
		SavedCharacter(0, 0, 0, 52, 150);
		Use(Host.Find("npc2107(Clone)"));
		Click("1", "sd", 16);
		Assert.Equal(1, GameScript.shipDroid[1]);
		Assert.Equal("mat/sd1", Shown(Game.shipDroidIcon[1]));
		Assert.True(Game.shipDroidObj[1].activeSelf);
		Assert.Equal("50", Game.txtQ[0].text);
		Click("2", "sd", 16);
		Assert.Equal(5, GameScript.shipDroid[2]);
		Assert.Equal("50", Game.txtQ[0].text);
	}

	[Fact]
	public void G30_a_droid_harvests_the_ore_it_is_sent_to_and_idles_back()
	{
		SavedCharacter(0, 0, 42, 1000, 1);
		District();
		GameObject ore = Placed("矿物")[0];
		Hover(ore);
		Tap("Droid");
		Assert.True(Game.activated[0]);
		Host.Wait(3);
		Assert.Equal(3, Host.instantiated.Count(g => g.name == "i3(Clone)"));
		Assert.All(Drops(), d => Assert.Equal("i/i1", d));
		// A harvested ore is moved to (-100,-100) instead of being destroyed, after three drops of
		// item 1; 2 more seconds return the droid to idle.
		Assert.Equal(new Vector3(-100, -100, 0), ore.transform.position);
		Assert.Equal(1, Menuu.characterStat[5]);
		Host.Wait(2);
		Assert.False(Game.activated[0]);
	}

	[Fact]
	public void G30_droids_of_slots_42_to_44_are_shown_and_sent_only_to_a_hovered_object()
	{
		SavedCharacter(0, 0, 43, 1003, 1);
		Assert.False(Droid(0).activeSelf);
		Assert.True(Droid(1).activeSelf);
		Assert.Equal("droid/d3h", Shown(Droid(1).transform.FindChild("head").gameObject));
		District();
		// With nothing hovered, the droid key sends no droid; only after hovering a tree does the
		// droid go and bring back item 11.
		Tap("Droid");
		Assert.False(Game.activated[1]);
		Hover(Placed("树木")[0]);
		Tap("Droid");
		Assert.True(Game.activated[1]);
		Host.Wait(2);
		Assert.Contains("i/i11", Drops());
	}

	// both droids put in their slots through the inventory's clicks leave the player standing where it stood
	[Fact]
	public void G30_droids_put_in_their_slots_leave_the_player_where_it_stood()
	{
		// A fixed seed keeps the run repeatable; clicking 1 then 42, and 2 then 43, moves the two
		// bag droids into droid slots 42 and 43.
		Host.Seed(3);
		SavedCharacter(0, 0, 1, 1000, 1, 2, 1030, 1);
		Vector3 before = At;
		Tap("Inventory");
		foreach (int i in new[] { 1, 42, 2, 43 }) Click(i.ToString(), "Untagged", 16);
		Tap("Inventory");
		Host.Wait(2);
		Assert.True(Droid(0).activeSelf && Droid(1).activeSelf);
		Assert.Equal(before, At);
	}

	[Fact]
	public void G32_each_objective_of_a_district_completes_after_the_wait_and_the_third_completes_it()
	{
		NewCharacter();
		District();
		GameObject[] o = Objectives();
		Assert.Equal(3, o.Length);
		Use(o[0]);
		// While an objective is in use, the immobile bar shows; after 2.5 seconds it is done, its
		// collider is off, the district value is 7, and experience and an item 52 drop appear.
		Assert.True(Game.barImmobile.activeSelf);
		Assert.Equal(0, GameScript.objectivesComplete);
		Host.Wait(2.5f);
		Assert.False(Game.barImmobile.activeSelf);
		Assert.Equal("目标1/3", Text(Game.txtObjectives));
		Assert.False(o[0].GetComponent<Collider>().enabled);
		Assert.Equal(7, GameScript.cadetValue);
		Assert.Contains(Host.instantiated, g => g.name.StartsWith("exp"));
		Assert.Contains("i/i52", Drops());
		foreach (GameObject next in o.Skip(1))
		{
			Use(next);
			Host.Wait(2.5f);
		}
		Assert.Equal("目标3/3", Text(Game.txtObjectives));
		Assert.True(Game.menuObjectivesComplete.activeSelf);
	}

	[Fact]
	public void G32_objectives_count_once_each_and_the_third_shows_the_banner()
	{
		NewCharacter();
		District();
		GameObject[] o = Objectives();
		// Sending Complete twice to the same objective still counts 1, so completion is guarded
		// per objective; the banner comes only with the third and is gone within 3 seconds.
		o[0].SendMessage("Complete");
		o[0].SendMessage("Complete");
		Assert.Equal("目标1/3", Text(Game.txtObjectives));
		o[1].SendMessage("Complete");
		Assert.False(Game.menuObjectivesComplete.activeSelf);
		o[2].SendMessage("Complete");
		Assert.Equal("目标3/3", Text(Game.txtObjectives));
		Assert.True(Game.menuObjectivesComplete.activeSelf);
		Host.Wait(3);
		Assert.False(Game.menuObjectivesComplete.activeSelf);
	}

	[Fact]
	public void G32_the_gear_chalice_levels_the_weapon_and_the_droid()
	{
		// Weapon and droid both start 95 experience in, so the chalice's 20 levels each:
		// GEARSTAT[1] goes from 5 to 10, and the level-up sound plays twice.
		PreviewLabs.PlayerPrefs.SetInt("036exp", 95);
		PreviewLabs.PlayerPrefs.SetInt("042exp", 95);
		SavedCharacter(0, 0, 36, 730, 1, 42, 1000, 1);
		Assert.Equal(5, GameScript.GEARSTAT[1]);
		GameScript.cadetValue = 20;
		District();
		GearChalice c = Chalice("武器");
		int sounds = Host.sounds.Count;
		Touch(c);
		Assert.False(c.icon.activeSelf);
		Assert.Equal(10, GameScript.GEARSTAT[1]);
		Assert.Equal(2, Host.sounds.Skip(sounds).Count(s => s == "Au/invOpen"));
	}

	[Fact]
	public void G32_the_chalice_is_worth_the_district_and_shifts_its_gear_each_second()
	{
		PreviewLabs.PlayerPrefs.SetInt("037exp", 95);
		SavedCharacter(0, 0, 37, 735, 1);
		GameScript.cadetValue = 20;
		District();
		// Entering the district moves the 20 from cadetValue into the chalice, which reads +20 for
		// its gear and turns to the next gear after a second.
		Assert.Equal(0, GameScript.cadetValue);
		GearChalice c = Chalice("护盾");
		Assert.Equal("+20 护盾经验值", c.txtValue[0].text);
		Host.Wait(1);
		Assert.Equal("+20 头盔经验值", c.txtValue[0].text);
		Assert.Equal("expG/expG2", Shown(c.icon));
		Chalice("护盾");
		int vit = GameScript.GEARSTAT[0];
		Touch(c);
		// Touching the chalice while it shows the shield adds 7 to GEARSTAT[0]; 2 seconds later
		// the label cycles back to the shield.
		Assert.Equal(vit + 7, GameScript.GEARSTAT[0]);
		Host.Wait(2);
		Assert.Equal("+20 护盾经验值", c.txtValue[0].text);
	}

	[Fact]
	public void G33_buy_an_item_at_a_town_stand_for_credits()
	{
		SavedCharacter(0, 0, 0, 52, 500);
		Town();
		ItemStandScript s = Placed("itemStand(Clone)")[0].GetComponent<ItemStandScript>();
		Touch(s);
		Assert.True(s.hover.activeSelf);
		// The cost is read from the stand itself, so with 500 credits the check is 500 minus that
		// cost; the bought item is the last network object and shows the stand's icon.
		int cost = int.Parse(s.txtCost[0].text);
		string icon = Shown(s.icon);
		Tap("Up");
		Assert.Equal((500 - cost).ToString(), Game.txtQ[0].text);
		Assert.False(s.icon.activeSelf);
		GameObject bought = Host.networkInstantiated.Last();
		Assert.Equal("i(Clone)", bought.name);
		Assert.Equal(icon, Shown(bought.GetComponent<ItemScript>().b));
	}

	[Fact]
	public void G33_the_town_sells_chips_for_credits_and_advanced_stands_ask_trophies_and_badges()
	{
		SavedCharacter(0, 0, 0, 52, 9999);
		Town();
		Use(Placed("itemStand2(Clone)")[0]);
		// 9999 credits do not buy from the advanced stands: two errors, and the credits unchanged.
		// The chip stand charges credits, and its icon matches the chip sent in the last Chip RPC.
		Assert.Equal("买不起！", LastError());
		Use(Placed("chipStand2(Clone)")[0]);
		Assert.Equal("买不起！", LastError());
		Assert.Equal(2, Host.instantiated.Count(g => g.name == "txtError(Clone)"));
		Assert.Equal("9999", Game.txtQ[0].text);
		ItemStandScript chips = Placed("chipStand(Clone)")[0].GetComponent<ItemStandScript>();
		Use(chips.gameObject);
		Assert.Equal((9999 - int.Parse(chips.txtCost[0].text)).ToString(), Game.txtQ[0].text);
		Assert.Equal("cc/cc" + Host.rpcs.Last(r => r.name == "Chip").args[0], Shown(chips.icon));
	}

	// a client's game asks the server for an advanced stand's item (RequestN, as its Request sends it), and pays
	// when the server confirms: here the player, short of trophies and badges, was refused first
	[Fact]
	public void G33_a_client_pays_advanced_stands_in_trophies_and_badges()
	{
		SavedCharacter(0, 0, 0, 52, 9999, 1, 59, 9, 2, 49, 4);
		Town();
		foreach (string name in new[] { "itemStand2(Clone)", "chipStand2(Clone)" })
		{
			GameObject stand = Placed(name)[0];
			Use(stand);
			// RequestN is sent to the server for the local player after each use; after both
			// stands the credits stay 9999 while trophies and badges are at 0.
			stand.GetComponent<NetworkView>().RPC("RequestN", RPCMode.Server, Network.player);
			Assert.False(stand.GetComponent<ItemStandScript>().icon.activeSelf);
		}
		Assert.Equal("9999", Game.txtQ[0].text);
		Assert.Equal(0, Game.GetTrophies());
		Assert.Equal(0, Game.GetBadges());
	}

	// what a friend buys at a stand is of a tier drawn as the host's purchase draws it
	[Fact]
	public void G33_a_clients_item_from_a_stand_has_a_random_tier()
	{
		NewCharacter();
		Town();
		NetworkPlayer friend = Host.Connect();
		// The seed is set after the friend connects and before the request, so the drawn tier is
		// repeatable: the Init array's fourth value is 2, and Success goes only to that friend.
		Host.Seed(14);
		Placed("itemStand(Clone)")[0].GetComponent<NetworkView>().RPC("RequestN", RPCMode.Server, friend);
		Assert.Equal(2, ((int[])Host.rpcs.Last(r => r.name == "Init").args[0])[3]);
		Assert.Contains(Host.rpcs, r => r.name == "Success" && r.mode == "player " + friend);
	}

	[Fact]
	public void G33_stands_refuse_without_their_currency()
	{
		SavedCharacter(0, 0, 0, 52, 9999);
		// Both market stands refuse when their own currency is missing, even with 9999 credits,
		// and make no item.
		Use(Host.Find("lorsavelStand"));
		Assert.Equal("世界碎片不足！", LastError());
		Use(Host.Find("buildStand"));
		Assert.Equal("金属废料不足！", LastError());
		Assert.Equal("9999", Game.txtQ[0].text);
		Assert.DoesNotContain(Host.networkInstantiated, g => g.name == "i(Clone)");
	}

	// the market's stands of world fragments (item 51) and of scrap (57): what they sell goes into the bag
	[Fact]
	public void G33_lorsavel_and_the_build_stand_sell_into_the_bag_and_stay_open()
	{
		SavedCharacter(0, 0, 0, 51, 100, 1, 57, 30);
		LorsavelStand s = Host.Find("lorsavelStand").GetComponent<LorsavelStand>();
		Assert.Equal("医疗包 I", s.txtName[0].text);
		Use(s.gameObject);
		Host.Wait(1);
		Tap("Up");
		// With 100 fragments, 40 are left after a buy, a cost of 60; the stand's icon stays shown,
		// so it can sell again.
		Assert.Equal("40", Game.txtQ[0].text);
		Assert.True(s.icon.activeSelf);
		Assert.Equal(2, Host.networkInstantiated.Count(g => g.name == "i(Clone)"));
		Use(Host.Find("buildStand"));
		Host.Wait(1);
		Assert.Equal("2", Game.txtQ[2].text);
		Assert.Contains(Game.invIcon, i => Shown(i) == "i/i2000");
	}

	[Fact]
	public void G34_the_player_finds_a_relic()
	{
		NewCharacter();
		District();
		RelicScript r = Placed<RelicScript>();
		Touch(r);
		Assert.Equal("遗物：1", Text(Game.txtRelics));
		// The relic counts toward the current planet's relics, shines, and is destroyed within 6
		// seconds.
		Assert.Equal(1, GameScript.planetRelics[SpawnerScript.curBiome]);
		Assert.True(r.shine.activeSelf);
		Assert.Contains(Host.instantiated, g => g.name == "txtRelic(Clone)");
		Host.Wait(6);
		Assert.True(r == null);
	}

	[Fact]
	public void G34_an_ancient_building_drops_scrap_once()
	{
		NewCharacter();
		District();
		AncientBuilding b = Placed<AncientBuilding>();
		// The seed is set before the touch so the scrap drop is repeatable: three of item 57.
		// Stepping away and touching again adds no drops and brings no worm.
		Host.Seed(2);
		Touch(b);
		Host.Wait(1.5f);
		Assert.Equal(new[] { "i/i57", "i/i57", "i/i57" }, Drops());
		MenuScript.player.transform.position += new Vector3(10, 0, 0);
		Host.Wait(0.2f);
		Touch(b);
		Host.Wait(1.5f);
		Assert.Equal(3, Host.instantiated.Count(g => g.name.StartsWith("i3")));
		Assert.DoesNotContain(Host.networkInstantiated, g => g.name.Contains("ancientWorm"));
	}

	// a vine that the district's platforms placed, touched at its base
	static VineScript Vine()
	{
		// Placing the player on the vine's base, not on the vine's own position, is what sets it
		// off.
		VineScript v = Placed<VineScript>();
		MenuScript.player.transform.position = v.vineBase.transform.position;
		Host.Wait(0.2f);
		return v;
	}

	[Fact]
	public void G34_a_touched_vine_lets_out_gas_that_drifts_and_fades()
	{
		NewCharacter();
		District();
		string haz = Vine().haz.name + "(Clone)";
		GameObject[] gas = Host.networkInstantiated.Where(g => g.name == haz).ToArray();
		Assert.Equal(2, gas.Length);
		Assert.Contains("Au/vine", Host.sounds);
		Assert.True(Game.txtPoison[0].gameObject.activeSelf);
		Vector3 from = gas[0].transform.position;
		Host.Wait(1);
		// The gas moves 7 to 9 units in its first second, and both clouds are gone 4.5 seconds
		// after release.
		Assert.InRange(Vector3.Distance(from, gas[0].transform.position), 7, 9);
		Host.Wait(3.5f);
		Assert.True(gas[0] == null && gas[1] == null);
	}

	[Fact]
	public void G34_vines_in_a_challenge_let_out_slivers_up_to_twelve()
	{
		NewCharacter();
		District();
		// In a challenge, a vine releases slivers instead of gas: from a count of 11 it lets out
		// 2, making 13. Once past twelve, a second touch leaves the count at 13.
		GameScript.challengeLevel = 3;
		GameScript.sliverCount = 11;
		VineScript v = Vine();
		Assert.Equal(13, GameScript.sliverCount);
		Assert.Equal(2, Host.networkInstantiated.Count(g => g.name == v.sliver.name + "(Clone)"));
		Assert.DoesNotContain(Host.networkInstantiated, g => g.name == v.haz.name + "(Clone)");
		MenuScript.player.transform.position += new Vector3(10, 0, 0);
		Host.Wait(1);
		MenuScript.player.transform.position = v.vineBase.transform.position;
		Host.Wait(0.2f);
		Assert.Equal(13, GameScript.sliverCount);
	}

	[Fact]
	public void G34_a_plague_stand_drops_credits_and_fragments_once()
	{
		NewCharacter();
		District();
		PlagueStand s = Placed<PlagueStand>();
		Touch(s);
		// One touch raises the plague counter to 1 and drops one item 52 and one item 51; stepping
		// away and touching again changes neither.
		Assert.Equal(1, PlagueBeast.plagueCounter);
		Assert.Equal(new[] { "i/i52", "i/i51" }, Drops());
		MenuScript.player.transform.position += new Vector3(10, 0, 0);
		Host.Wait(0.2f);
		Touch(s);
		Assert.Equal(1, PlagueBeast.plagueCounter);
		Assert.Equal(2, Drops().Length);
	}
}
