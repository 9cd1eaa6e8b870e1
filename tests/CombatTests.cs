// Combat, progress and death (G17-G22): attacks that reach an enemy, combat chips, exp and levels,
// movement for energy, damage and status effects, the death screen.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the player through combat, levelling, movement, harm and death by feeding simulated input
/// to Host and stepping time. It then reads state from GameScript statics, Game's text objects and
/// the RPC log Host.rpcs. Enemies are glibglobs spawned beside the player with Network.Instantiate.
/// Chips and items come from PlayerPrefs keys or SavedCharacter, written before the character
/// loads. Hits and Rpcs count logged RPCs over the whole test, so each count includes every earlier
/// call in that test.
/// </summary>
public class CombatTests : GameTest
{
	/// <summary>
	/// Looked up by component name on each read, so it follows whichever object MenuScript.player
	/// holds at that moment.
	/// </summary>
	static PlayerScript Player { get { return (PlayerScript)MenuScript.player.GetComponent("PlayerScript"); } }

	// a glibglob that a district holds beside the player, on the deck's floor: it stays where it is
	static EnemyScript Glibglob(float dx)
	{
		// Spawned through Network.Instantiate, so it is logged in Host.networkInstantiated like
		// the enemies levels place; dx shifts it along x only, at the player's height.
		GameObject g = (GameObject)Network.Instantiate(Resources.Load("e/glibglob"), MenuScript.player.transform.position + new Vector3(dx, 0, 0), Quaternion.identity, 0);
		// Fetched by the name GlibglobScript and cast to the base EnemyScript, so the tests read
		// only base members such as hp.
		return (EnemyScript)g.GetComponent("GlibglobScript");
	}

	// right click: into (or out of) combat mode
	static void Combat()
	{
		Host.MouseButton(1);
		// One step lets the right click register; the one-second wait gives the mode switch time
		// before the next input.
		Host.Step();
		Host.Wait(1);
	}

	// left click aimed at the target
	static void Attack(GameObject target)
	{
		// The mouse goes to the target's world x and y, which is where the swing or shot is aimed.
		Host.Mouse(target.transform.position.x, target.transform.position.y);
		Host.MouseButton(0);
		Host.Step();
		Host.Wait(1);
	}

	/// <summary>
	/// Each TDTEXT RPC sent through the target's network view counts as one hit; RPCs without a
	/// view fail the r.view test and are skipped.
	/// </summary>
	static int Hits(GameObject target) { return Host.rpcs.Count(r => r.name == "TDTEXT" && r.view && r.view.gameObject == target); }
	static int Rpcs(string name) { return Host.rpcs.Count(r => r.name == name); }
	static Vector3 Velocity { get { return MenuScript.player.GetComponent<Rigidbody>().velocity; } }

	// the hot-bar's item 56 (the lightsworn's trial) deals three deadly blows
	static void DieByLightsworn()
	{
		// Item 56 sits in slot 0 with count 1, so UseItem1 uses it; the two-second wait lets the
		// blows land before the death screen is checked.
		SavedCharacter(0, 0, 0, 56, 1);
		Tap("UseItem1");
		Host.Wait(2);
	}

	[Fact]
	public void G17_a_sword_swing_in_combat_mode_hits_the_enemy()
	{
		// Sword 300 is placed in slot 36, the weapon slot of these saves; the glibglob stands 2 to
		// the right.
		SavedCharacter(0, 0, 36, 300, 1);
		EnemyScript glib = Glibglob(2);
		Combat();
		// Seeding just before the swing fixes any random part of the damage, so the exact hp below
		// can be asserted.
		Host.Seed(1);
		Attack(glib.gameObject);
		Assert.True(GameScript.combatMode);
		// A glibglob starts at 15 hp, so a sword whose final stat 1 is 4 leaves it at 11.
		Assert.Equal(15 - Game.GetFinalStat(1), glib.hp);
		Assert.Equal(1, Hits(glib.gameObject));
	}

