// The jobs of the game scene: entering, saving, pause, inventory and items (G1-G8).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The tests here run one after another on the same Host. GameTest's constructor resets the Host,
/// restores every static of the game's scripts and empties the prefs file. Its Dispose then fails
/// the test if the game raised any exception, even after every assertion passed.
/// </summary>
public class EnterTests : GameTest
{
	// an inventory slot: a layer-16 collider named by its number, tagged by its panel
	static GameObject Slot(int n, string tag = "Untagged") { return Click(n.ToString(), tag, 16); }

	static void Hover(int n, string tag = "Untagged")
	{
		// The slot is looked up the same way as in Slot (by number, tag and layer 16), but only
		// its position is used, so nothing is clicked.
		Vector3 p = Scenes.Button(n.ToString(), tag, 16).transform.position;
		Host.Mouse(p.x, p.y);
		// One frame is stepped so the game's per-frame code sees the new pointer position before
		// the test reads the tooltip.
		Host.Step();
	}

	static void RightClick(int n)
	{
		// Unlike Click in GameTest, no wait follows, so the caller asserts the state straight
		// after this click.
		Host.Click(Scenes.Button(n.ToString(), "Untagged", 16), 1);
	}

	// the player walks onto something lying in the ship, once it can be picked up
	static void Touch(GameObject thing)
	{
		Host.Wait(2);
		// The player is placed on the item rather than walked there, so reaching it needs no path.
		MenuScript.player.transform.position = thing.transform.position;
		Host.Wait(0.5f);
	}

	/// <summary>
	/// dx places the item beside the player: 12 units to the right by default, and -12 puts it on
	/// the left so a second item does not land on the first.
	/// </summary>
	static GameObject Loot(int id, float dx = 12)
	{
		Game.SpawnDroppedItem(id, MenuScript.player.transform.position + new Vector3(dx, 0, 0));
		// The returned object is whatever Host network-instantiated last, so this relies on
		// SpawnDroppedItem creating the item as its final network instantiation.
		return Host.networkInstantiated.Last();
	}

	// the player walks to the storage keeper and presses Up
	static void OpenStorage()
	{
		Use(Host.Find("npcStorage"));
	}

	static string ErrorShown()
	{
		// Destroyed objects compare false in Unity, so the g check skips error texts already gone,
		// and Last picks the newest one when several were shown.
		return Host.Get<TxtScript>(Host.instantiated.Last(g => g && g.name == "txtError(Clone)")).text[0].text;
	}

	static void Die()
	{
		// Two hits of 999 are sent two seconds apart, and the further second lets the death
		// handling run before GameScript.dead is checked.
		MenuScript.player.SendMessage("TD", 999);
		Host.Wait(2);
		MenuScript.player.SendMessage("TD", 999);
		Host.Wait(1);
	}

	[Fact]
	public void G1_a_new_character_enters_the_ship_with_its_starting_gear()
	{
		NewCharacter(0, "Bob");
		Assert.True(Network.isServer);
		Assert.Contains(MenuScript.player, Host.networkInstantiated);
		Assert.Equal("Bob", Text(Game.txtName));
		// A new character has gear in slots 36 and 37 and three of item 60 in slot 0. The gear in
		// slot 36 is the same id that equippedIDs[0] holds.
		Assert.Equal("i/i350", Shown(Game.invIcon[36]));
		Assert.Equal("i/i601", Shown(Game.invIcon[37]));
		Assert.Equal("i/i60", Shown(Game.invIcon[0]));
		Assert.Equal("3", Game.txtQ[0].text);
		Assert.Equal("cc/cc1", Shown(Game.combatChipObj[0]));
		Assert.Equal("4/4", Text(Game.txtHP));
		Assert.Equal(350, GameScript.equippedIDs[0]);
		// Host.buffer is searched, not Host.rpcs, so the appearance call must be one that Host
		// keeps in its buffer.
		Assert.Contains(Host.buffer, r => r.name == "UA" && r.view.gameObject == MenuScript.playerAppearance);
		Assert.Equal(1, Pref("0开始"));
	}

	[Fact]
	public void G1_another_class_starts_with_its_own_weapon()
	{
		StartMenu();
		Click("bPlay");
		Click("bs0");
		// Choosing bTrait1 before creating changes the class to 9, and that class starts with item
		// 400 in gear slot 36 instead of 350.
		Click("bTrait1");
		Click("bCreate");
		Host.Wait(2);
		Assert.Equal(9, Menuu.curClass);
		Assert.Equal("i/i400", Shown(Game.invIcon[36]));
	}

