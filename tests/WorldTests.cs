using System.Linq;
using UnityEngine;
using Xunit;

// G30 droids, G32 objectives and the gear chalice, G33 shops, G34 relics, ancient buildings, vines and
// plague stands: the world objects a district or the ship holds, built as their prefabs would be
public class WorldTests : GameTest
{
	static Vector3 At { get { return MenuScript.player.transform.position; } }

	// a world object with its script, a trigger box and the inspector's blanks, dx beside the player
	static T Place<T>(string name, int layer = 0, float dx = 0, System.Action<T> set = null) where T : MonoBehaviour
	{
		T s = null;
		Vector3 p = At + new Vector3(dx, 0, 0);
		Host.Build(() =>
		{
			GameObject o = new GameObject(name);
			o.layer = layer;
			o.AddComponent<BoxCollider>().isTrigger = true;
			s = o.AddComponent<T>();
			if (set != null) set(s);
			Host.Fill(o);
			o.transform.position = p;
		});
		return s;
	}

	// an object of the district (ObjectScript names ore, plants and bug nests by id), with the cursor's
	// hover box (layer 30) and the mouse on it
	static ObjectScript Hovered(int id)
	{
		ObjectScript o = Place<ObjectScript>("obj", 10, 3, s => s.id = id);
		Scenes.Button("cursor", "Untagged", 30, o.transform.position).GetComponent<Collider>().isTrigger = true;
		Host.Mouse(o.transform.position.x, o.transform.position.y);
		Host.Step();
		return o;
	}

	static GameObject Droid(int i) { return Game.droid[i]; }
	static string[] Drops() { return Host.instantiated.Where(g => g.name.StartsWith("i3")).Select(g => Shown(g.GetComponent<ItemScript>().b)).ToArray(); }
	static string LastError() { return Host.instantiated.Last(g => g.name == "txtError(Clone)").GetComponent<TxtScript>().text[0].text; }

	[Fact]
	public void G30_the_ship_gatherer_fills_gather_storage()
	{
		NewCharacter();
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
		Assert.Equal(0, GameScript.shipDroid[1]);
	}