	[Fact]
	public void G17_the_lance_strikes_only_in_combat_mode_and_right_click_leaves_it()
	{
		NewCharacter();
		// 8 to the right, still within the lance's reach once combat mode is on.
		EnemyScript glib = Glibglob(8);
		// Outside combat mode a left click strikes nothing.
		Attack(glib.gameObject);
		Assert.Equal(15, glib.hp);
		Combat();
		Attack(glib.gameObject);
		// A new character's weapon is the lance, item 350.
		Assert.Equal(350, GameScript.equippedIDs[0]);
		Assert.True(glib.hp < 15);
		// A second right click toggles combat mode off.
		Combat();
		Assert.False(GameScript.combatMode);
	}

	[Fact]
	public void G17_no_combat_mode_without_a_weapon()
	{
		// No item triples follow, so the character holds no weapon.
		SavedCharacter(0, 0);
		Combat();
		Assert.False(GameScript.combatMode);
		// combatSwitching staying false shows the toggle is refused before any switch starts.
		Assert.False(Game.combatSwitching);
	}

	// a gun shot, then one that the Atalanta eye powers up, kill the enemy: it drops its exp; the plasma
	// ball's blast and the turret's shots reach the next
	[Fact]
	public void G17_gun_shots_kill_the_enemy_and_gadget_chips_reach_the_next()
	{
		// Chips 12, 13 and 11 are saved under 0cc0 to 0cc2 before the character loads, filling the
		// first three loadout places that UseItem1 to UseItem3 fire in combat mode.
		int[] chips = { 12, 13, 11 };
		for (int i = 0; i < 3; i++) PreviewLabs.PlayerPrefs.SetInt("0cc" + i, chips[i]);
		// Gun 400 goes in slot 36 and one item 71, the mana potion, in slot 0.
		SavedCharacter(0, 5000, 36, 400, 1, 0, 71, 1);
		Host.Seed(0);
		// Outside combat mode UseItem1 uses the hot-bar item, here the potion, rather than a chip.
		Tap("UseItem1");
		Host.Wait(1);
		EnemyScript glib = Glibglob(6);
		Combat();
		Host.Seed(1);
		Attack(glib.gameObject);
		// A gun shot takes the final stat 2, where the sword took stat 1.
		Assert.Equal(15 - Game.GetFinalStat(2), glib.hp);
		// In combat mode UseItem3 fires the third loadout chip, 11, which powers up the next shot.
		Tap("UseItem3");
		Attack(glib.gameObject);
		// Unity's overloaded == makes a destroyed object compare equal to null, so this checks
		// that the enemy was destroyed.
		Assert.True(glib == null);
		// The exp of every orb spawned so far is summed; the dead glibglob's orbs total 4.
		Assert.Equal(4, Host.instantiated.Where(g => g.name.StartsWith("exp")).Sum(g => Host.Get<EXPScript>(g).exp));
		foreach (string chip in new[] { "UseItem1", "UseItem2" })
		{
			// A fresh glibglob for each chip, so each Hits count starts from zero on a new object.
			EnemyScript next = Glibglob(6);
			Host.Mouse(next.transform.position.x, next.transform.position.y);
			Tap(chip);
			// 1.5 seconds lets the blast or the turret's shots travel to the enemy.
			Host.Wait(1.5f);
			Assert.Equal(1, Hits(next.gameObject));
		}
		Assert.Contains(Host.networkInstantiated, g => g.name == "turret(Clone)");
	}

	[Fact]
	public void G17_the_force_sword_knocks_back_an_enemy_beyond_its_reach()
	{
		SavedCharacter(0, 0, 36, 329, 1);
		Combat();
		// Spawned after combat mode is on, 3 to the right.
		EnemyScript glib = Glibglob(3);
		float x = glib.transform.position.x;
		Attack(glib.gameObject);
		Assert.Equal(1, Rpcs("Force"));
		// The Force hit carries no damage, only knockback.
		Assert.Equal(15, glib.hp);
		Assert.True(glib.transform.position.x > x + 2);
	}

	[Fact]
	public void G17_the_mage_mash_totem_adds_a_shot_to_each_swing_until_combat_ends()
	{
		SavedCharacter(0, 5000, 36, 312, 1);
		EnemyScript glib = Glibglob(2);
		Combat();
		// Entering combat mode with totem 312 sets the inmagemash counter above zero.
		Assert.True(PlayerScript.inmagemash > 0);
		Attack(glib.gameObject);
		// Two hits from one swing: the swing's own and the totem's extra shot.
		Assert.Equal(2, Hits(glib.gameObject));
		Combat();
		Assert.Equal(0, PlayerScript.inmagemash);
	}