	[Fact]
	public void G1_a_character_continued_without_saved_hp_comes_in_with_full_hp()
	{
		// Only the character flag and name are saved, with no hp pref. The HP shown (3/3) differs
		// from a new character's 4/4.
		PreviewLabs.PlayerPrefs.SetInt("0isChar", 1);
		PreviewLabs.PlayerPrefs.SetString("0名称", "Ann");
		StartMenu();
		Click("bPlay");
		Click("bs0");
		Host.Wait(2);
		Assert.Equal("3/3", Text(Game.txtHP));
	}

	[Fact]
	public void G1_the_game_scene_loaded_before_the_menu_goes_back_to_it()
	{
		// Loading scene 1 first must end in scene 0 with a Menuu on the main camera within half a
		// second.
		Host.LoadScene(1);
		Host.Wait(0.5f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(Menu);
	}

	[Fact]
	public void G2_save_and_quit_then_continue_keeps_items_level_and_storage()
	{
		NewCharacter(0, "Bob");
		// The exp orb appears six units above the player and is collected during the wait. This
		// raises the saved level to 6, which the menu label and playerLevel later show.
		Object.Instantiate(Resources.Load("exp/exp6"), MenuScript.player.transform.position + new Vector3(0, 6, 0), Quaternion.identity);
		Host.Wait(2);
		OpenStorage();
		// Clicking slot 0 then storage slot 3 moves the stack of three into storage. Clicking 36
		// then 7 moves the gear into the bag, so gear slot 36 is empty after continuing.
		Slot(0);
		Slot(3, "storage");
		Slot(36);
		Slot(7);
		// The first Cancel closes the inventory and storage, and only the second opens the pause
		// menu that holds bQuit.
		Tap("Cancel");
		Tap("Cancel");
		Click("bQuit");
		Host.Wait(1);
		Assert.Equal(0, Application.loadedLevel);
		Click("bPlay");
		Assert.Equal("Bob等级6", Menu.txtCharName[0].text);
		Click("bs0");
		Host.Wait(2);
		Assert.Equal(6, GameScript.playerLevel);
		Assert.Equal("i/i350", Shown(Game.invIcon[7]));
		Assert.Equal("i/i0", Shown(Game.invIcon[36]));
		Assert.Equal("i/i60", Shown(Game.storageIcon[3]));
		Assert.Equal("3", Game.txtQStorage[3].text);
	}

	[Fact]
	public void G2_a_lost_connection_saves_the_game()
	{
		NewCharacter(0, "Bob");
		Tap("Inventory");
		Slot(0);
		Slot(4);
		// The stack is moved from slot 0 to slot 4 first, so the saved prefs show whether the
		// disconnect saved the current bag rather than the starting one.
		Network.Disconnect();
		Host.Wait(1);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(60, Pref("04id"));
		Assert.Equal(0, Pref("00id"));
	}

	[Fact]
	public void G2_closing_the_game_saves_it()
	{
		NewCharacter(0, "Bob");
		Tap("Inventory");
		Slot(0);
		Slot(4);
		Application.Quit();
		Host.Wait(1);
		PreviewLabs.PlayerPrefs.fileName = PreviewLabs.PlayerPrefs.fileName;
		Assert.Equal(60, Pref("04id"));
	}

	[Fact]
	public void G2_a_dead_character_is_erased_when_leaving()
	{
		NewCharacter(0, "Bob");
		Die();
		Assert.True(GameScript.dead);
		Click("bMainMenu");
		Host.Wait(1);
		Click("bPlay");
		// After death and leaving, slot 0 reads as empty in the menu, and its character flag, gear
		// and other prefs read 0.
		Assert.Equal("空", Menu.txtCharName[0].text);
		Assert.Equal(0, Pref("0isChar"));
		Assert.Equal(0, Pref("036id"));
		Assert.Equal(0, Pref("0生存时间"));
	}

	[Fact]
	public void G3_pause_and_change_the_options()
	{
		NewCharacter();
		Tap("Cancel");
		Assert.True(GameScript.pausing);
		// Pausing stops game time, and Resume must restore a time scale of 1 and hide the pause
		// menu.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("保存并退出", Text(Game.txtQuit));
		Click("bOptions");
		Assert.Equal("全屏：关闭", Text(Game.txtfullscreen));
		Click("bHigherM");
		Click("bLowerS");
		Click("bFullscreen");
		Assert.Equal("2", Text(Game.txtMusic));
		Assert.Equal("1", Text(Game.txtSound));
		Assert.Equal(1, Pref("soundLevel"));
		Assert.Equal("全屏：开启", Text(Game.txtfullscreen));
		Assert.Equal(1, Pref("全屏"));
		Click("bResume");
		Assert.False(GameScript.pausing);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Game.menuPause.activeSelf);
	}

