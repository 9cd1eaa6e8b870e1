/*
 * Drives the start menu through Host and the GameTest helpers, then checks the state of Menu,
 * Menuu, Game and GameScript. Each test first writes save keys into PreviewLabs.PlayerPrefs with
 * Keep, Audio or direct calls. It then boots with StartMenu, Create, NewCharacter or
 * SavedCharacter, and clicks, types or waits frames before asserting. The prefs have to be written
 * before the boot, because the asserts expect the menu to show them at once. Setting
 * Prefs.fileName to itself rereads the saved file, so the checks see what was written to disk. The
 * tests run in groups M1 to M8: boot, list, creation, continuing, deleting, options, data resets
 * and leaving.
 */
using UnityEngine;
using Xunit;
using Prefs = PreviewLabs.PlayerPrefs;

public class MenuTests : GameTest
{
	[Fact]
	public void M1_boot_reads_unlocks_and_saves_first_run_audio()
	{
		// Only race 3's unlock key is written. The asserts expect race 0 to be unlocked without
		// any key, and race 4, which has no key, to stay at 0.
		PreviewLabs.PlayerPrefs.SetInt("uR3", 1);
		StartMenu();
		Assert.Equal(1, Menuu.unlockedRace[0]);
		Assert.Equal(1, Menuu.unlockedRace[3]);
		Assert.Equal(0, Menuu.unlockedRace[4]);
		// With no musicInit key this is a first run: the boot writes musicInit as 1 and shows the
		// default levels, 1 for music and 2 for sound.
		Assert.Equal(1, Pref("musicInit"));
		Assert.Equal("1", Text(Menu.txtMusic));
		Assert.Equal("2", Text(Menu.txtSound));
		Assert.True(Menu.menuMain.activeSelf);
	}

	[Fact]
	public void M1_a_later_boot_keeps_saved_audio_clears_gear_stats_and_the_game_needs_the_menu_first()
	{
		// Marking an earlier run through Audio makes the boot keep music 7 and sound 0 instead of
		// the defaults.
		Audio(7, 0);
		GameScript.GEARSTAT[2] = 5;
		// Loading the game scene first sends control back to scene 0 within one step. Only after
		// another second does the menu show its audio texts and a zeroed GEARSTAT[2].
		Host.LoadScene(1);
		Host.Step();
		Assert.Equal(0, Application.loadedLevel);
		Host.Wait(1);
		Assert.Equal("7", Text(Menu.txtMusic));
		Assert.Equal("0", Text(Menu.txtSound));
		Assert.Equal(0, GameScript.GEARSTAT[2]);
		Assert.True(Menuu.menuFirst);
	}

	[Fact]
	public void M2_play_lists_the_saved_characters()
	{
		// Exp 40 puts Ann at level 3, which the label appends to her name. Slot 0 was never kept,
		// so it shows the empty placeholder and no delete button.
		Keep(1, "Ann", 40);
		StartMenu();
		Click("bPlay");
		Assert.True(Menu.menuCharSelect.activeSelf);
		Assert.False(Menu.menuMain.activeSelf);
		Assert.Equal("Ann等级3", Menu.txtCharName[1].text);
		Assert.Equal("空", Menu.txtCharName[0].text);
		Assert.True(Menu.buttonDelete[1].activeSelf);
		Assert.False(Menu.buttonDelete[0].activeSelf);
	}

	[Fact]
	public void M2_list_levels_by_exp_thresholds_and_shows_head_gear_over_the_augment()
	{
		// The four exp values bracket the level steps: 9 stays at level 1, 10 reaches 2, 35 is
		// still 2 and 36 reaches 3.
		int[] exp = { 9, 10, 35, 36 };
		for (int i = 0; i < 4; i++) Keep(i, "C" + i, exp[i]);
		// Slot 3 gets race 5, variant 1 and item 40 under key 38, which the icon check treats as
		// head gear. Slot 2 gets augment 4 and no head item.
		Prefs.SetInt("3种族", 5);
		Prefs.SetInt("3变形", 1);
		Prefs.SetInt("338id", 40);
		Prefs.SetInt("2扩充", 4);
		StartMenu();
		Click("bPlay");
		Assert.Equal(new[] { "C0等级1", "C1等级2", "C2等级2", "C3等级3", "空" }, new[] { Menu.txtCharName[0].text, Menu.txtCharName[1].text, Menu.txtCharName[2].text, Menu.txtCharName[3].text, Menu.txtCharName[4].text });
		// The race icon joins race and variant as r5v1. The second icon prefers the head item over
		// the augment, so slot 2, which has no head item, falls back to aug4.
		Assert.Equal(Color.yellow, Menu.txtCharName[3].color);
		Assert.Equal("r/r5v1", Shown(Menu.charIcon[3]));
		Assert.Equal("h/h40", Shown(Menu.charIcon2[3]));
		Assert.Equal("aug/aug4", Shown(Menu.charIcon2[2]));
		// Slot 4 holds no character, so its race icon is hidden.
		Assert.False(Menu.charIcon[4].activeSelf);
	}