	[Fact]
	public void G18_a_combat_chip_spends_mana_for_its_effect()
	{
		NewCharacter();
		Combat();
		Tap("UseItem1");
		// The chip's cost brings mana to 2 of the maximum 7 that the mana text shows.
		Assert.Equal(2, GameScript.mana);
		Assert.Equal("2/7", Text(Game.txtMana));
		Assert.Equal(1, Rpcs("Swiftness"));
		Assert.True(Player.swiftness.activeSelf);
	}

	[Fact]
	public void G18_chips_are_refused_without_mana_or_outside_combat_mode()
	{
		NewCharacter();
		// Outside combat mode this tap does not cast the chip.
		Tap("UseItem1");
		Host.Wait(1);
		Assert.Equal(0, Rpcs("Swiftness"));
		Assert.Equal("2", Game.txtQ[0].text);
		Combat();
		// The repeat tap and the second chip come after the first cast has spent mana, so only one
		// Swiftness is sent.
		Tap("UseItem1");
		Tap("UseItem1");
		Tap("UseItem2");
		Assert.Equal(1, Rpcs("Swiftness"));
		Assert.True(GameScript.mana < 5);
	}

	// the ward heals the player it reaches, the bubble and the prism shield it (mana from the hot-bar's potions;
	// the prism's shield lasts a sixth of the faith, in whole seconds)
	[Fact]
	public void G18_the_ward_heals_and_the_bubble_and_the_prism_shield()
	{
		int[] chips = { 16, 17, 27 };
		for (int i = 0; i < 3; i++) PreviewLabs.PlayerPrefs.SetInt("0cc" + i, chips[i]);
		// Two potions 71 in slot 0 and 50000 exp; tapping UseItem1 twice outside combat mode
		// drinks both for mana.
		SavedCharacter(0, 50000, 36, 300, 1, 0, 71, 2);
		for (int i = 0; i < 2; i++)
		{
			Tap("UseItem1");
			Host.Wait(1);
		}
		Combat();
		int hp = GameScript.hp;
		Tap("UseItem1");
		Assert.Equal(hp + Game.GetFinalStat(5), GameScript.hp);
		// The heal alone raises neither shield.
		Assert.False(Player.bubbleShield.activeSelf || Player.prismShield.activeSelf);
		Tap("UseItem2");
		Assert.True(Player.bubbleShield.activeSelf);
		Tap("UseItem3");
		Assert.Equal(1, Rpcs("Bubble2"));
		Assert.Equal(1, Rpcs("Prism2"));
	}

	[Fact]
	public void G19_an_exp_orb_levels_the_player_up_by_traits()
	{
		NewCharacter();
		// Object.Instantiate, not Network.Instantiate: the orb is local and is taken by standing
		// on it during the wait.
		Object.Instantiate(Resources.Load("exp/exp3"), MenuScript.player.transform.position, Quaternion.identity);
		Host.Wait(1);
		// exp3 holds enough for one level, from 1 to 2, with one LevelUp RPC.
		Assert.Equal(2, GameScript.playerLevel);
		Assert.Equal(1, Rpcs("LevelUp"));
		Assert.True(Player.levelup.activeSelf);
		// The level adds 1 to each trait stat and nothing else, so the six base stats sum to 2.
		Assert.Equal(1, GameScript.playerBaseStat[Menuu.curTrait0]);
		Assert.Equal(1, GameScript.playerBaseStat[Menuu.curTrait1]);
		Assert.Equal(2, GameScript.playerBaseStat.Sum());
		Tap("Inventory");
		// The EXP text is read after opening the inventory.
		Assert.Equal("15/36", Text(Game.txtEXP));
	}

