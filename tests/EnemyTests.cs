using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	static GameObject Player { get { return MenuScript.player; } }

	// the game entered with a saved quest to defeat three of the enemy `id`, by a new character (or a saved one of level
	// 46 with the weapon)
	static void Enter(int id, int weapon = 0)
	{
		// Quest slot 0 is saved before entering, so the game loads it with the character.
		PreviewLabs.PlayerPrefs.SetInt("0qType", 2);
		PreviewLabs.PlayerPrefs.SetInt("0qNumberOf", 3);
		PreviewLabs.PlayerPrefs.SetInt("0qThingID", id);
		if (weapon == 0) NewCharacter();
		else SavedCharacter(0, 50000, 36, weapon, 1);
	}

	// the district of planet n (its layout seeded so), picked at the scout console and readied for at the ship's portal
	static void Planet(int n, int seed)
	{
		Use(Host.Find("npc2105(Clone)"));
		Click(n.ToString(), "planet", 16);
		Click("bPlanetTele");
		// The seed is set after the portal is chosen and before District, so it fixes the layout.
		Host.Seed(seed);
		District();
	}

	// the enemy, entered with a quest for it, spawned beside the player with Network.Instantiate as the levels do
	static T Spawn<T>(string name, int id, float dx = 10) where T : EnemyScript
	{
		Enter(id);
		return Place<T>(name, dx);
	}
	static T Place<T>(string name, float dx) where T : EnemyScript
	{
		// A fixed seed makes each spawn's random choices repeat from run to run.
		Host.Seed(1);
		Vector3 at = Player.transform.position + new Vector3(dx, 0, 0);
		return ((GameObject)Network.Instantiate(Resources.Load("e/" + name), at, Quaternion.identity, 0)).GetComponent<T>();
	}

	static T Spawned<T>() where T : MonoBehaviour
	{
		// Only the last instance carrying T counts; earlier ones may be other enemies.
		return Host.networkInstantiated.Select(g => Host.Get<T>(g)).Last(s => s != null);
	}

	// a hit of the player's (from where it stands, unless given), as AttackCube sends it on the server
	static void Hit(MonoBehaviour e, float damage, float from = float.NaN)
	{
		// The second value is the attacker's x, which sets the knockback direction (see the
		// knockback test).
		e.SendMessage("TD", new float[] { damage, float.IsNaN(from) ? Player.transform.position.x : from });
		Host.Step();
	}

	static bool Until(Func<bool> done, float seconds)
	{
		// Polls every 0.1 s; the final check still counts a condition met on the last step.
		for (float t = 0; t < seconds && !done(); t += 0.1f) Host.Wait(0.1f);
		return done();
	}

	static string DamageText() { return Host.instantiated.Last(g => g.name == "txt(Clone)").GetComponent<TxtScript>().text[0].text; }
	static bool Sent(string rpc, int arg) { return Host.rpcs.Any(r => r.name == rpc && (int)r.args[0] == arg); }
	static bool Made(string name) { return Host.instantiated.Any(g => g.name == Named(name)); }
	static Vector3 Velocity(MonoBehaviour e) { return e.GetComponent<Rigidbody>().velocity; }
	static float Speed(MonoBehaviour e) { return Vector3.Distance(Velocity(e), Vector3.zero); }

	// the ids of the items dropped (as their icons show them), and the exp of the orbs
	static int[] Items() { return Host.instantiated.Where(g => g.name == "i3(Clone)").Select(g => int.Parse(Shown(g.GetComponent<ItemScript>().b).Substring(3))).ToArray(); }
	/// <summary>
	/// Exp orbs are found by name prefix and their values summed.
	/// </summary>
	static int Exp() { return Host.instantiated.Where(g => g.name.StartsWith("exp")).Sum(g => Host.Get<EXPScript>(g).exp); }

	// killed by the player: it is gone, counted for the quest, and left these items (52: its credits) and this much exp
	static void Slay(EnemyScript e, int exp, params int[] items)
	{
		// The seed fixes the drop rolls so the listed items repeat from run to run.
		Host.Seed(2);
		Hit(e, e.hp);
		// Unity's overloaded equality makes a destroyed enemy compare equal to null.
		Assert.True(e == null);
		// One of the three kills that Enter's quest asks for.
		Assert.Equal(1, GameScript.quest[0].numberOf2);
		Assert.Equal(items, Items());
		Assert.Equal(exp, Exp());
	}

	// a character of an earlier game (its sword 328 strikes as hard as its strength, 100) takes the scout console to
	// the planet and readies at the ship's portal (seeded: no chunk under the first, so its ground has no gap): the
	// enemies that the district's chunks placed
	static string[] Land(int planet)
	{
		// Strength is saved before the character loads, so the sword hits for 100.
		PreviewLabs.PlayerPrefs.SetInt("0pStat0", 100);
		SavedCharacter(0, 50000, 36, 328, 1);
		Planet(planet, 1);
		// Only enemies are listed, in the order the chunks placed them.
		return Host.networkInstantiated.Where(g => Host.Get<EnemyScript>(g) != null).Select(g => g.name).ToArray();
	}

	// the player walks to each drop and exp orb that lies in the world
	static void TakeDrops()
	{
		// Copied to an array first, because Reach picks up drops and so changes the list.
		foreach (GameObject g in Host.instantiated.Where(g => g && (g.name == "i3(Clone)" || g.name.StartsWith("exp"))).ToArray()) Reach(g);
	}

	// in combat mode, the mouse on the enemy, the player attacks until it dies, then walks to its drops and exp orbs:
	// the bag shows the exp, the item and the credits taken
	static void Kill(EnemyScript e, string exp, int item)
	{
		Tap("CombatMode");
		Host.Axis("攻击", -1);
		// At most 30 steps of 0.1 s, that is 3 s of attacking, stopping once the enemy is gone.
		for (int i = 0; i < 30 && e; i++)
		{
			Host.Mouse(e.transform.position.x, e.transform.position.y);
			Host.Wait(0.1f);
		}
		Host.Axis("攻击", 0);
		Host.Wait(1);
		TakeDrops();
		Tap("Inventory");
		Assert.True(e == null);
		Assert.Equal(exp, Text(Game.txtEXP));
		// The item goes into the first slot and the credits into the second.
		Assert.Equal(new[] { "i/i" + item, "i/i52" }, Game.invIcon.Take(2).Select(Shown));
	}

	[Fact]
	public void G35_fire_slime_charges_the_player()
	{
		FireSlime s = Spawn<FireSlime>("fireSlime", 36);
		Host.Wait(1.5f);
		Assert.Equal(Player, s.target);
		Assert.Equal(-3, Velocity(s).x);
		// 35 exp, then item 70 and credits.
		Slay(s, 35, 70, 52);
	}

	[Fact]
	public void G35_lavablob_darts_about_the_player()
	{
		Lavablob s = Spawn<Lavablob>("lavablob", 35);
		Host.Wait(0.5f);
		Assert.Equal(Player, s.target);
		Assert.Contains(Math.Round(Speed(s)), new[] { 3.0, 6.0 });
		Slay(s, 150, 25, 52);
	}

	[Fact]
	public void G35_ancient_rushes_the_player()
	{
		Ancient s = Spawn<Ancient>("ancient", 21);
		Host.Wait(0.5f);
		Assert.Equal(new Vector3(-8, 0, 0), Velocity(s));
		Slay(s, 75, 23, 52);
	}

	[Fact]
	public void G35_seed_bounces_toward_the_player()
	{
		seedScript s = Spawn<seedScript>("seed", 31);
		Host.Wait(1.2f);
		Assert.Equal(-6, Velocity(s).x);
		Slay(s, 7, 52);
	}

	[Fact]
	public void G35_glitter_bug_flits_and_dies_at_one_hit()
	{
		GlitterBug s = Spawn<GlitterBug>("glitterbug", 27);
		Host.Wait(0.5f);
		Assert.InRange(Speed(s), 15, 21);
		// No exp and no credits, only item 31.
		Slay(s, 0, 31);
	}

	[Fact]
	public void G35_glibglob_wanders_back_and_forth()
	{
		GlibglobScript s = Spawn<GlibglobScript>("glibglob", 12);
		float facing = s.e.transform.rotation.y;
		Host.Wait(1.1f);
		Assert.True(s.GetComponent<Rigidbody>().useGravity);
		Assert.True(Until(() => s.e.transform.rotation.y != facing, 3));
		Slay(s, 4);
	}

	[Fact]
	public void G35_grompulus_closes_in_and_spits_an_egg()
	{
		GrompulusScript s = Spawn<GrompulusScript>("grompulus", 7);
		Host.Wait(0.3f);
		Assert.InRange(Velocity(s).x, -6, -3);
		Assert.True(Until(() => Made("gromegg"), 5));
		Assert.Contains("Au/slugShot", Host.sounds);
		Slay(s, 7, 22, 52);
	}

	[Fact]
	public void G35_pirate_aims_and_shoots()
	{
		Pirate s = Spawn<Pirate>("pirate", 29);
		Assert.True(Until(() => s.face.GetComponent<Renderer>().material == s.f2, 6));
		Assert.True(Until(() => Made("pirateproj"), 1.1f));
		Host.Wait(0.1f);
		Assert.Contains("Au/pirateshot", Host.sounds);
		Assert.Equal(s.f1, s.face.GetComponent<Renderer>().material);
		Slay(s, 75, 57, 52);
	}

	[Fact]
	public void G35_tyrannog_leaps_at_the_player()
	{
		Tyrannog s = Spawn<Tyrannog>("tyrannog", 22);
		Assert.True(Until(() => s.b.GetComponent<Animation>().playing == "a1", 1));
		Host.Wait(0.7f);
		Assert.Equal(new Vector3(-25, 10, 0), Velocity(s));
		Slay(s, 50, 65, 52);
	}

	[Fact]
	public void G35_treant_hurls_a_projectile()
	{
		TreantScript s = Spawn<TreantScript>("treant", 32);
		Assert.Equal(Player.transform.position.y + 3, s.transform.position.y);
		Assert.True(Until(() => s.particless.activeSelf, 2));
		Assert.Equal("a", s.b.GetComponent<Animation>().playing);
		Assert.Contains("Au/yeti", Host.sounds);
		Assert.True(Until(() => Made("treantProj"), 2));
		Slay(s, 350, 24, 52);
	}

	// a friend comes to the enemy (placed far from the player) and leaves as it aims: no shot, but the next friend that
	// comes is shot at
	static void AimedAtOneWhoLeaves(EnemyScript s, string shot)
	{
		// The enemy was placed 200 away, so the friend is the only player in reach.
		NetworkPlayer friend = Host.Connect();
		Host.Instantiate(friend, "player", s.transform.position);
		Assert.True(Until(() => Host.rpcs.Any(r => r.name == "MakeFace" && r.view.gameObject == s.gameObject), 6));
		Host.Disconnect(friend);
		Host.Wait(2);
		Assert.False(Made(shot));
		Host.Instantiate(Host.Connect(), "player", s.transform.position);
		Assert.True(Until(() => Made(shot), 8));
	}

	[Fact]
	public void G35_a_pirate_or_treant_whose_target_leaves_as_it_aims_shoots_at_the_next_player()
	{
		AimedAtOneWhoLeaves(Spawn<Pirate>("pirate", 29, 200), "pirateproj");
		// Place, not Spawn: the game is already entered, and Spawn would enter it again.
		AimedAtOneWhoLeaves(Place<TreantScript>("treant", -200), "treantProj");
	}

	[Fact]
	public void G35_molten_cliffs_hold_lava_blobs_and_fire_slimes_whose_touch_burns()
	{
		Assert.Equal(new[] { "lavablob", "fireSlime", "lavablob", "fireSlime", "lavablob" }.Select(Named), Land(7));
		FireSlime s = Placed<FireSlime>();
		int hp = GameScript.hp;
		Reach(s.gameObject);
		Assert.True(Game.txtBurn[0].gameObject.activeSelf);
		Assert.True(GameScript.hp < hp);
		// The saved 50000 exp plus this kill's 35.
		Kill(s, "50035/52660", 70);
	}

	[Fact]
	public void G35_ancient_ruins_hold_ancients_and_tyrannogs_and_an_ancient_rushes_the_player_walking_in()
	{
		Assert.Equal(new[] { "ancient", "tyrannog", "ancient", "tyrannog", "ancient" }.Select(Named), Land(4));
		Ancient s = Placed<Ancient>();
		Host.Button("Right", true);
		Assert.True(Until(() => s.target == Player, 10));
		int hp = GameScript.hp;
		Assert.True(Until(() => GameScript.hp < hp, 3));
		Host.Button("Right", false);
		Kill(s, "50075/52660", 23);
	}

	// the plague beast comes 3 s into a district of planet 5, 30 left of the player, beyond the entrance's and the first
	// chunk's walls
	[Fact]
	public void G36_plague_beast_grows_with_the_plague_comes_through_the_walls_and_poisons()
	{
		Enter(28);
		Planet(5, 1);
		Host.Wait(1);
		PlagueBeast s = Spawned<PlagueBeast>();
		Assert.Contains("Au/plague", Host.sounds);
		// The counter is set directly to reach each step of the plague's growth without waiting
		// for it.
		PlagueBeast.plagueCounter = 1;
		Host.Wait(1);
		Assert.True(Sent("EPICTEXT", 14));
		PlagueBeast.plagueCounter = 8;
		Host.Wait(1);
		Assert.True(Sent("EPICTEXT", 15));
		Assert.True(s.particles[0].activeSelf);
		Assert.True(Made("plagueB"));
		Assert.True(Until(() => Game.txtPoison[0].gameObject.activeSelf, 10));
		// killed where it touches the player, its exp and loot are the player's
		int credits = Game.GetCredits();
		Slay(s, 1820, 31, 52);
		TakeDrops();
		// The 1850 credits picked up include the drop counted by Slay.
		Assert.Equal(credits + 1850, Game.GetCredits());
		Tap("Inventory");
		// A new character starts with 0 exp, so the bar begins with the boss's 1820.
		Assert.StartsWith("1820/", Text(Game.txtEXP));
	}

	// the golem comes 30 s into a district of planet 4 (seeded: it comes, with no chunk above the first), from 60 above
	// the player: it falls through the first chunk's closed top and walks and charges at the player
	[Fact]
	public void G36_golem_falls_into_the_district_and_reaches_the_player()
	{
		Enter(24);
		Planet(4, 7);
		// The golem comes at 30 s, so the wait allows 31.
		Assert.True(Until(() => Host.networkInstantiated.Any(g => g && g.name == Named("e/golem")), 31));
		GolemScript s = Spawned<GolemScript>();
		Assert.InRange(s.transform.position.y, 40, 60);
		Assert.True(Until(() => Vector3.Distance(s.transform.position, Player.transform.position) < 1, 10));
		Slay(s, 1300, 31, 52);
	}

	[Fact]
	public void G36_demon_wakes_when_hit_and_rains_swords()
	{
		Enter(30);
		Player.SendMessage("SpawnDemon");
		Host.Wait(2);
		DemonScript s = Spawned<DemonScript>();
		Assert.Equal(Player, s.target);
		Assert.DoesNotContain(Host.rpcs, r => r.name == "Swords" || r.name == "Bolt" || r.name == "Summon");
		Hit(s, 5);
		Assert.True(Until(() => Made("demonProj") || Made("demonsliver") || Made("demonsword"), 5));
		// The RPC is sent directly so a sword rain is certain, whatever attack the demon picked.
		s.GetComponent<NetworkView>().RPC("Swords", RPCMode.All, -1);
		Assert.True(Until(() => Made("demonsword"), 1.1f));
		GameObject sword = Host.instantiated.Last(g => g.name == "demonsword(Clone)");
		Vector3 at = sword.transform.position;
		Host.Wait(0.5f);
		Assert.NotEqual(at, sword.transform.position);
		Host.Wait(4);
		Assert.True(sword == null);
		Slay(s, 6000, 52);
	}

	[Fact]
	public void G36_lenny_comes_at_the_end_casts_and_his_defeat_moves_the_story_to_step_10_and_bags_his_reward()
	{
		// Story step 9, so this fight can move the story to 10.
		PreviewLabs.PlayerPrefs.SetInt("0aq", 9);
		Enter(40);
		Player.SendMessage("FinalDes");
		Assert.True(Sent("BOSS", 14));
		Host.Wait(6.5f);
		LennyBoss s = Spawned<LennyBoss>();
		Assert.Contains("SendMessage Final has no receiver!", Host.errors);
		Assert.True(Until(() => Made("lennyS") || Made("lennyProj"), 10));
		Slay(s, 6000, 52, 2602);
		Assert.Equal(10, GameScript.allegianceQuest);
		Host.Wait(1);
		Assert.Contains(Game.invIcon, i => Shown(i) == "i/i2602");
	}

	[Fact]
	public void G36_overseer_watches_and_attacks()
	{
		OverseerScript s = Spawn<OverseerScript>("overseer", 41);
		Assert.True(Until(() => !s.eyeObj.transform.localPosition.Equals(Vector3.zero), 3));
		Assert.True(Until(() => Host.rpcs.Any(r => r.name == "Shoot" || r.name == "Swords" || r.name == "Au" || r.name == "Summon"), 3));
		Assert.Contains(s.sound.name, Host.sounds);
		Slay(s, 6000, 52);
	}

	// the story's mega weapon (496, as the story gives it: of the top level and tier), on a strong character, shot at the
	// DestroyerTrue's head where it will be: its hits do nothing until five prime it, the next breaks its shield and kills it
	[Fact]
	public void G36_the_destroyer_shrugs_off_hits_until_the_mega_weapon_primes_it()
	{
		// Exp and level for the gear in slot 36 give the top level and tier.
		PreviewLabs.PlayerPrefs.SetInt("036exp", 99999999);
		PreviewLabs.PlayerPrefs.SetInt("036层", 3);
		PreviewLabs.PlayerPrefs.SetInt("0pStat2", 6000);
		Enter(6, 496);
		GameScript.choice = 1;
		Host.Seed(2);
		Player.SendMessage("FinalDes");
		Assert.True(Sent("BOSS", 12));
		Host.Wait(6.5f);
		DestroyerTrue d = Spawned<DestroyerTrue>();
		Host.MouseButton(1);
		Host.Wait(1);
		Host.Axis("攻击", -1);
		for (float t = 0; t < 30 && !Host.rpcs.Any(r => r.name == "dVict"); t += Time.deltaTime)
		{
			Vector3 at = d.transform.position;
			Host.Step();
			// Leads the head by its motion per frame times the frames a shot needs at 30 units a
			// second; at a distance of 15 and a delta time of 0.02 that is 15 / 30 / 0.02 = 25
			// frames ahead.
			Vector3 aim = d.transform.position + (d.transform.position - at) * (Vector3.Distance(d.transform.position, Player.transform.position) / 30 / Time.deltaTime);
			Host.Mouse(aim.x, aim.y);
		}
		// The first hit on the destroyer did no damage.
		Assert.Equal(0, Host.rpcs.First(r => r.name == "TDTEXT" && r.view.gameObject == d.gameObject).args[0]);
		Assert.True(Sent("BOSS", 10));
		Assert.Contains(Host.rpcs, r => r.name == "dVict");
		Assert.Equal(1, GameScript.quest[0].numberOf2);
		Assert.Equal(new[] { 52, 57 }, Items().Take(2));
		Assert.Equal(10000, Exp());
		Host.Wait(1);
		Assert.Equal(-500, d.transform.position.z);
	}

	[Fact]
	public void Hits_show_their_damage_and_knock_back_one_at_a_time()
	{
		GlibglobScript s = Spawn<GlibglobScript>("glibglob", 12, 2);
		Player.GetComponent<NetworkView>().RPC("Force", RPCMode.All);
		Host.Step();
		Assert.Equal(new Vector3(25, 3, 0), Velocity(s));
		Hit(s, 5, s.transform.position.x + 5);
		// The glibglob starts with 15 hp: 15 - 5 = 10.
		Assert.Equal(10, s.hp);
		Assert.Equal("5", DamageText());
		Assert.Equal(25, Velocity(s).x);
		Host.Wait(0.2f);
		Hit(s, 5, -100);
		Assert.Equal(25, Velocity(s).x);
		Hit(s, 1, s.transform.position.x + 5);
		Assert.Equal(-25, Velocity(s).x);
	}

	[Fact]
	public void Kills_count_once_for_the_quest_and_drop_more_at_a_challenge()
	{
		Enter(21);
		GameScript.challengeLevel = 20;
		Ancient s = Place<Ancient>("ancient", 10);
		Assert.Equal(s.face1, s.face.GetComponent<Renderer>().material);
		s.SendMessage("TD", new float[] { 100, 0 });
		// The second hit would kill it again; only one drop and one quest count may follow.
		s.SendMessage("TD", new float[] { 100, 0 }); // a second hit in the same frame
		Host.Step();
		Assert.Single(Host.rpcs, r => r.name == "DropLocal");
		Assert.Equal(1, GameScript.quest[0].numberOf2);
		// At challenge 20 the drop includes an item with an id from 201 to 224.
		Assert.Contains(Items(), id => id >= 201 && id <= 224);
	}

	[Fact]
	public void Enemies_target_only_the_players_that_come_near()
	{
		GlibglobScript s = Spawn<GlibglobScript>("glibglob", 12, 200);
		Host.Wait(0.5f);
		Assert.Null(s.target);
		// A dropped item near the enemy is not taken as a target.
		UnityEngine.Object.Instantiate(Resources.Load("i3"), s.transform.position, Quaternion.identity);
		Host.Wait(0.5f);
		Assert.Null(s.target);
		GameObject friend = Host.Instantiate(Host.Connect(), "player", s.transform.position);
		Host.Wait(0.5f);
		Assert.Equal(friend, s.target);
	}
}