	[Fact]
	public void M3_create_a_character_enters_the_game()
	{
		NewCharacter(2, "Zed");
		// Creation loads level 1 and leaves the typed name both in the slot's name key and in the
		// game's name text.
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("Zed", PreviewLabs.PlayerPrefs.GetString("2名称"));
		Assert.Equal("Zed", Text(Game.txtName));
		Assert.NotNull(MenuScript.player);
	}

	[Fact]
	public void M3_the_new_characters_keys_are_flushed_and_the_game_gives_its_class_weapon()
	{
		Host.Seed(3); // traits 1 and 3: class 6
		NewCharacter(4, "Kit");
		Prefs.fileName = Prefs.fileName; // read back from the file
		// The expected keys are isChar 1, class 6 from traits 1 and 3, level 1, and the two traits
		// in order.
		Assert.Equal(new[] { 1, 6, 1, 1, 3 }, new[] { Pref("4isChar"), Pref("4级别"), Pref("4等级"), Pref("4trait0"), Pref("4trait1") });
		Assert.Equal("Kit", Prefs.GetString("4名称"));
		Assert.Equal("cc/ic6", Shown(Game.classObj));
		// Class 6 puts item 350 in equipped slot 0, while inventory slot 0 shows icon 60.
		Assert.Equal(350, GameScript.equippedIDs[0]);
		Assert.Equal("i/i60", Shown(Game.invIcon[0]));
	}

	[Fact]
	public void M3_pickers_refuse_locked_races_augments_and_uniforms()
	{
		// Race 3's key holds 2 rather than 1 and still unlocks it. Uniform 5 is unlocked; augment
		// 2 and uniform 6 have no key.
		Prefs.SetInt("uR3", 2);
		Prefs.SetInt("uU5", 1);
		Create(0);
		Click("bRace");
		Assert.True(Menu.menuStuffSelect.activeSelf);
		Assert.True(Menu.box[4].GetComponent<Renderer>().enabled);
		// Clicking the locked race 4 only shows the placeholder name and leaves curRace at 0.
		// Clicking race 3 afterwards takes.
		Click("4", null, 22);
		Assert.Equal("???", Menu.stuffName[0].text);
		Assert.Equal(0, Menuu.curRace);
		Click("3", null, 22);
		Assert.Equal(3, Menuu.curRace);
		// The variant button flips between 0 and 1, so two clicks return to 0.
		Click("bVariant");
		Assert.Equal(1, Menuu.curVariant);
		Click("bVariant");
		Assert.Equal(0, Menuu.curVariant);
		Click("bAugment");
		Click("2", null, 22);
		Assert.Equal(0, Menuu.curAugment);
		Click("bUniform");
		// Uniform 6 is refused, so curUniform stays at 5. The preview head then reads race 3,
		// variant 0.
		Click("5", null, 22);
		Click("6", null, 22);
		Assert.Equal(5, Menuu.curUniform);
		Assert.Equal("r/r3v0", Shown(Menu.playerHead));
		Assert.Equal("b/b5", Shown(Menu.playerBody));
		// After creation the choices are stored in the slot's race and uniform keys and in
		// equippedIDs 4 and 6.
		Click("bCreate");
		Host.Wait(1);
		Assert.Equal(3, Pref("0种族"));
		Assert.Equal(5, Pref("0制服"));
		Assert.Equal(3, GameScript.equippedIDs[4]);
		Assert.Equal(5, GameScript.equippedIDs[6]);
	}

	[Fact]
	public void M3_typed_name_takes_backspace_stops_at_13_characters_and_ends_on_enter_or_a_click()
	{
		Create(0);
		Click("enterName");
		Assert.Equal("", Text(Menu.txtName));
		Type("Abcx\b");
		Assert.Equal("Abc", Text(Menu.txtName));
		// The three letters plus ten more reach the 13-character cap at m. The letters n to q are
		// dropped, the newline ends entry, and the later z is ignored.
		Type("defghijklmnopq\n");
		Type("z");
		Assert.Equal("Abcdefghijklm", Text(Menu.txtName));
		// Name entry restarts from empty and takes Q. Clicking the trait button ends entry, so R
		// never reaches curName.
		Click("enterName");
		Type("Q");
		Click("bTrait0");
		Type("R");
		Assert.Equal("Q", Menuu.curName);
	}