	[Fact]
	public void G19_every_third_level_grows_by_race()
	{
		NewCharacter();
		// exp5 gives two levels, 1 to 3, so LevelUp is sent twice.
		Object.Instantiate(Resources.Load("exp/exp5"), MenuScript.player.transform.position, Quaternion.identity);
		Host.Wait(1);
		Assert.Equal(3, GameScript.playerLevel);
		Assert.Equal(2, Rpcs("LevelUp"));
		// At level 3 each base stat is max(0, raceStat - 2) plus 1 for a trait: a race stat of 4
		// on curTrait0 gives 2 + 1 = 3, and a race stat of 1 off the traits gives 0.
		for (int i = 0; i < 6; i++) Assert.Equal(System.Math.Max(0, Menuu.raceStat[i] - 2) + (i == Menuu.curTrait0 || i == Menuu.curTrait1 ? 1 : 0), GameScript.playerBaseStat[i]);
	}

	static Vector3 At { get { return MenuScript.player.transform.position; } }

	// on the ship's middle deck (floor at y -8, the cargo wall at x 28, the corridor deck above x < 0)
	[Fact]
	public void G20_the_player_walks_stops_at_a_wall_jumps_and_lands()
	{
		NewCharacter();
		// 0.5 above the floor at -8, where the player stands.
		Assert.Equal(-7.5f, At.y, 2);
		Hold("Right", 3);
		// Three seconds of Right reach the cargo wall: the player stops at 27.5, 0.5 short of x
		// 28.
		Assert.Equal(27.5f, At.x, 1);
		Hold("Left", 1);
		float x = At.x;
		Host.Wait(2);
		// Two seconds after release the player has stopped, 1 to 8 left of where Left was let go.
		Assert.Equal(0, Velocity.x);
		Assert.InRange(At.x, x - 8, x - 1);
		Host.Tap("Jump");
		// The jump spends 1 of the 9 energy.
		Assert.Equal("8/9", Text(Game.txtEnergy));
		float top = At.y;
		// The highest y is sampled over 60 steps, with a step after each sample.
		for (int i = 0; i < 60; i++, Host.Step()) top = System.Math.Max(top, At.y);
		// A peak of 1.5 to 3 is a rise of 9 to 10.5 above the standing -7.5.
		Assert.InRange(top, 1.5f, 3);
		Host.Wait(2);
		Assert.Equal(-7.5f, At.y, 2);
	}

	// Down leaves the player on the middle deck; in a district (the ground 8 under the first platform, 30 right of where
	// the player lands) a jump lands on the platform and Down there drops through it back to the ground
	[Fact]
	public void G20_down_phases_through_a_district_platform_and_never_through_a_deck()
	{
		NewCharacter();
		// Down on a deck changes nothing: the player stays at -7.5.
		Tap("Down");
		Host.Wait(1);
		Assert.Equal(-7.5f, At.y, 2);
		Host.Seed(1);
		District();
		float ground = At.y;
		// 3.3 seconds of Right bring the player under the first platform, 30 to the right.
		Hold("Right", 3.3f);
		Tap("Jump");
		Host.Wait(1.5f);
		// The jump lands on the platform, 8 above the ground.
		Assert.Equal(ground + 8, At.y, 1);
		Tap("Down");
		Host.Wait(1);
		Assert.Equal(ground, At.y, 1);
		// A second Down on the ground drops nowhere.
		Tap("Down");
		Host.Wait(1);
		Assert.Equal(ground, At.y, 1);
	}

	// the lower deck's floor is at y -20, under a gap in the middle deck's floor at -20 < x < -12: two jumps, Right held, climb back
	[Fact]
	public void G20_the_player_drops_to_the_lower_deck_and_jumps_back_up()
	{
		NewCharacter();
		// Walking left over the gap drops the player to the lower deck.
		Hold("Left", 3);
		Host.Wait(2);
		// 0.5 above the floor at -20, somewhere between x -24 and -12.
		Assert.Equal(-19.5f, At.y, 2);
		Assert.InRange(At.x, -24, -12);
		// Right is held through both jumps, so the climb carries the player over the middle deck's
		// floor at x > -12.
		Host.Button("Right", true);
		Host.Wait(0.5f);
		Tap("Jump");
		Tap("Jump");
		Hold("Right", 1);
		Host.Wait(2);
		Assert.Equal(-7.5f, At.y, 2);
		Assert.True(At.x > -12);
	}

