// G27 NPC dialogue, G28 the allegiance storyline, G29 random events and boss warnings, G31 the arena
// book, G39 cheat codes and debug keys.
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
	// the dialogue box that the scene holds
	static MenuTalking Talk { get { return Host.Get<MenuTalking>(Game.menuTalking); } }
	/// <summary>
	/// Said is the first of the dialogue's text fields.
	/// </summary>
	static string Said { get { return Talk.txtTalkingText[0].text; } }

	// the player goes to the scene's crew member (or door, book) so named and presses Up
	static void Meet(string name) { Use(Host.Find(name)); }
	/// <summary>
	/// Read waits 1.5 seconds for a line to be written. Next clicks the dialogue and waits the same
	/// time.
	/// </summary>
	static void Read() { Host.Wait(1.5f); }
	static void Next() { Click("talking"); Read(); }
	static void Walk(Vector3 to) { MenuScript.player.transform.position = to; Host.Wait(0.5f); }
	/// <summary>
	/// Each key is held for one frame and released for one, so every press counts on its own.
	/// </summary>
	static void Press(params KeyCode[] keys)
	{
		foreach (KeyCode k in keys) { Host.Key(k, true); Host.Step(); Host.Key(k, false); Host.Step(); }
	}
	/// <summary>
	/// Sent lists the first int argument of every call of the RPC over the whole test, in order.
	/// Spawned counts network objects by Named(path).
	/// </summary>
	static int[] Sent(string rpc) { return Host.rpcs.Where(r => r.name == rpc).Select(r => (int)r.args[0]).ToArray(); }
	static int Spawned(string path) { return Host.networkInstantiated.Count(g => g.name == Named(path)); }
	static string[] Dropped(string prefab)
	{
		// Dropped gives the icon path of each item clone of the prefab.
		return Host.instantiated.Where(g => g.name == prefab + "(Clone)").Select(g => Shown(Host.Get<ItemScript>(g).b)).ToArray();
	}
	static void Saved(int aq, params int[] items)
	{
		// The story step key is written before boot. The items are slot, id and quantity triples.
		PreviewLabs.PlayerPrefs.SetInt("0aq", aq);
		SavedCharacter(0, 0, items);
	}

	// ---- G27 NPC dialogue ----
	[Fact]
	public void G27_talking_to_a_crew_member_shows_his_lines_one_click_at_a_time()
	{
		NewCharacter();
		// Meeting sets talking, the name, portrait 3 and the first line. Next shows the second
		// line.
		Meet("npcGafgard");
		Read();
		Assert.True(GameScript.talking);
		Assert.Equal("加夫嘉德", Game.txtTalkingName[1].text);
		Assert.Equal("mat/por/portrait3", Shown(Game.talkingPortrait));
		Assert.Equal("你想成为一名星系学员,对吗？", Said);
		Next();
		Assert.StartsWith("我可以给你些小提示", Said);
	}

	[Fact]
	public void G27_a_click_while_typing_shows_the_whole_line_the_portrait_blinks_and_the_last_click_ends()
	{
		NewCharacter();
		Meet("npcHelpBot");
		Read();
		// This click moves to the next line. The portrait blinks to 0.5 while that line is
		// written, and the next click finishes it at once, shows bit and resets the face. Two more
		// lines end the talk.
		Click("talking");
		Material face = Game.talkingPortrait.GetComponent<Renderer>().material;
		float blink = 0;
		for (int i = 0; i < 12; i++) { Host.Step(); blink = System.Math.Max(blink, face.mainTextureOffset.x); }
		Assert.Equal(0.5f, blink);
		Assert.True(MenuTalking.isWriting);
		Click("talking");
		Assert.False(MenuTalking.isWriting);
		Assert.EndsWith("(ESC)键就行了。", Talk.txtTalkingText[1].text);
		Assert.True(Talk.bit.activeSelf);
		Assert.Equal(0f, face.mainTextureOffset.x);
		Next(); Next();
		Assert.False(GameScript.talking);
		Assert.False(Game.menuTalking.activeSelf);
	}

	[Fact]
	public void G27_npcs_face_the_player_and_walking_away_ends_the_talk()
	{
		NewCharacter();
		Transform e = Host.Find("npcCard").transform.FindChild("e");
		// Walking right turns e to 180 and ends the talk. Walking back left turns e to 0.
		Meet("npcCard");
		Read();
		Assert.True(GameScript.talking);
		Hold("Right", 1);
		Assert.Equal(180f, e.eulerAngles.y, 3);
		Assert.False(GameScript.talking);
		Assert.False(Game.menuTalking.activeSelf);
		Hold("Left", 1.5f);
		Assert.Equal(0f, e.eulerAngles.y, 3);
	}

	[Fact]
	public void G27_flora_gives_her_medkits_once_into_the_bag()
	{
		NewCharacter();
		Meet("npcFlora");
		Read(); Next(); Next();
		Assert.StartsWith("对了，把这些医疗包拿去吧", Said);
		Next();
		// The last line sets quest1 to 1. A second talk gives nothing, so only one i3 clone is
		// dropped and slot 0 holds 8.
		Assert.Equal(1, Pref("quest1"));
		Assert.False(GameScript.talking);
		Tap("Up");
		Read(); Next(); Next();
		Assert.False(GameScript.talking);
		Assert.Equal(1, Host.instantiated.Count(g => g.name == "i3(Clone)"));
		Assert.Equal("8", Game.txtQ[0].text);
	}

	[Fact]
	public void G27_attacking_while_talking_ends_the_talk_and_enters_combat()
	{
		NewCharacter();
		Meet("npcGafgard");
		Read();
		// Holding the attack axis for a second ends the talk and enters combat.
		Host.Axis("攻击", -1);
		Host.Wait(1);
		Host.Axis("攻击", 0);
		Assert.True(GameScript.combatMode);
		Assert.False(GameScript.talking);
		Assert.False(Game.menuTalking.activeSelf);
	}

	// ---- G28 the allegiance storyline ----
	[Fact]
	public void G28_the_aether_crystal_used_in_the_HQ_repairs_the_reactor()
	{
		// At step 2, using item 46 at the HQ door moves to step 3, shows the crystal, empties slot
		// 0 and sends LevelUp2.
		Saved(2, 0, 46, 1);
		Meet("doorToHQ");
		Tap("UseItem1");
		Host.Wait(1);
		Assert.Equal(3, GameScript.allegianceQuest);
		Assert.True(Game.crystalObj.activeSelf);
		Assert.Equal("i/i0", Shown(Game.invIcon[0]));
		Assert.Contains(Host.rpcs, r => r.name == "LevelUp2");
	}

	[Fact]
	public void G28_atlas_gives_the_crystal_quest_and_the_crystal_waits_for_the_HQ()
	{
		Saved(1, 0, 46, 1);
		// Atlas's first line keeps step 1, and the next line moves it to 2. Using the crystal past
		// the nearest ship door changes neither the step nor the item.
		Meet("npcAtlas");
		Read();
		Assert.StartsWith("这个该死的以太反应器不起作用了", Said);
		Assert.Equal(1, GameScript.allegianceQuest);
		Next();
		Assert.Equal(2, GameScript.allegianceQuest);
		Use(Host.Objects().Where(g => g.name == "doorToShip").OrderBy(g => Vector3.Distance(g.transform.position, MenuScript.player.transform.position)).First());
		Assert.True(MenuScript.player.transform.position.y < 0);
		Tap("UseItem1");
		Host.Wait(1);
		Assert.Equal(2, GameScript.allegianceQuest);
		Assert.Equal("i/i46", Shown(Game.invIcon[0]));
	}

	[Fact]
	public void G28_atlas_takes_the_crystal_chunk_and_asks_for_the_missing_ores()
	{
		// Step 6 holds item 45 in slot 3, 100 of item 1 in slot 4, 50 of item 2 and 19 of item 5.
		// Atlas takes item 45 and moves to step 7, and his next line names 100 units while slot 4
		// stays at 100.
		Saved(6, 3, 45, 1, 4, 1, 100, 5, 2, 50, 6, 5, 19);
		Meet("npcAtlas");
		Read();
		Assert.Equal(7, GameScript.allegianceQuest);
		Assert.StartsWith("谢谢你的魔石碎片", Said);
		Assert.Equal("i/i0", Shown(Game.invIcon[3]));
		Next();
		Assert.StartsWith("所需要的只剩下100单位行星矿石", Said);
		Assert.Equal(7, GameScript.allegianceQuest);
		Assert.Equal("100", Game.txtQ[4].text);
	}

	[Fact]
	public void G28_the_story_choice_then_the_destroyers_defeat_rewards_the_choice()
	{
		Saved(8);
		Meet("npcAtlas");
		Read(); Next(); Next();
		Assert.True(Game.menuStory.activeSelf);
		Assert.StartsWith("Give me the MEGA WEAPON", Game.txtChoice0[1].text);
		// Button 1 saves choice 2 and step 9. dVict then gives step 10, sets the storyline key and
		// drops an i3 showing 2601.
		Click("bChoice1");
		Read();
		Assert.Equal(9, GameScript.allegianceQuest);
		Assert.Equal(2, Pref("0choice"));
		Assert.StartsWith("你个蠢货", Said);
		Camera.main.GetComponent<NetworkView>().RPC("dVict", RPCMode.All);
		Host.Wait(0.5f);
		Assert.Equal(10, GameScript.allegianceQuest);
		Assert.Equal(1, Pref("0故事线"));
		Assert.Equal(new[] { "i/i2601" }, Dropped("i3"));
	}

	[Fact]
	public void G28_escaping_the_destroyer_counts_at_step_4_and_its_defeat_only_at_step_9()
	{
		Saved(4);
		NetworkView view = MenuScript.player.GetComponent<NetworkView>();
		// At step 4, DS followed by ReloadLevel moves to step 5. At step 5, dVict changes nothing
		// and drops nothing.
		view.RPC("DS", RPCMode.All);
		view.RPC("ReloadLevel", RPCMode.All);
		Host.Wait(1);
		Assert.Equal(5, GameScript.allegianceQuest);
		Camera.main.GetComponent<NetworkView>().RPC("dVict", RPCMode.All);
		Host.Wait(0.5f);
		Assert.Equal(5, GameScript.allegianceQuest);
		Assert.Empty(Dropped("i3"));
	}

	// ---- G29 random events and boss warnings ----
	[Fact]
	public void G29_touching_the_vines_again_and_again_wakes_the_hivemind()
	{
		NewCharacter();
		District();
		Vector3 home = MenuScript.player.transform.position;
		Vector3 vine = Host.networkInstantiated.Select(g => (VineScript)g.GetComponent("VineScript")).First(v => v != null).vineBase.transform.position;
		// The walks stop once hivemindCounter is negative, with 100 rounds as the limit. Sent then
		// holds texts 1 and 2 and boss 1.
		for (int i = 0; i < 100 && GameScript.hivemindCounter >= 0; i++) { Walk(vine); Walk(home); }
		Read();
		Assert.Equal(new[] { 1, 2 }, Sent("EPICTEXT"));
		Assert.Equal(new[] { 1 }, Sent("BOSS"));
		Assert.Equal(1, Spawned("hivemind"));
		Assert.Contains("Au/hivemind", Host.sounds);
		Assert.Equal("哦不，是巢灵！快跑向传送门！！！", Said);
	}

	[Fact]
	public void G29_ore_mined_in_the_caves_warns_twice_then_calls_the_scarab()
	{
		NewCharacter();
		GameScript.challengeLevel = 2;
		GameScript.nextBiome = 2;
		District();
		GameObject[] ores = Host.networkInstantiated.Where(g => g && g.name == "矿物").ToArray();
		// Each of four ores is hit three times, the last one in biome 3. The first ore gives the
		// first warning, and the run ends with texts 4 and 5 and boss 2.
		for (int n = 0; n < 4; n++)
		{
			if (n == 3) SpawnerScript.curBiome = 3;
			for (int i = 0; i < 3; i++) ores[n].SendMessage("HitOre");
			Read();
			if (n == 0) Assert.Equal("有人说这些洞穴是岩石甲虫的巢穴。", Said);
		}
		Assert.Equal(new[] { 4, 5 }, Sent("EPICTEXT"));
		Assert.Equal(new[] { 2 }, Sent("BOSS"));
		Assert.Equal(1, Spawned("scarab"));
		Assert.Contains("Au/scarab", Host.sounds);
	}

	[Fact]
	public void G29_random_events_on_entering_a_district()
	{
		NewCharacter();
		// Biome 9 gives no event. Since Sent reads every call, the lists grow: 12 with a
		// glitterbug, then 10 and 11 with three pirates, then 10 and 13 with meteors.
		SpawnerScript.curBiome = 9;
		Enter(11, 6);
		Assert.Empty(Sent("EPICTEXT"));
		SpawnerScript.curBiome = 2;
		Enter(11, 6);
		Assert.Equal(new[] { 12 }, Sent("EPICTEXT"));
		Assert.Equal(1, Spawned("glitterbug"));
		Enter(35, 37);
		Assert.Equal(new[] { 12, 10, 11 }, Sent("EPICTEXT"));
		Assert.Equal(3, Spawned("pirate"));
		Enter(69, 31);
		Assert.Equal(new[] { 12, 10, 11, 10, 13 }, Sent("EPICTEXT"));
		Assert.True(Spawned("meteor") + Spawned("meteor2") > 0);
	}
	// the district is ready: the spawner puts the player in it (seeded: 11 glitter bug, 35 pirates, 69 meteors)
	static void Enter(int seed, float wait)
	{
		Host.Seed(seed);
		Game.TeleportPlayer(0);
		Host.Wait(wait);
	}

	// ---- G31 the arena book ----
	[Fact]
	public void G31_the_arena_book_summons_an_unlocked_boss()
	{
		// Only arena 0 is unlocked, so option 1 shows ???. bb0 closes the book, sets arenaSummoned
		// and spawns the millipede with boss 0.
		PreviewLabs.PlayerPrefs.SetInt("竞技场0", 1);
		NewCharacter();
		Meet("chaliceBook(Clone)");
		Assert.True(Game.menuBook.activeSelf);
		Assert.Equal("乌拉格拉克", Game.txtBookOption[0].text);
		Assert.Equal("???", Game.txtBookOption[1].text);
		Click("bb0");
		Read();
		Assert.False(Game.menuBook.activeSelf);
		Assert.True(GameScript.arenaSummoned);
		Assert.Equal(new[] { 0 }, Sent("BOSS"));
		Assert.Equal(1, Spawned("millipede"));
		Assert.StartsWith("小心！乌拉格拉克正朝你那边赶去", Said);
	}

	// bb2's scarab, dropped 20 right of and 45 above the book in the town, lands on the town's floor and charges the player
	[Fact]
	public void G31_the_scarab_summoned_from_the_book_comes_to_the_player_and_hurts_it()
	{
		PreviewLabs.PlayerPrefs.SetInt("竞技场2", 1);
		NewCharacter();
		Meet("chaliceBook(Clone)");
		Click("bb2");
		GameObject scarab = Host.networkInstantiated.Last(g => g.name == "scarab(Clone)");
		float near = 99;
		// Over ten seconds the smallest x distance between the scarab and the player is kept. It
		// must end below 4, with hp below 4.
		for (int i = 0; i < 100; i++, Host.Wait(0.1f)) near = System.Math.Min(near, System.Math.Abs(scarab.transform.position.x - MenuScript.player.transform.position.x));
		Assert.InRange(near, 0, 4);
		Assert.True(GameScript.hp < 4);
	}

	[Fact]
	public void G31_locked_bosses_are_refused_leaving_closes_the_book_and_a_summoned_arena_keeps_it_shut()
	{
		PreviewLabs.PlayerPrefs.SetInt("竞技场0", 1);
		NewCharacter();
		Meet("chaliceBook(Clone)");
		// bb1 is locked, so the book stays open with no boss. Walking away closes the book, and
		// once bb0 has summoned its boss, Up no longer opens it.
		Click("bb1");
		Assert.True(Game.menuBook.activeSelf);
		Assert.Empty(Sent("BOSS"));
		Hold("Right", 0.3f);
		Host.Wait(1);
		Assert.False(Game.menuBook.activeSelf);
		Meet("chaliceBook(Clone)");
		Click("bb0");
		Host.Wait(0.5f);
		Tap("Up");
		Assert.False(Game.menuBook.activeSelf);
		Assert.Equal(1, Spawned("millipede"));
	}

	// ---- G39 cheat codes and debug keys ----
	[Fact]
	public void G39_a_cheat_code_typed_in_the_inventory_gives_a_droid_into_the_bag()
	{
		NewCharacter();
		Tap("Inventory");
		// Y J K J K L typed in the inventory drops item 1030 with the glitter sound. A second
		// later the item sits in slot 6.
		Press(KeyCode.Y, KeyCode.J, KeyCode.K, KeyCode.J, KeyCode.K, KeyCode.L);
		Host.Wait(0.5f);
		Assert.Equal(new[] { "i/i1030" }, Dropped("i"));
		Assert.Contains("Au/glitter", Host.sounds);
		Host.Wait(1);
		Assert.Equal("i/i1030", Shown(Game.invIcon[6]));
	}

	[Fact]
	public void G39_codes_count_only_in_the_inventory_and_a_wrong_code_gives_nothing()
	{
		NewCharacter();
		// The same code outside the inventory gives nothing, and so does the wrong one. The
		// eleven-key sequence drops item 47.
		Press(KeyCode.Y, KeyCode.J, KeyCode.K, KeyCode.J, KeyCode.K, KeyCode.L);
		Tap("Inventory");
		Press(KeyCode.Y, KeyCode.L, KeyCode.L, KeyCode.L, KeyCode.K, KeyCode.K);
		Host.Wait(0.5f);
		Assert.Empty(Dropped("i"));
		Press(KeyCode.J, KeyCode.J, KeyCode.J, KeyCode.J, KeyCode.J, KeyCode.J, KeyCode.L, KeyCode.L, KeyCode.L, KeyCode.J, KeyCode.K);
		Host.Wait(0.5f);
		Assert.Equal(new[] { "i/i47" }, Dropped("i"));
	}

	[Fact]
	public void G39_debug_keys_work_only_in_debug_mode()
	{
		NewCharacter();
		int hp = GameScript.hp;
		// Without debug mode, X and C change neither the step nor hp. In debug mode, X raises the
		// step to 2 and sends LevelUp2, V then C bring it back to 1 and lower hp, and H restores
		// hp.
		Press(KeyCode.X, KeyCode.C);
		Assert.Equal(1, GameScript.allegianceQuest);
		Assert.Equal(hp, GameScript.hp);
		GameScript.debugMode = true;
		Press(KeyCode.X);
		Assert.Equal(2, GameScript.allegianceQuest);
		Assert.Contains(Host.rpcs, r => r.name == "LevelUp2");
		Press(KeyCode.V, KeyCode.C);
		Assert.Equal(1, GameScript.allegianceQuest);
		Assert.True(GameScript.hp < hp);
		Press(KeyCode.H);
		Assert.Equal(hp, GameScript.hp);
	}
}