	[Fact]
	public void M3_traits_never_match_and_give_the_class_profession_toggles()
	{
		Create(0);
		// Each of five clicks on the first trait is checked against the second trait; none may
		// give the same value.
		int other = Menuu.curTrait1;
		for (int i = 0; i < 5; i++)
		{
			Click("bTrait0");
			Assert.NotEqual(other, Menuu.curTrait0);
		}
		// pairs in order (0,1)=0 ... (4,5)=14
		int a = System.Math.Min(Menuu.curTrait0, other), b = System.Math.Max(Menuu.curTrait0, other);
		// Worked example: traits 2 and 4 give a = 2 and b = 4, so 2 * 9 / 2 + 4 - 2 - 1 = 10. For
		// a from 0 to 4, a * (11 - a) is even, so the integer division loses nothing.
		Assert.Equal(a * (11 - a) / 2 + b - a - 1, Menuu.curClass);
		Assert.Equal("起源：银河舰队", Text(Menu.txtOrigin));
		// The profession button toggles between 0 and 1. At 1 it changes the profession text and
		// the flag image.
		Click("bProf");
		Assert.Equal("铁人：无存储/多人", Text(Menu.txtProfession));
		Assert.Equal("flag/prof1", Shown(Menu.professionFlag));
		Click("bProf");
		Assert.Equal(0, Menuu.curProfession);
	}

	[Fact]
	public void M4_continue_a_saved_character_loads_its_items()
	{
		// The numbers after slot and exp are slot, item id and quantity: three of item 60 in
		// inventory slot 5.
		SavedCharacter(1, 0, 5, 60, 3);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("Ann", Text(Game.txtName));
		Assert.Equal("i/i60", Shown(Game.invIcon[5]));
		Assert.Equal("3", Game.txtQ[5].text);
	}

	[Fact]
	public void M4_continue_reads_look_class_and_level_and_gives_no_starting_gear()
	{
		Prefs.SetInt("1种族", 3);
		Prefs.SetInt("1变形", 1);
		Prefs.SetInt("1级别", 9);
		Prefs.SetInt("1等级", 4);
		// Exp 40 would list this character at level 3, yet curLevel takes the stored level 4. Race
		// 3 and variant 1 fill equippedIDs 4 and 5, and equipped slot 0 stays empty because no
		// class weapon is given.
		SavedCharacter(1, 40);
		Assert.Equal(4, Menuu.curLevel);
		Assert.False(Menuu.newchar);
		Assert.Equal("cc/ic9", Shown(Game.classObj));
		Assert.Equal(3, GameScript.equippedIDs[4]);
		Assert.Equal(1, GameScript.equippedIDs[5]);
		Assert.Equal(0, GameScript.equippedIDs[0]);
		Assert.Equal("i/i0", Shown(Game.invIcon[0]));
	}

	[Fact]
	public void M5_delete_a_character_empties_its_slot()
	{
		Keep(1, "Ann", 0);
		Keep(2, "Cy", 0);
		StartMenu();
		Click("bPlay");
		// Deleting asks first. Only Yes clears the isChar flag; the list redraws at once, and slot
		// 2 keeps its character.
		Click("del1");
		Assert.True(Menu.menuDeleteChar.activeSelf);
		Click("delYes");
		Assert.Equal(0, Pref("1isChar"));
		Assert.Equal("空", Menu.txtCharName[1].text);
		Assert.Equal("Cy等级1", Menu.txtCharName[2].text);
	}

	[Fact]
	public void M5_no_cancels_and_yes_clears_every_key_so_the_slot_starts_new()
	{
		Keep(1, "Ann", 0);
		// These are extra keys for slot 1: items in inventory slots 44 and 5, a lifetime of 600
		// and the first character stat.
		Prefs.SetInt("144id", 1500);
		Prefs.SetInt("15id", 70);
		Prefs.SetInt("1生存时间", 600);
		Prefs.SetInt("1cS0", 9);
		StartMenu();
		Click("bPlay");
		Click("del1");
		Click("delNo");
		Assert.False(Menu.menuDeleteChar.activeSelf);
		Assert.Equal("Ann等级1", Menu.txtCharName[1].text);
		Click("del1");
		Click("delYes");
		Assert.Equal(0, Pref("144id"));
		Click("bs1");
		Assert.True(Menu.menuCreateCharacter.activeSelf);
		Click("bCreate");
		Host.Wait(1);
		// The recreated slot 1 finds both inventory slots empty, a lifetime under 60 and a zero
		// first stat. This shows that Yes removed every extra key.
		Assert.Equal("i/i0", Shown(Game.invIcon[44]));
		Assert.Equal("i/i0", Shown(Game.invIcon[5]));
		Assert.Equal(0, MenuScript.lifetime / 60);
		Assert.Equal(0, Menuu.characterStat[0]);
	}