	[Fact]
	public void G20_walking_is_free_and_dashing_without_energy_is_refused()
	{
		NewCharacter();
		Host.Button("Right", true);
		// Two steps of Right reach the full walking speed of 9 and cost no energy.
		Host.Step(2);
		Host.Button("Right", false);
		Assert.Equal(9, Velocity.x);
		Assert.Equal(9, GameScript.energy);
		// A dash costs 1 energy and gives a speed of at least 20.
		Host.Tap("Dash Right");
		Assert.Equal(8, GameScript.energy);
		Assert.True(Velocity.x >= 20);
		// Twelve dashes against 8 energy: eight spend it to 0, and the last four are refused with
		// an error text.
		for (int i = 0; i < 12; i++) Host.Tap("Dash Left");
		Assert.Equal(0, GameScript.energy);
		// The most recent error text is read, so earlier errors do not matter.
		GameObject error = Host.instantiated.Last(g => g.name == "txtError(Clone)");
		Assert.Equal("能量不够！", ((TxtScript)error.GetComponent("TxtScript")).text[0].text);
	}

	[Fact]
	public void G21_an_enemys_touch_and_shot_take_hp_once_a_flash()
	{
		NewCharacter();
		// 0.5 from the player: close enough to touch at once.
		Glibglob(0.5f);
		Host.Wait(0.1f);
		// The touch takes 1 of the new character's 4 hp.
		Assert.Equal(3, GameScript.hp);
		Assert.Equal("3/4", Text(Game.txtHP));
		Assert.Equal(1, Hits(MenuScript.player));
		// The one-second wait lets the flash pass, so the meteors can hit again.
		Host.Wait(1);
		Vector3 at = MenuScript.player.transform.position;
		for (int i = 0; i < 2; i++)
		{
			// Two meteors 8 to the right, each aimed at the player's spot by EnemySet.
			GameObject meteor = (GameObject)Network.Instantiate(Resources.Load("proj/meteor"), at + new Vector3(8, 0, 0), Quaternion.identity, 0);
			meteor.SendMessage("EnemySet", at);
		}
		Host.Wait(0.6f);
		// Hits rises only from 1 to 2, so one meteor lands and the other arrives during the flash;
		// the one that lands takes 2 hp, 3 to 1, and sets burn.
		Assert.Equal(1, GameScript.hp);
		Assert.Equal(2, Hits(MenuScript.player));
		Assert.True(Player.burnObj.activeSelf);
	}

	[Fact]
	public void G21_burn_and_poison_tick_away_hp_and_frost_slows()
	{
		NewCharacter();
		// Burn 2 and poison 1 take 3 hp in 1.5 s, from 4 to 1, and both effects then end.
		MenuScript.player.SendMessage("BUR", 2);
		MenuScript.player.SendMessage("POI", 1);
		Assert.True(Player.burnObj.activeSelf && Player.poisonObj.activeSelf);
		Host.Wait(1.5f);
		Assert.Equal(1, GameScript.hp);
		Assert.False(Player.burnObj.activeSelf || Player.poisonObj.activeSelf);
		Assert.False(Game.txtBurn[0].gameObject.activeSelf);
		MenuScript.player.SendMessage("FRO", 30);
		Assert.Equal("FROST 29%", Text(Game.txtFrost));
		Host.Button("Right", true);
		Host.Step(2);
		// Frost cuts walking speed from 9 to 3.
		Assert.Equal(3, Velocity.x);
	}

	[Fact]
	public void G21_a_deadly_hit_spares_once_then_kills_and_a_partner_revives()
	{
		NewCharacter();
		// With a partner connected, death waits for a revive and no death screen is sent.
		Host.Connect();
		// A deadly 9-damage hit leaves 1 hp the first time.
		MenuScript.player.SendMessage("TD", 9);
		Assert.Equal(1, GameScript.hp);
		// After a second the spare is used up, and the same hit kills.
		Host.Wait(1);
		MenuScript.player.SendMessage("TD", 9);
		Assert.True(GameScript.dead);
		Assert.Equal(0, GameScript.hp);
		Host.Button("Right", true);
		Host.Wait(1);
		Host.Button("Right", false);
		// Dead, the player still moves, at 1.5 instead of 9.
		Assert.Equal(1.5f, Velocity.x);
		Assert.Equal(0, Rpcs("MenuDeath"));
		// ReviveFinal, as a partner sends it, brings the player back at 1 hp.
		MenuScript.player.GetComponent<NetworkView>().RPC("ReviveFinal", RPCMode.All);
		Assert.False(GameScript.dead);
		Assert.Equal(1, GameScript.hp);
	}

