/*
 * Each station is driven through the same clicks a player makes. SavedCharacter and PlayerPrefs
 * keys write the save first, Station presses Up at an NPC, and Slot and Put pick items up from
 * inventory slots and drop them on station places. A station place is told apart from an inventory
 * slot by its tag. Results are read back as icon paths through Shown, counts through txtQ, and
 * refusals through the newest error text.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

// G9-G16: the stations of the ship and the town (forges, alchemy, recipe book, emblem forge, recycler,
// prism station, gear mods, quests, combat chips), opened with "Up" at their NPC and used with clicks
public class CraftTests : GameTest
{
	[Fact]
	public void G9_gear_forge_fuses_three_emblems_into_a_sword_whose_preview_shows_once_crafted()
	{
		// The triples after the first two arguments are slot, item id and count: emblems 101, 111
		// and 121 sit in slots 0 to 2 and again in 3 to 5.
		SavedCharacter(0, 0, 0, 101, 1, 1, 111, 1, 2, 121, 1, 3, 101, 1, 4, 111, 1, 5, 121, 1);
		Station("npc2101(Clone)");
		for (int i = 0; i < 3; i++) Put(i, "craft", i);
		// Before the recipe has been crafted once, the preview is blank (i0).
		Assert.Equal("i/i0", Shown(Game.previewObj));
		// Six clicks fill the craft bar.
		for (int i = 0; i < 6; i++) Click("bCraft");
		// Output place 3 holds sword 300, and the inputs are consumed.
		Assert.Equal("i/i300", Shown(Game.craftIcon[3]));
		Assert.Equal("i/i0", Shown(Game.craftIcon[0]));
		// Clicking the output picks the sword up; Slot(6) drops it into slot 6.
		Click("3", "craft", 16);
		Slot(6);
		Assert.Equal("i/i300", Shown(Game.invIcon[6]));
		for (int i = 0; i < 3; i++) Put(i + 3, "craft", i);
		// Now that the recipe is known, the same three emblems preview the sword before crafting.
		Assert.Equal("i/i300", Shown(Game.previewObj));
	}

	[Fact]
	public void G9_forge_wants_different_emblems_of_one_level_their_order_picks_the_gear()
	{
		// 0p2r0 marks a recipe as crafted, so its preview shows.
		PlayerPrefs.SetInt("0p2r0", 1);
		SavedCharacter(0, 0, 0, 111, 1, 1, 101, 1, 2, 122, 1, 3, 121, 1, 4, 11, 1);
		Station("npc2101(Clone)");
		// Item 11 is refused: it stays held instead of filling the input, and Slot(4) puts it
		// back.
		Put(4, "craft", 0);
		Assert.True(Game.holdingItemObj.activeSelf);
		Assert.Equal("i/i11", Shown(Game.holdingItemIcon));
		Slot(4);
		Put(0, "craft", 0);
		Put(1, "craft", 1);
		Put(2, "craft", 2);
		// 111, 101 and 122 mix levels, so there is no preview.
		Assert.Equal("i/i0", Shown(Game.previewObj));
		Put(3, "craft", 2);
		// 111, 101, 121 preview gear 400, while 101, 111, 121 in the first test made sword 300:
		// the order picks the gear.
		Assert.Equal("i/i400", Shown(Game.previewObj));
	}

	[Fact]
	public void G9_alchemy_mixes_ingredients_and_the_ultimate_forge_wants_level_10_gear()
	{
		// The gear in slot 4 gets this exp, enough for level 10; the gear in slot 3 stays lower.
		PlayerPrefs.SetInt("04exp", 99999);
		SavedCharacter(0, 0, 0, 11, 1, 1, 21, 1, 2, 31, 1, 3, 300, 1, 4, 300, 1, 5, 89, 1);
		Station("npc2104(Clone)");
		Forge(0, 1, 2);
		// Ingredients 11, 21 and 31 make item 60.
		Assert.Equal("i/i60", Shown(Game.craftIcon[3]));
		// Cancel closes the station.
		Tap("Cancel");
		Station("npcUltimate(Clone)");
		Put(3, "craft", 0);
		Assert.Equal("装备需要达到10级！", LastError());
		// The refused gear leaves the input empty, and Slot(3) returns it.
		Assert.Equal("i/i0", Shown(Game.craftIcon[0]));
		Slot(3);
		Put(4, "craft", 0);
		// Prism 89 goes in input 2; with the level 10 gear it makes 312, and input 2 is consumed.
		Put(5, "craft", 2);
		for (int i = 0; i < 6; i++) Click("bCraft");
		Assert.Equal("i/i312", Shown(Game.craftIcon[3]));
		Assert.Equal("i/i0", Shown(Game.craftIcon[2]));
	}

	[Fact]
	public void G10_a_crafted_recipe_stays_unlocked_after_save_and_load_and_quick_crafts()
	{
		SavedCharacter(0, 0, 0, 101, 1, 1, 111, 1, 2, 121, 1, 3, 101, 1, 4, 111, 1, 5, 121, 1);
		Station("npc2101(Clone)");
		Forge(0, 1, 2);
		Tap("Cancel");
		// Everything is reloaded from the save.
		SaveAndContinue();
		Station("npc2101(Clone)");
		Click("bRecipe");
		// Only the crafted recipe is unlocked.
		Assert.False(Game.recipeLock[0].activeSelf);
		Assert.True(Game.recipeLock[1].activeSelf);
		// Clicking recipe 0 crafts straight from the emblems in slots 3 to 5 into the held item.
		Click("0", "recipe", 16);
		Slot(6);
		Assert.Equal("i/i300", Shown(Game.invIcon[6]));
		Assert.Equal("i/i0", Shown(Game.invIcon[3]));
	}

	[Fact]
	public void G10_recipe_book_pages_locks_and_missing_materials()
	{
		PlayerPrefs.SetInt("0p1r0", 1);
		SavedCharacter(0, 0);
		Station("npc2101(Clone)");
		Click("bRecipe");
		// Down from page 1 wraps to the last page, 6, and Up from 6 wraps back to 1.
		Click("bRecDown");
		Assert.Equal("Page 6/6", Text(Game.txtRecipeUnlocked));
		Click("bRecUp");
		Assert.Equal("Page 1/6", Text(Game.txtRecipeUnlocked));
		Click("0", "recipe", 16);
		Assert.DoesNotContain(Host.instantiated, g => g.name == "txtError(Clone)");
		// Recipe 6 needs materials that the empty character lacks.
		Click("6", "recipe", 16);
		Assert.Equal("材料不足！", LastError());
	}

	[Fact]
	public void G10_an_ultimate_armor_recipe_on_the_last_page_stays_unlocked_after_save_and_load()
	{
		// Gear 800 in slot 0 gets exp enough for level 10.
		PlayerPrefs.SetInt("00exp", 99999);
		SavedCharacter(0, 0, 0, 800, 1, 1, 89, 1);
		Station("npcUltimate(Clone)");
		Put(0, "craft", 0);
		Put(1, "craft", 2);
		for (int i = 0; i < 6; i++) Click("bCraft");
		Tap("Cancel");
		SaveAndContinue();
		Station("npcUltimate(Clone)");
		Click("bRecipe");
		Click("bRecDown");
		Assert.Equal("Page 6/6", Text(Game.txtRecipeUnlocked));
		// Only the first ultimate lock opens.
		Assert.False(Game.ultLocks[0].activeSelf);
		Assert.True(Game.ultLocks[1].activeSelf);
	}

	[Fact]
	public void G11_emblem_forge_turns_ten_materials_into_an_emblem()
	{
		SavedCharacter(0, 0, 0, 11, 25);
		Station("npc2102(Clone)");
		Click("bEmblem");
		Slot(0);
		// Clicking the picked-up stack in emblem mode makes two emblems from 20, leaving 5 of the
		// 25.
		Slot(0);
		Assert.Equal("i/i111", Shown(Game.invIcon[1]));
		Assert.Equal("2", Game.txtQ[1].text);
		Assert.Equal("5", Game.txtQ[0].text);
		Slot(0);
		// With 5, short of 10, the emblem cursor goes away and the count stays.
		Assert.False(Game.cursorEmblemForge.activeSelf);
		Assert.Equal("5", Game.txtQ[0].text);
	}

	[Fact]
	public void G12_recycler_destroys_an_item_but_never_credits()
	{
		// Sword 300 is in slot 0, with 100 credits (52) in slot 1.
		SavedCharacter(0, 0, 0, 300, 1, 1, 52, 100);
		Station("npcTrasher");
		Click("bTrasher");
		Slot(0);
		Assert.Equal("i/i0", Shown(Game.invIcon[0]));
		// Credits are refused, and the cursor drops.
		Slot(1);
		Assert.Equal("i/i52", Shown(Game.invIcon[1]));
		Assert.False(Game.cursorTrasher.activeSelf);
	}

	[Fact]
	public void G13_prism_station_polishes_rough_prisms_only()
	{
		// Two rough prisms 86 become two prisms 89.
		SavedCharacter(0, 0, 0, 86, 2, 1, 11, 1);
		Station("npcPrism(Clone)");
		Click("bPrism");
		Slot(0);
		Assert.Equal("i/i89", Shown(Game.invIcon[0]));
		Assert.Equal("2", Game.txtQ[0].text);
		// Item 11 is not a rough prism: it is left unchanged, and the cursor drops.
		Slot(1);
		Assert.Equal("i/i11", Shown(Game.invIcon[1]));
		Assert.False(Game.cursorPrism.activeSelf);
	}

	[Fact]
	public void G14_gear_mod_adds_an_aspect_to_a_gear()
	{
		SavedCharacter(0, 0, 0, 300, 1, 1, 201, 2);
		Station("npcGearMod(Clone)");
		Put(0, "mod", 0);
		Slot(1);
		// bAddMod0 uses the held mod on aspect 0, at level 1.
		Click("bAddMod0");
		Assert.EndsWith(" 1", Game.txtMods[0].text);
		Slot(1);
		// The gear is taken back from the mod place into slot 0, keeping its aspect.
		Click("0", "mod", 16);
		Slot(0);
		Assert.Equal("i/i300", Shown(Game.invIcon[0]));
		Assert.EndsWith(" 1", Game.itemAspect[0].text);
	}

	[Fact]
	public void G14_mod_rules_one_aspect_per_kind_up_to_level_5_and_gear_only()
	{
		SavedCharacter(0, 0, 0, 300, 1, 1, 201, 9, 2, 11, 1);
		Station("npcGearMod(Clone)");
		// Item 11 is not gear, so the mod place shows -.
		Put(2, "mod", 0);
		Assert.Equal("-", Game.txtMods[0].text);
		Slot(2);
		Put(0, "mod", 0);
		Slot(1);
		// Six clicks stop at level 5, using 5 of the 9 mods, so 4 stay held.
		for (int i = 0; i < 6; i++) Click("bAddMod0");
		// A second aspect of the same mod kind is refused.
		Click("bAddMod1");
		Assert.EndsWith(" 5", Game.txtMods[0].text);
		Assert.Equal("Place Mod", Game.txtMods[1].text);
		Assert.Equal("4", Game.holdingItemTxt.text);
	}

	[Fact]
	public void G15_deliver_quest_pays_its_reward()
	{
		// A deliver quest (type 1) for 5 of item 11, paying 100 credits.
		Quest(0, 1, 5, 11, 0, 52, 100);
		SavedCharacter(0, 0, 0, 11, 5);
		Station("npcQuest(Clone)");
		Put(0, "quest", 0);
		Assert.EndsWith("完成！", Game.txtQuestReward[0].text);
		Click("0", "quest", 16);
		Slot(1);
		Assert.Equal("i/i52", Shown(Game.invIcon[1]));
		Assert.Equal("100", Game.txtQ[1].text);
		Assert.Equal("已完成远征：1", Text(Game.txtQuestsCompleted));
		// Progress resets once the reward is paid.
		Assert.Equal(0, GameScript.quest[0].numberOf2);
		Host.Wait(1);
		// Exp orbs worth 100 also drop.
		Assert.Equal(100, Host.instantiated.Where(g => g.name.StartsWith("exp")).Sum(g => Host.Get<EXPScript>(g).exp));
	}

	[Fact]
	public void G15_defeat_quests_count_enemy_ids_bosses_at_their_challenge_level_and_the_npc_shows_it()
	{
		// Quest 0 asks for 2 of enemy 3; quest 1 asks for 1 of enemy 6 at challenge 1.
		Quest(0, 2, 2, 3, 0, 52, 100);
		Quest(1, 2, 1, 6, 1, 89, 1);
		SavedCharacter(0, 0);
		GameObject mark = Host.Get<QuestNPC>(Host.Find("npcQuest(Clone)")).exclamation;
		Host.Wait(0.5f);
		Assert.False(mark.activeSelf);
		Camera.main.SendMessage("EnemyID", 3);
		Camera.main.SendMessage("EnemyID", 3);
		// Enemy 6 at challenge 0 does not count for quest 1.
		Camera.main.SendMessage("EnemyID", 6);
		Host.Wait(0.5f);
		Assert.Equal(2, GameScript.quest[0].numberOf2);
		Assert.Equal(0, GameScript.quest[1].numberOf2);
		// The exclamation mark shows once quest 0 is done.
		Assert.True(mark.activeSelf);
		GameScript.challengeLevel = 1;
		Camera.main.SendMessage("EnemyID", 6);
		Host.Step();
		Assert.Equal(1, GameScript.quest[1].numberOf2);
	}

	[Fact]
	public void G15_shuffle_wants_1500_credits()
	{
		// Two stacks of 1000 credits, 2000 in all.
		SavedCharacter(0, 0, 0, 52, 1000, 1, 52, 1000);
		Station("npcQuest(Clone)");
		Quest old = GameScript.quest[0];
		Slot(1);
		Click("bShuffle");
		// One stack of 1000 is short of 1500: no shuffle and one error.
		Assert.Same(old, GameScript.quest[0]);
		Assert.Equal("1000", Game.txtQ[0].text);
		Assert.Single(Host.instantiated, g => g.name == "txtError(Clone)");
		Slot(1);
		Click("bShuffle");
		Assert.NotSame(old, GameScript.quest[0]);
		Assert.Equal("i/i0", Shown(Game.invIcon[0]));
		// Paying 1500 empties slot 0 and leaves 500 in slot 1.
		Assert.Equal("500", Game.txtQ[1].text);
	}

	[Fact]
	public void G16_a_passive_chip_in_the_loadout_raises_max_hp()
	{
		// Chip 102 is saved in stash place 10.
		PlayerPrefs.SetInt("0cc10", 102);
		SavedCharacter(0, 0);
		Station("npc2103(Clone)");
		Assert.Equal(3, GameScript.maxhp);
		Click("10", "combat", 16);
		// Moving it to loadout place 0 raises max hp from 3 to 7.
		Click("0", "combat", 16);
		Assert.Equal(7, GameScript.maxhp);
		Assert.Equal("cc/cc102", Shown(Game.combatChipObj[0]));
		Assert.Equal("cc/cc0", Shown(Game.combatChipObj[10]));
	}

	[Fact]
	public void G16_chips_swap_places_in_the_loadout()
	{
		PlayerPrefs.SetInt("0cc0", 2);
		PlayerPrefs.SetInt("0cc10", 102);
		SavedCharacter(0, 0);
		Station("npc2103(Clone)");
		Click("10", "combat", 16);
		Click("0", "combat", 16);
		// Clicking 10 again swaps the chips, and chip 2 goes back to place 10.
		Click("10", "combat", 16);
		Assert.Equal("cc/cc102", Shown(Game.combatChipObj[0]));
		Assert.Equal("cc/cc2", Shown(Game.combatChipObj[10]));
	}

	[Fact]
	public void G16_augment_16_has_no_chip_menu()
	{
		PlayerPrefs.SetInt("0扩充", 16);
		SavedCharacter(0, 0);
		Station("npc2103(Clone)");
		// With this saved value, Up at the chip NPC opens no menu.
		Assert.False(GameScript.inventoryOpen);
	}

	// the player goes to the station's NPC that the scene holds and presses Up
	static void Station(string npc) { Use(Host.Find(npc)); }

	/// <summary>
	/// Inventory slots are untagged objects named by their index.
	/// </summary>
	static void Slot(int i) { Click(i.ToString(), "Untagged", 16); }

	// an inventory slot's item onto a slot of a station
	static void Put(int from, string tag, int to)
	{
		Slot(from);
		Click(to.ToString(), tag, 16);
	}

	// three inventory slots into the three inputs, and the craft button until the bar is full
	static void Forge(params int[] from)
	{
		for (int i = 0; i < 3; i++) Put(from[i], "craft", i);
		for (int i = 0; i < 6; i++) Click("bCraft");
	}

	// a quest that an earlier game saved in quest slot n
	static void Quest(int n, int type, int number, int thing, int tier, int reward, int rewardQ)
	{
		// Keys prefixed with n save one quest; the tier is written to both qChallenge and qTier.
		PlayerPrefs.SetInt(n + "qType", type);
		PlayerPrefs.SetInt(n + "qNumberOf", number);
		PlayerPrefs.SetInt(n + "qThingID", thing);
		PlayerPrefs.SetInt(n + "qChallenge", tier);
		PlayerPrefs.SetInt(n + "qTier", tier);
		PlayerPrefs.SetInt(n + "qRewardID", reward);
		PlayerPrefs.SetInt(n + "qRewardQ", rewardQ);
	}

	static string LastError()
	{
		// The newest error text.
		GameObject t = Host.instantiated.Last(g => g.name == "txtError(Clone)");
		return ((TxtScript)t.GetComponent("TxtScript")).text[0].text;
	}
}