	[Fact]
	public void M6_options_set_audio_and_fullscreen_that_the_game_reads()
	{
		StartMenu();
		Click("bOptions");
		Assert.True(Menu.menuOptions.activeSelf);
		// From the defaults, music 1 becomes 2 and sound 2 becomes 1. The fullscreen toggle
		// changes both its text and Screen.fullScreen.
		Click("bHigherM");
		Click("bLowerS");
		Click("bFullscreen");
		Assert.Equal("2", Text(Menu.txtMusic));
		Assert.Equal("1", Text(Menu.txtSound));
		Assert.Equal("全屏：开启", Text(Menu.txtfullscreen));
		Assert.True(Screen.fullScreen);
		Click("bBack");
		Click("bPlay");
		Click("bs0");
		Click("bCreate");
		Host.Wait(1);
		// Cancel in the game opens the game's own menu, whose options show the values set in the
		// start menu.
		Tap("Cancel");
		Click("bOptions");
		Assert.Equal("2", Text(Game.txtMusic));
		Assert.Equal("1", Text(Game.txtSound));
		Assert.Equal("全屏：开启", Text(Game.txtfullscreen));
	}

	[Fact]
	public void M6_levels_wrap_between_0_and_10_and_fullscreen_toggles_back()
	{
		// Starting at 0 and 10 puts each button at a limit: lowering 0 wraps to 10, and raising 10
		// wraps to 0.
		Audio(0, 10);
		StartMenu();
		Click("bOptions");
		Click("bLowerM");
		Assert.Equal("10", Text(Menu.txtMusic));
		Click("bHigherM");
		Assert.Equal("0", Text(Menu.txtMusic));
		Click("bHigherS");
		Assert.Equal("0", Text(Menu.txtSound));
		Click("bLowerS");
		Assert.Equal(10, Pref("soundLevel"));
		Click("bFullscreen");
		// Two toggles end with fullscreen off, its key at 0 and the screen windowed.
		Click("bFullscreen");
		Assert.Equal(0, Pref("全屏"));
		Assert.Equal("全屏：关闭", Text(Menu.txtfullscreen));
		Assert.False(Screen.fullScreen);
	}

	[Fact]
	public void M7_reset_ship_three_times_wipes_ship_and_blocks_and_the_game_builds_the_base_ship()
	{
		// Slot 0 gets a lifetime, item 2005 in inventory slot 3 and item 60 in slot 4. Storage
		// holds 2001 and 60, and the ship flag, wall flag and one grid cell are set.
		Keep(0, "Ann", 0);
		Prefs.SetInt("0生存时间", 50);
		Prefs.SetInt("03id", 2005);
		Prefs.SetInt("04id", 60);
		Prefs.SetInt("storage300id", 2001);
		Prefs.SetInt("storage1id", 60);
		Prefs.SetInt("船只", 1);
		Prefs.SetInt("墙", 1);
		Prefs.SetInt("gridx20y20", 2000);
		StartMenu();
		Click("bData");
		// The third click quits. Rereading the file shows the ship and wall flags at 0 and items
		// 2005 and 2001 gone, while both items 60 stay.
		for (int i = 0; i < 3; i++) Click("bResetShip");
		Assert.True(Host.quit);
		Prefs.fileName = Prefs.fileName;
		Assert.Equal(new[] { 0, 0, 0, 60, 0, 60 }, new[] { Pref("船只"), Pref("墙"), Pref("03id"), Pref("04id"), Pref("storage300id"), Pref("storage1id") });
		// Continuing slot 0 rebuilds the ship: saved cell 20,20 is empty and cell 8,18 holds 2000.
		SavedCharacter(0, 0);
		Assert.Equal("i/i0", Shown(Game.invIcon[3]));
		Assert.Equal("i/i60", Shown(Game.invIcon[4]));
		ChunkWorld ship = Game.chunkWorldObj.GetComponent<ChunkWorld>();
		Assert.Equal(0, ship.grid[20, 20]);
		Assert.Equal(2000, ship.grid[8, 18]);
	}