	[Fact]
	public void G3_cancel_closes_the_inventory_first_and_the_pause_holds_it_shut()
	{
		NewCharacter();
		Tap("Inventory");
		Tap("Cancel");
		Assert.False(GameScript.inventoryOpen);
		Assert.False(GameScript.pausing);
		// Setting inInstance directly changes the quit label shown on pause. While paused,
		// Inventory does not open the bag, yet the option buttons still work.
		GameScript.inInstance = true;
		Tap("Cancel");
		Assert.Equal("不保存退出", Text(Game.txtQuit));
		Tap("Inventory");
		Assert.False(GameScript.inventoryOpen);
		Click("bLowerM");
		Click("bLowerM");
		Assert.Equal("10", Text(Game.txtMusic));
		Tap("Cancel");
		Assert.False(GameScript.pausing);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void G4_the_inventory_opens_with_stats_and_a_gear_tooltip()
	{
		NewCharacter();
		Tap("Inventory");
		Assert.True(GameScript.inventoryOpen);
		Assert.Contains("Au/invOpen", Host.sounds);
		Assert.Equal("0/10", Text(Game.txtEXP));
		Assert.EndsWith("等级1", Text(Game.txtClass));
		Hover(37);
		Assert.True(Game.hoverItem.activeSelf);
		Assert.Equal("学员圆盾", Game.itemName.text);
		Assert.True(Game.txtStats.activeSelf);
		Assert.Equal("+2", Game.itemStat[0].text);
		Tap("Inventory");
		Assert.False(GameScript.inventoryOpen);
		Assert.False(Game.inventoryMain.activeSelf);
	}

	[Fact]
	public void G4_tooltips_differ_for_items_stats_and_empty_slots()
	{
		NewCharacter();
		Tap("Inventory");
		Hover(0);
		Assert.Equal("恢复2生命值。", Game.itemDesc.text);
		Assert.False(Game.txtStats.activeSelf);
		// A stat tooltip is the object named 1 with tag stat. It fills txtHoverStat and leaves
		// itemName empty, while the empty slot 9 hides the tooltip entirely.
		Hover(1, "stat");
		Assert.Equal("体力", Text(Game.txtHoverStat));
		Assert.Equal("", Game.itemName.text);
		Hover(9);
		Assert.False(Game.hoverItem.activeSelf);
	}

	[Fact]
	public void G5_take_an_item_and_place_it_in_another_slot()
	{
		NewCharacter();
		Tap("Inventory");
		Slot(0);
		Assert.True(Game.holdingItemObj.activeSelf);
		Assert.Equal("i/i60", Shown(Game.holdingItemIcon));
		Slot(5);
		Assert.Equal("i/i60", Shown(Game.invIcon[5]));
		Assert.Equal("3", Game.txtQ[5].text);
		Assert.Equal("i/i0", Shown(Game.invIcon[0]));
		Assert.False(Game.holdingItemObj.activeSelf);
	}

	[Fact]
	public void G5_split_place_one_and_stack_up_to_9999()
	{
		// Slot 0 holds 7 of item 60 and slot 1 holds 9998. A right click on slot 0 leaves 3 and
		// holds 4, and one on the empty slot 9 places 1, leaving 3 held. A click on slot 0 merges
		// 3 + 3 = 6. Taking those 6 to slot 1 fills it to 9999 and keeps the remaining 5 in hand.
		SavedCharacter(0, 0, 0, 60, 7, 1, 60, 9998);
		Tap("Inventory");
		RightClick(0);
		Assert.Equal("3", Game.txtQ[0].text);
		Assert.Equal("4", Game.holdingItemTxt.text);
		RightClick(9);
		Assert.Equal("i/i60", Shown(Game.invIcon[9]));
		Assert.Equal("3", Game.holdingItemTxt.text);
		Slot(0);
		Assert.Equal("6", Game.txtQ[0].text);
		Assert.False(Game.holdingItemObj.activeSelf);
		Slot(0);
		Slot(1);
		Assert.Equal("9999", Game.txtQ[1].text);
		Assert.Equal("5", Game.holdingItemTxt.text);
	}

	[Fact]
	public void G5_equip_into_a_gear_slot_and_a_wrong_slot_is_refused()
	{
		// Item 301 from slot 1 placed on slot 36 swaps with the 350 there, updates equippedIDs[0]
		// and sends exactly one more UA call. Slots 37 and 38 then both leave the held 350 in
		// hand.
		SavedCharacter(0, 0, 36, 350, 1, 37, 601, 1, 1, 301, 1);
		Tap("Inventory");
		int sent = Host.rpcs.Count(r => r.name == "UA");
		Slot(1);
		Slot(36);
		Assert.Equal("i/i301", Shown(Game.invIcon[36]));
		Assert.Equal(301, GameScript.equippedIDs[0]);
		Assert.Equal(sent + 1, Host.rpcs.Count(r => r.name == "UA"));
		Assert.Equal("i/i350", Shown(Game.holdingItemIcon));
		Slot(37);
		Assert.Equal("不能放入此栏位！", ErrorShown());
		Assert.Equal("i/i601", Shown(Game.invIcon[37]));
		Slot(38);
		Assert.Equal("i/i0", Shown(Game.invIcon[38]));
		Assert.Equal("i/i350", Shown(Game.holdingItemIcon));
	}

	[Fact]
	public void G5_gear_shift_clicked_into_storage_takes_its_aspects_and_leaves_the_race()
	{
		PreviewLabs.PlayerPrefs.SetInt("0种族", 3);
		PreviewLabs.PlayerPrefs.SetInt("040a0", 202);
		PreviewLabs.PlayerPrefs.SetInt("040aL0", 4);
		SavedCharacter(0, 0, 40, 901, 1);
		OpenStorage();
		// GEARSTAT's second entry is 7 while the gear sits in slot 40. Shift-clicking with storage
		// open moves the gear to storage slot 0, zeroes all six entries, and equippedIDs[4]
		// becomes 3, the value stored under the race pref.
		Assert.Equal(new[] { 0, 7, 0, 0, 0, 0 }, GameScript.GEARSTAT);
		Host.Key(KeyCode.LeftShift, true);
		Slot(40);
		Assert.Equal("i/i901", Shown(Game.storageIcon[0]));
		Assert.Equal(new int[6], GameScript.GEARSTAT);
		Assert.Equal(3, GameScript.equippedIDs[4]);
	}

	[Fact]
	public void G5_with_three_droids_out_a_fourth_is_not_swapped_into_the_hot_bar()
	{
		// Slots 42, 43 and 44 each hold item 1000. Item 1001 from slot 10 is then refused by slot
		// 0, which keeps its 60, and the error is shown.
		SavedCharacter(0, 0, 42, 1000, 1, 43, 1000, 1, 44, 1000, 1, 0, 60, 1, 10, 1001, 1);
		Tap("Inventory");
		Slot(10);
		Slot(0);
		Assert.Equal("i/i60", Shown(Game.invIcon[0]));
		Assert.Equal("i/i1001", Shown(Game.holdingItemIcon));
		Assert.Equal("不能放入此栏位！", ErrorShown());
	}

	[Fact]
	public void G5_an_item_let_go_outside_or_held_on_closing_is_dropped()
	{
		NewCharacter();
		Tap("Inventory");
		Slot(36);
		// The click lands on a layer-17 object outside the slots. It drops the held gear and
		// clears equippedIDs[0], and the stack held when the inventory closes is dropped second.
		Click("floor", "Untagged", 17);
		Assert.False(Game.holdingItemObj.activeSelf);
		Assert.Equal(0, GameScript.equippedIDs[0]);
		Slot(0);
		Tap("Inventory");
		List<GameObject> drops = Host.networkInstantiated.Where(g => g.name == "i2(Clone)").ToList();
		Assert.Equal(new[] { "i/i350", "i/i60" }, drops.Select(g => Shown(Host.Get<ItemScript>(g).b)));
		Assert.Equal("i/i0", Shown(Game.invIcon[0]));
	}

	[Fact]
	public void G6_dropped_loot_falls_and_walking_over_it_puts_it_in_the_bag()
	{
		NewCharacter();
		GameObject loot = Loot(61);
		Host.Wait(2);
		// The loot must come to rest at the player's height, compared to one decimal place.
		Assert.Equal(MenuScript.player.transform.position.y, loot.transform.position.y, 1);
		Host.Button("Right", true);
		Host.Wait(1);
		Host.Button("Right", false);
		Assert.Equal("i/i61", Shown(Game.invIcon[1]));
		Assert.Contains("Au/pickup", Host.sounds);
		Host.Wait(2.5f);
		// A destroyed object compares false, so this checks that the picked-up loot is removed
		// within 2.5 seconds.
		Assert.False(loot);
	}

	[Fact]
	public void G6_chips_and_exp_orbs_are_picked_up()
	{
		NewCharacter();
		GameObject chip = (GameObject)Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position + new Vector3(12, 0, 0), Quaternion.identity, 0);
		// The chip RPC with 5 fills the next free chip slot, index 1, and the exp3 orb lifts a new
		// character to level 2 with 15 of 36 exp.
		chip.GetComponent<NetworkView>().RPC("Chip", RPCMode.AllBuffered, 5);
		Touch(chip);
		Assert.Equal("cc/cc5", Shown(Game.combatChipObj[1]));
		Touch((GameObject)Object.Instantiate(Resources.Load("exp/exp3"), MenuScript.player.transform.position + new Vector3(0, 6, 0), Quaternion.identity));
		Assert.Equal(2, GameScript.playerLevel);
		Tap("Inventory");
		Assert.Equal("15/36", Text(Game.txtEXP));
	}