	[Fact]
	public void G21_a_friend_dead_is_revived_at_its_body()
	{
		NewCharacter();
		NetworkPlayer friend = Host.Connect();
		// The friend's player appears 10 to the right of this one.
		GameObject other = Host.Instantiate(friend, "player", MenuScript.player.transform.position + new Vector3(10, 0, 0));
		PlayerAppearance look = Host.Get<PlayerAppearance>(((PlayerScript)other.GetComponent("PlayerScript")).e);
		look.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, new int[12], 0, true);
		Use(look.reviveObj);
		// The ReviveFinal RPC is sent on to the remote friend's player object.
		Assert.Contains(Host.rpcs, r => r.name == "ReviveFinal" && r.view.gameObject == other && r.toRemote);
	}

	// every chest that the death screen offers, hit open until none is left
	static void OpenChests()
	{
		// Up to 30 passes over the six chest places, so chests that become active after earlier
		// ones are opened too.
		for (int n = 0; n < 30; n++)
			for (int i = 0; i < 6; i++)
				if (Game.lootChestObj[i].activeSelf)
				{
					// Three hits open a chest; the wait lets the opening finish.
					for (int hit = 0; hit < 3; hit++) Click("p" + i);
					Host.Wait(0.5f);
				}
	}

	[Fact]
	public void G22_the_death_screen_unlocks_what_the_main_menu_then_offers()
	{
		DieByLightsworn();
		Assert.True(GameScript.dead);
		Assert.True(Game.menuDeath.activeSelf);
		// Ann is the saved character's name.
		Assert.Equal("Ann", Text(Game.txtDeathName));
		OpenChests();
		// uR11 set to 1 marks race 11 unlocked in the prefs.
		Assert.Equal(1, Pref("uR11"));
		Click("bMainMenu");
		Host.Wait(2);
		// Level 0 is the main menu scene.
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Menuu.unlockedRace[11]);
		// The dead character's save is cleared.
		Assert.Equal(0, Pref("0isChar"));
	}

	// ten rocks broken make the miners' chest a chance of one in four, as its peers' are, not a certainty
	[Fact]
	public void G22_the_miners_chest_is_a_chance_not_a_certainty()
	{
		// 0cS5 counts rocks broken; 10 make the miners' chest one of the chances.
		PreviewLabs.PlayerPrefs.SetInt("0cS5", 10);
		DieByLightsworn();
		OpenChests();
		Assert.Equal(1, Pref("uR11"));
		Assert.Equal(0, Pref("uR3"));
	}

	[Fact]
	public void G22_a_chest_opens_on_the_third_hit_and_a_clone_retries()
	{
		DieByLightsworn();
		int chest = System.Array.FindIndex(Game.lootChestObj, c => c.activeSelf);
		int empty = System.Array.FindIndex(Game.lootChestObj, c => !c.activeSelf);
		// Hits on an empty place do nothing.
		for (int hit = 0; hit < 3; hit++) Host.Click(Game.lootChestObj[empty]);
		Click("p" + chest);
		Click("p" + chest);
		// Two hits are not enough.
		Assert.False(Game.menuUnlocked.activeSelf);
		Click("p" + chest);
		Assert.True(Game.menuUnlocked.activeSelf);
		// bClone brings the dead character back at full hp, with weapon 300.
		Click("bClone");
		Host.Wait(3);
		Assert.False(GameScript.dead);
		Assert.False(Game.menuDeath.activeSelf);
		Assert.Equal(GameScript.maxhp, GameScript.hp);
		Assert.Equal(300, GameScript.equippedIDs[0]);
	}
}