	[Fact]
	public void M7_counters_warn_restart_with_the_menu_and_spare_characters_not_yet_played()
	{
		Keep(1, "Ann", 0);
		// Slot 1 has no lifetime key, and its item 2005 survives the reset below.
		Prefs.SetInt("13id", 2005);
		Prefs.SetInt("船只", 1);
		StartMenu();
		Click("bData");
		Click("bResetShip");
		Click("bResetShip");
		// Two clicks show the count and a warning. Back resets the count, so one more click leaves
		// the ship flag at 1 and three new clicks are needed.
		Assert.Equal("重置飞船2...", Text(Menu.txtResetShip));
		Assert.True(Menu.warning1.activeSelf);
		Click("bBack");
		Click("bData");
		Assert.False(Menu.warning1.activeSelf);
		Click("bResetShip");
		Assert.Equal(1, Pref("船只"));
		Click("bResetShip");
		Click("bResetShip");
		Assert.Equal(0, Pref("船只"));
		Assert.Equal(2005, Pref("13id"));
	}

	[Fact]
	public void M7_delete_data_three_times_deletes_all_and_the_next_boot_is_a_first_run()
	{
		Keep(1, "Ann", 0);
		Audio(7, 7);
		StartMenu();
		Click("bData");
		Click("bDelData2");
		Click("bDelData2");
		Assert.Equal("删除所有数据2...", Text(Menu.txtDeleteData));
		Assert.True(Menu.warning0.activeSelf);
		Assert.Equal(1, Pref("1isChar"));
		// The third click quits. The next boot finds no musicInit, shows music 1, and lists slot 1
		// as empty.
		Click("bDelData2");
		Assert.True(Host.quit);
		Prefs.fileName = Prefs.fileName;
		StartMenu();
		Assert.Equal("1", Text(Menu.txtMusic));
		Click("bPlay");
		Assert.Equal("空", Menu.txtCharName[1].text);
	}

	[Fact]
	public void M8_back_and_cancel_return_to_the_main_menu_and_quit_keeps_the_options()
	{
		StartMenu();
		Click("bOptions");
		Click("bHigherM");
		Click("bFullscreen");
		// Back from options and Cancel from data both return to the main menu. Quit saves music 2
		// and fullscreen 1.
		Click("bBack");
		Assert.True(Menu.menuMain.activeSelf);
		Assert.False(Menu.menuOptions.activeSelf);
		Click("bData");
		Tap("Cancel");
		Assert.True(Menu.menuMain.activeSelf);
		Assert.False(Menu.menuData.activeSelf);
		Click("bQuit");
		Assert.True(Host.quit);
		Prefs.fileName = Prefs.fileName;
		Assert.Equal(2, Pref("musicLevel"));
		Assert.Equal(1, Pref("全屏"));
	}

	[Fact]
	public void M8_cancel_closes_the_picker_first_and_exit_saves_audio_before_quitting()
	{
		Create(0);
		Click("bRace");
		// Cancel closes the picker before the create screen. On the main menu it does nothing, as
		// the unchanged sound count shows.
		Tap("Cancel");
		Assert.False(Menu.menuStuffSelect.activeSelf);
		Assert.True(Menu.menuCreateCharacter.activeSelf);
		Tap("Cancel");
		Assert.False(Menu.menuCreateCharacter.activeSelf);
		Assert.True(Menu.menuMain.activeSelf);
		int sounds = Host.sounds.Count;
		Tap("Cancel");
		Assert.Equal(sounds, Host.sounds.Count);
		Click("bOptions");
		Click("bHigherM");
		Click("bBack");
		// This button quits only after a short wait, with the raised music level already saved.
		Host.Click(Scenes.Button("退出"));
		Assert.False(Host.quit);
		Host.Wait(0.3f);
		Assert.True(Host.quit);
		Prefs.fileName = Prefs.fileName;
		Assert.Equal(2, Pref("musicLevel"));
	}

	// a character that an earlier game saved in slot n, not entered
	static void Keep(int slot, string name, int exp)
	{
		Prefs.SetInt(slot + "isChar", 1);
		Prefs.SetString(slot + "名称", name);
		Prefs.SetInt(slot + "exp", exp);
	}

	// audio levels an earlier run saved
	static void Audio(int music, int sound)
	{
		Prefs.SetInt("musicInit", 1);
		Prefs.SetInt("musicLevel", music);
		Prefs.SetInt("soundLevel", sound);
	}

	// the creation screen of an empty slot
	static void Create(int slot)
	{
		StartMenu();
		Click("bPlay");
		Click("bs" + slot);
	}

	static void Type(string text)
	{
		// One step after the text lets the menu take the keys before the caller asserts.
		Host.Type(text);
		Host.Step();
	}
}