	[Fact]
	public void G6_a_clients_pickup_request_is_answered_with_success_once_and_an_exp_orb_so_taken_is_hidden_in_every_game()
	{
		NewCharacter();
		GameObject loot = Loot(61);
		Host.Wait(0.5f);
		// The same Set request sent twice adds item 61 only once (slot 2 stays empty) and answers
		// that player with Success only once.
		for (int i = 0; i < 2; i++) loot.GetComponent<NetworkView>().RPC("Set", RPCMode.Server, Network.player);
		Host.Wait(0.5f);
		Assert.Equal("i/i61", Shown(Game.invIcon[1]));
		Assert.Equal("i/i0", Shown(Game.invIcon[2]));
		Assert.Equal(1, Host.rpcs.Count(r => r.name == "Success" && r.mode == "player " + Network.player));

		NetworkPlayer friend = Host.Connect();
		GameObject orb = (GameObject)Object.Instantiate(Resources.Load("exp/exp3"), MenuScript.player.transform.position + new Vector3(-30, 0, 0), Quaternion.identity);
		orb.GetComponent<NetworkView>().RPC("Set", RPCMode.Server, friend);
		Assert.Contains(Host.rpcs, r => r.name == "Success" && r.mode == "player " + friend);
		// An orb taken at a client's request gets Success sent to that client and is moved out of
		// sight to (-100, -500, 0).
		Assert.Equal(new Vector3(-100, -500, 0), orb.transform.position);
	}