	[Fact]
	public void G30_gatherer_upgrades_take_credits_up_to_level_5()
	{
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
	public void G30_a_droid_harvests_the_ore_it_is_sent_to()
	{
		SavedCharacter(0, 0, 42, 1000, 1);
		ObjectScript ore = Hovered(0);
		Tap("Droid");
		Host.Wait(3);
		Assert.Equal(new[] { "i/i1", "i/i1", "i/i1" }, Drops());
		Assert.Equal(new Vector3(-100, -100, 0), ore.transform.position);
		Assert.Equal(1, Menuu.characterStat[5]);
	}

	[Fact]
	public void G30_droids_of_slots_42_to_44_are_shown_sent_only_to_a_hovered_object_and_idle_back()
	{
		SavedCharacter(0, 0, 43, 1003, 1);
		Assert.False(Droid(0).activeSelf);
		Assert.True(Droid(1).activeSelf);
		Assert.Equal("droid/d3h", Shown(Droid(1).transform.FindChild("head").gameObject));
		Tap("Droid");
		Assert.False(Game.activated[1]);
		Hovered(250);
		Tap("Droid");
		Assert.True(Game.activated[1]);
		Host.Wait(2);
		Assert.False(Game.activated[1]);
		Assert.Empty(Drops());
	}

	[Fact]
	public void G32_each_objective_completes_after_the_wait_and_the_third_completes_the_district()
	{
		NewCharacter();
		ObjectiveScript o = Place<ObjectiveScript>("objective1(Clone)", 12);
		Host.Wait(0.2f);
		Tap("Up");
		Assert.True(Game.barImmobile.activeSelf);
		Assert.Equal(0, GameScript.objectivesComplete);
		Host.Wait(2.5f);
		Assert.False(Game.barImmobile.activeSelf);
		Assert.Equal("目标1/3", Text(Game.txtObjectives));
		Assert.False(o.GetComponent<Collider>().enabled);
		Assert.Equal(7, GameScript.cadetValue);
		Assert.Contains(Host.instantiated, g => g.name.StartsWith("exp"));
		Assert.Contains("i/i52", Drops());
		for (int i = 2; i <= 3; i++)
		{
			Use(Place<ObjectiveScript>("objective" + i + "(Clone)", 12, 4).gameObject);
			Host.Wait(2.5f);
		}
		Assert.Equal("目标3/3", Text(Game.txtObjectives));
		Assert.True(Game.menuObjectivesComplete.activeSelf);
	}

	[Fact]
	public void G32_objectives_count_once_each_and_the_third_shows_the_banner()
	{
		NewCharacter();
		ObjectiveScript[] o = { Place<ObjectiveScript>("o1"), Place<ObjectiveScript>("o2"), Place<ObjectiveScript>("o3") };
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

	// the chalice as its prefab holds it: the floating gear text it leaves is a txt popup
	static GearChalice Chalice(float dx)
	{
		return Place<GearChalice>("gearChalice", 0, dx, c => c.txtDood = (GameObject)Resources.Load("txt"));
	}

	[Fact]
	public void G32_the_gear_chalice_levels_the_weapon_and_the_droid()
	{
		PreviewLabs.PlayerPrefs.SetInt("036exp", 95);
		PreviewLabs.PlayerPrefs.SetInt("042exp", 95);
		SavedCharacter(0, 0, 36, 730, 1, 42, 1000, 1);
		Assert.Equal(5, GameScript.GEARSTAT[1]);
		int sounds = Host.sounds.Count;
		GearChalice c = Chalice(0);
		Host.Wait(0.5f);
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
		GearChalice c = Chalice(30);
		Assert.Equal(0, GameScript.cadetValue);
		Assert.Equal("+50 武器经验值", c.txtValue[0].text);
		Host.Wait(1.1f);
		Assert.Equal("+50 护盾经验值", c.txtValue[0].text);
		Assert.Equal("expG/expG1", Shown(c.icon));
		int vit = GameScript.GEARSTAT[0];
		c.transform.position = At;
		Host.Wait(0.1f);
		Assert.Equal(vit + 7, GameScript.GEARSTAT[0]);
		Assert.Equal("+50 护盾经验值", c.txtValue[0].text);
		Host.Wait(2);
		Assert.Equal("+50 护盾经验值", c.txtValue[0].text);
	}

	[Fact]
	public void G33_buy_an_item_at_a_stand_for_credits()
	{
		SavedCharacter(0, 0, 0, 52, 500);
		ItemStandScript s = Place<ItemStandScript>("itemStand(Clone)", 12);
		Host.Wait(0.2f);
		Assert.True(s.hover.activeSelf);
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
	public void G33_stands_refuse_without_their_currency()
	{
		SavedCharacter(0, 0, 0, 52, 9999);
		Use(Place<ItemStandScript>("itemStand(Clone)", 12, 8, s => s.isAdvanced = true).gameObject);
		Assert.Equal("买不起！", LastError());
		Use(Place<LorsavelStand>("lorsavelStand", 12, -5, s => s.cost = 30).gameObject);
		Assert.Equal("世界碎片不足！", LastError());
		Use(Place<LorsavelStand>("buildStand", 12, -18, s => { s.isBuild = true; s.cost = 30; }).gameObject);
		Assert.Equal("金属废料不足！", LastError());
		Assert.Equal("9999", Game.txtQ[0].text);
		Assert.Single(Host.networkInstantiated);
	}

	[Fact]
	public void G33_lorsavel_sells_for_fragments_and_stays_open()
	{
		SavedCharacter(0, 0, 0, 51, 100);
		LorsavelStand s = Place<LorsavelStand>("lorsavelStand", 12, 0, l => { l.itemID = 60; l.cost = 30; });
		Assert.Equal("医疗包 I", s.txtName[0].text);
		Host.Wait(0.2f);
		Tap("Up");
		Host.Wait(1);
		Tap("Up");
		Assert.Equal("40", Game.txtQ[0].text);
		Assert.True(s.icon.activeSelf);
		Assert.Equal(2, Host.networkInstantiated.Count(g => g.name == "i(Clone)"));
	}

	[Fact]
	public void G34_the_player_finds_a_relic()
	{
		NewCharacter();
		RelicScript r = Place<RelicScript>("relic");
		Host.Wait(0.2f);
		Assert.Equal("遗物：1", Text(Game.txtRelics));
		Assert.Equal(1, GameScript.planetRelics[SpawnerScript.curBiome]);
		Assert.True(r.shine.activeSelf);
		Assert.Contains(Host.instantiated, g => g.name == "txtRelic(Clone)");
		Host.Wait(6);
		Assert.True(r == null);
	}

	[Fact]
	public void G34_an_ancient_building_wakes_a_worm_or_drops_scrap_once()
	{
		NewCharacter();
		Host.Seed(1);
		Place<AncientBuilding>("ancient");
		Host.Wait(1.5f);
		Assert.Single(Host.networkInstantiated, g => g.name == "ancientWorm(Clone)");
		Host.Seed(2);
		AncientBuilding b = Place<AncientBuilding>("ancient", 0, 20);
		MenuScript.player.transform.position = b.transform.position;
		Host.Wait(1.5f);
		Assert.Equal(new[] { "i/i57", "i/i57", "i/i57" }, Drops());
		MenuScript.player.transform.position += new Vector3(10, 0, 0);
		Host.Wait(0.2f);
		MenuScript.player.transform.position = b.transform.position;
		Host.Wait(1.5f);
		Assert.Equal(3, Drops().Length);
		Assert.Single(Host.networkInstantiated, g => g.name == "ancientWorm(Clone)");
	}

	// a vine of the district: its base, that the player touches, and the gas prefab it lets out
	static VineScript Vine(float dx)
	{
		GameObject gas = Host.Prefab("haz");
		gas.AddComponent<VineGasScript>();
		VineScript v = null;
		Vector3 p = At + new Vector3(dx, 0, 0);
		Host.Build(() =>
		{
			GameObject o = new GameObject("vine");
			v = o.AddComponent<VineScript>();
			v.haz = gas;
			Host.Fill(o);
			v.vineBase.AddComponent<BoxCollider>().isTrigger = true;
			v.vineBase.AddComponent<VineBaseScript>().p = o;
			v.vineBase.transform.position = p;
		});
		return v;
	}

	[Fact]
	public void G34_a_touched_vine_lets_out_gas_that_drifts_and_fades()
	{
		NewCharacter();
		Vine(0);
		Host.Wait(0.2f);
		GameObject[] gas = Host.networkInstantiated.Where(g => g.name == "haz(Clone)").ToArray();
		Assert.Equal(2, gas.Length);
		Assert.Contains("Au/vine", Host.sounds);
		Vector3 from = gas[0].transform.position;
		Host.Wait(1);
		Assert.InRange(Vector3.Distance(from, gas[0].transform.position), 7, 9);
		Host.Wait(3.5f);
		Assert.True(gas[0] == null && gas[1] == null);
	}

	[Fact]
	public void G34_vines_in_a_challenge_let_out_slivers_up_to_twelve()
	{
		NewCharacter();
		GameScript.challengeLevel = 3;
		GameScript.sliverCount = 11;
		VineScript v = Vine(0);
		Host.Wait(0.2f);
		Assert.Equal(13, GameScript.sliverCount);
		Assert.Equal(2, Host.networkInstantiated.Count(g => g.name == v.sliver.name + "(Clone)"));
		Assert.DoesNotContain(Host.networkInstantiated, g => g.name == "haz(Clone)");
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
		PlagueStand s = Place<PlagueStand>("plagueStand");
		Host.Wait(0.2f);
		Assert.Equal(1, PlagueBeast.plagueCounter);
		Assert.Equal(new[] { "i/i52", "i/i51" }, Drops());
		MenuScript.player.transform.position += new Vector3(10, 0, 0);
		Host.Wait(0.2f);
		MenuScript.player.transform.position = s.transform.position;
		Host.Wait(0.2f);
		Assert.Equal(1, PlagueBeast.plagueCounter);
		Assert.Equal(2, Drops().Length);
	}
}