	[Fact]
	public void G6_a_full_bag_refuses_new_loot_but_stacks_what_it_holds_and_a_freed_slot_takes_it()
	{
		// Slot 0 holds one of item 61 and slots 1 through 35 each hold item 301, so no slot is
		// free for a new id.
		List<int> bag = new List<int> { 0, 61, 1 };
		for (int s = 1; s < 36; s++) bag.AddRange(new[] { s, 301, 1 });
		SavedCharacter(0, 0, bag.ToArray());
		Host.Seed(2);
		GameObject refused = Loot(60);
		Touch(refused);
		Assert.True(refused);
		// A refused item still exists and was not moved to the hidden x of -100, while item 61
		// stacks onto slot 0 to make 2.
		Assert.NotEqual(-100, refused.transform.position.x);
		Assert.DoesNotContain(Game.invIcon, i => Shown(i) == "i/i60");
		Touch(Loot(61, -12));
		Assert.Equal("2", Game.txtQ[0].text);
		// Both 61s are used from slot 0, freeing it, and after waiting, walking right picks up the
		// item 60 that was refused.
		Tap("UseItem1");
		Host.Wait(1);
		Tap("UseItem1");
		Host.Wait(8);
		Hold("Right", 1.5f);
		Assert.Equal("i/i60", Shown(Game.invIcon[0]));
	}

	[Fact]
	public void G7_a_potion_on_the_hot_bar_heals()
	{
		NewCharacter();
		MenuScript.player.SendMessage("TD", 3);
		// A character at 4 hp that takes 3 damage shows 1/4. The potion from slot 0 adds 2 for 3/4
		// and leaves two of the three.
		Assert.Equal("1/4", Text(Game.txtHP));
		Tap("UseItem1");
		Host.Wait(0.5f);
		Assert.Equal("3/4", Text(Game.txtHP));
		Assert.Equal("2", Game.txtQ[0].text);
		Assert.Contains("Au/drink", Host.sounds);
	}

	[Fact]
	public void G7_portal_items_and_boxes_are_used_once_a_press_and_gear_is_not_used()
	{
		// Slot 0 holds two of item 55, slot 1 one of item 54 and slot 2 the gear 301. Two presses
		// on slot 0 leave the item in place, slot 1 is consumed into a spawned i(Clone), and slot
		// 2's gear stays.
		SavedCharacter(0, 0, 0, 55, 2, 1, 54, 1, 2, 301, 1);
		Tap("UseItem1");
		Tap("UseItem1");
		Host.Wait(0.5f);
		Assert.Equal(3, Pref("portalUses8"));
		Assert.Equal("i/i55", Shown(Game.invIcon[0]));
		Tap("UseItem2");
		Host.Wait(0.5f);
		Assert.Equal("i/i0", Shown(Game.invIcon[1]));
		Assert.Contains(Host.networkInstantiated, g => g.name == "i(Clone)");
		Tap("UseItem3");
		Host.Wait(0.5f);
		Assert.Equal("i/i301", Shown(Game.invIcon[2]));
	}

	[Fact]
	public void G8_the_storage_keeper_opens_the_storage_page_by_page()
	{
		NewCharacter();
		OpenStorage();
		Assert.True(GameScript.inventoryOpen);
		// The first upgrade costs 1000. Storage slot 3 shows page 0's stack, shows empty on page
		// 1, and shows the stack again on page 0.
		Assert.Equal("1000", Text(Game.txtStorageCost));
		Slot(0);
		Slot(3, "storage");
		Assert.Equal("i/i60", Shown(Game.storageIcon[3]));
		Click("page1");
		Assert.Equal("i/i0", Shown(Game.storageIcon[3]));
		Click("page0");
		Assert.Equal("3", Game.txtQStorage[3].text);
	}

	[Fact]
	public void G8_an_upgrade_costs_credits_and_opens_the_next_page()
	{
		// Storage slot 63 is saved with item 61 and slot 2 holds 1500 of item 52. Page 2 shows
		// empty until an upgrade takes 1000, leaving 500 and a next cost of 2000. A second upgrade
		// is refused, keeping 500.
		PreviewLabs.PlayerPrefs.SetInt("storage63id", 61);
		PreviewLabs.PlayerPrefs.SetInt("storage63q", 1);
		SavedCharacter(0, 0, 2, 52, 1500);
		OpenStorage();
		Click("page2");
		Assert.Equal("i/i0", Shown(Game.storageIcon[3]));
		Click("bStorageU");
		Assert.Equal("500", Game.txtQ[2].text);
		Assert.Equal("2000", Text(Game.txtStorageCost));
		Click("page2");
		Assert.Equal("i/i61", Shown(Game.storageIcon[3]));
		Click("bStorageU");
		Assert.Equal("资金不足！", ErrorShown());
		Assert.Equal("500", Game.txtQ[2].text);
	}

	[Fact]
	public void G8_an_ironman_has_no_storage_and_its_hidden_slots_take_nothing()
	{
		// With the prof pref at 1, the keeper refuses storage and leaves the inventory closed, and
		// a held item clicked on hidden storage slot 3 is not placed there.
		PreviewLabs.PlayerPrefs.SetInt("0prof", 1);
		SavedCharacter(0, 0, 0, 60, 3);
		OpenStorage();
		Assert.False(GameScript.inventoryOpen);
		Assert.Equal("你是铁人！", ErrorShown());
		Tap("Inventory");
		Slot(0);
		Host.Click(Game.storageIcon[3]);
		Host.Wait(0.3f);
		Assert.Equal("i/i0", Shown(Game.storageIcon[3]));
	}
}
