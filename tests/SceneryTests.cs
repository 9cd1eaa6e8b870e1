// G37 the avatar and the game's feedback (PlayerAppearance.UA, popup texts, Telvaren, icon and strip
// animations, timed and kept objects, the talking portrait) and G38 menus and scenery (the death screen's
// packages, the controller cursor, parallax, the cinematic pieces, the network test scene).
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
	static PlayerAppearance Avatar { get { return (PlayerAppearance)MenuScript.playerAppearance.GetComponent("PlayerAppearance"); } }
	/// <summary>
	/// Slot clicks an inventory slot by its number. Made returns the newest instantiated object
	/// with that name that is still alive.
	/// </summary>
	static void Slot(int n) { Click(n.ToString(), "Untagged", 16); }
	static GameObject Made(string name) { return Host.instantiated.Last(g => g && g.name == name); }
	/// <summary>
	/// Offset reads x of the renderer's main texture offset.
	/// </summary>
	static float Offset(GameObject o) { return o.GetComponent<Renderer>().material.mainTextureOffset.x; }

	// the player goes to the helper bot of the scene and presses Up; the largest blink of the portrait
	static float TalkAndWatch(GameObject face)
	{
		Reach(Host.Find("npcHelpBot"));
		Host.Tap("Up");
		float blink = 0;
		// The largest offset over 15 frames is kept, so a blink anywhere in that window is caught.
		for (int i = 0; i < 15; i++) { Host.Step(); blink = System.Math.Max(blink, Offset(face)); }
		return blink;
	}

	// ---- G37 ----
	[Fact]
	public void G37_equipping_a_helm_and_armour_dresses_the_avatar()
	{
		SavedCharacter(0, 0, 1, 701, 1, 2, 801, 1);
		Tap("Inventory");
		// Each item is clicked and then slot 38 or 39. The helm shows on the head, and the
		// armour's id feeds the body image and both arm images.
		Slot(1); Slot(38);
		Slot(2); Slot(39);
		Assert.Equal("h/h701", Shown(Avatar.helmObj));
		Assert.True(Avatar.helmObj.activeSelf);
		Assert.Equal("b/b801", Shown(Avatar.bodyObj));
		Assert.Equal("a/a801", Shown(Avatar.arm1Obj));
		Assert.Equal("a/a801", Shown(Avatar.arm2Obj));
		Assert.False(Avatar.weaponObj.activeSelf);
	}

	[Fact]
	public void G37_combat_shows_weapon_offhand_and_its_effect_bare_parts_show_augment_and_uniform_death_shows_revive()
	{
		PreviewLabs.PlayerPrefs.SetInt("0扩充", 4);
		PreviewLabs.PlayerPrefs.SetInt("0制服", 2);
		SavedCharacter(0, 0, 36, 302, 1, 37, 601, 1);
		// The right button enters combat. Weapon 302 from slot 36 shows with particleColossus, and
		// offhand 601 shows from slot 37. With no helm or armour, the augment and uniform keys
		// show instead.
		Host.MouseButton(1);
		Host.Wait(1);
		Assert.True(Avatar.weaponObj.activeSelf);
		Assert.Equal("ie/ie302", Shown(Avatar.weaponObj));
		Assert.True(Avatar.particleColossus.activeSelf);
		Assert.False(Avatar.doomCircle.activeSelf);
		Assert.True(Avatar.offhandObj.activeSelf);
		Assert.Equal("o/o601", Shown(Avatar.offhandObj));
		Assert.Equal("aug/aug4", Shown(Avatar.helmObj));
		Assert.Equal("b/b2", Shown(Avatar.bodyObj));
		// After two hits of 999, the revive object is shown and the weapon and offhand are hidden.
		MenuScript.player.SendMessage("TD", 999);
		Host.Wait(1);
		MenuScript.player.SendMessage("TD", 999);
		Host.Wait(1);
		Assert.True(Avatar.reviveObj.activeSelf);
		Assert.False(Avatar.weaponObj.activeSelf);
		Assert.False(Avatar.offhandObj.activeSelf);
	}

	[Fact]
	public void G37_a_new_weapon_armed_shows_only_its_own_effect()
	{
		SavedCharacter(0, 0, 36, 302, 1);
		Host.MouseButton(1);
		Host.Wait(1);
		Assert.True(Avatar.particleColossus.activeSelf);
		// Setting equipped slot 0 to 303 and resending the look swaps the effect: doomCircle turns
		// on and particleColossus turns off.
		GameScript.equippedIDs[0] = 303;
		MenuScript.playerAppearance.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, GameScript.equippedIDs, 1, false);
		Assert.True(Avatar.doomCircle.activeSelf);
		Assert.False(Avatar.particleColossus.activeSelf);
	}

	[Fact]
	public void G37_a_hit_pops_its_damage_that_rises_and_goes_after_a_second()
	{
		NewCharacter();
		MenuScript.player.SendMessage("TD", 2);
		// A hit of 2 makes a txt2 clone with the number in both text fields. It rises within half
		// a second and is gone after 1.1 seconds.
		GameObject pop = Made("txt2(Clone)");
		TxtScript t = Host.Get<TxtScript>(pop);
		Assert.Equal("2", t.text[0].text);
		Assert.Equal("2", t.text[1].text);
		float y = pop.transform.position.y;
		Host.Wait(0.5f);
		Assert.True(pop.transform.position.y > y);
		Host.Wait(0.6f);
		Assert.False(pop);
	}

	[Fact]
	public void G37_gear_popups_name_the_gear_in_its_colour_and_rise_straight()
	{
		SavedCharacter(0, 0, 36, 300, 1);
		// With cadetValue 20 in a district, standing on the weapon chalice pops a cyan text. The
		// text keeps its x and is gone after a second.
		GameScript.cadetValue = 20;
		District();
		MenuScript.player.transform.position = Chalice("武器").transform.position;
		Host.Wait(0.2f);
		GameObject pop = Made("txt(Clone)");
		TxtScript t = Host.Get<TxtScript>(pop);
		Assert.Equal("武器经验", t.text[0].text);
		Assert.Equal(Color.cyan, t.text[0].color);
		float x = pop.transform.position.x;
		Host.Wait(0.5f);
		Assert.Equal(x, pop.transform.position.x);
		Host.Wait(0.5f);
		Assert.False(pop);
	}

	[Fact]
	public void G37_the_platinum_idol_sends_telvaren_up_with_a_message_that_outlasts_a_hit_popup()
	{
		SavedCharacter(0, 0, 0, 47, 1);
		// Item 47 makes a telvaren clone and a txt5 popup. The popup outlives 2 seconds but not 3.
		// The telvaren climbs more than 9 in 2 seconds and goes between 3 and 5 seconds.
		Tap("UseItem1");
		Host.Wait(0.3f);
		GameObject telvaren = Made("telvaren(Clone)");
		GameObject pop = Made("txt5(Clone)");
		TxtScript t = Host.Get<TxtScript>(pop);
		Assert.NotEqual("", t.text[0].text);
		Assert.Equal(t.text[0].text, t.text[1].text);
		float y = telvaren.transform.position.y;
		Host.Wait(2);
		Assert.True(pop);
		Assert.True(telvaren.transform.position.y > y + 9);
		Host.Wait(1);
		Assert.False(pop);
		Assert.True(telvaren);
		Host.Wait(2);
		Assert.False(telvaren);
	}

	[Fact]
	public void G37_a_tier_3_item_back_shines_in_four_frames_lower_tiers_stay_still()
	{
		// These are tier keys for inventory slots 1 and 2. Tier 3 gives iBack3 at a quarter scale,
		// stepping through four offsets 0.1 seconds apart. Tier 1 stays still at scale 1, and slot
		// 0 shows no back.
		PreviewLabs.PlayerPrefs.SetInt("01层", 3);
		PreviewLabs.PlayerPrefs.SetInt("02层", 1);
		SavedCharacter(0, 0, 0, 60, 1, 1, 301, 1, 2, 302, 1);
		GameObject shiny = Game.invIconBack[1], plain = Game.invIconBack[2];
		Assert.Equal("iBack3", Shown(shiny));
		Assert.Equal(0.25f, shiny.GetComponent<Renderer>().material.mainTextureScale.x);
		float[] seen = new float[4];
		for (int i = 0; i < 4; i++) { Host.Wait(0.1f); seen[i] = Offset(shiny); }
		Assert.Equal(4, seen.Distinct().Count());
		Assert.Equal("iBack1", Shown(plain));
		Assert.Equal(0, Offset(plain));
		Assert.Equal(1, plain.GetComponent<Renderer>().material.mainTextureScale.x);
		Assert.False(Game.invIconBack[0].activeSelf);
	}

	[Fact]
	public void G37_the_mod_wires_run_while_a_gear_sits_in_the_mod_slot()
	{
		SavedCharacter(0, 0, 0, 300, 1);
		AnimOffset wires = Host.Get<AnimOffset>(Game.modWires);
		// Opening the gear mod keeps modnormal until the gear from slot 0 is placed. Then
		// modanimated goes past offset 0.5 at once.
		Use(Host.Find("npcGearMod(Clone)"));
		Assert.Same(wires.modnormal, Game.modWires.GetComponent<Renderer>().material);
		Slot(0);
		Click("0", "mod", 16);
		Assert.Same(wires.modanimated, Game.modWires.GetComponent<Renderer>().material);
		Assert.True(wires.modanimated.mainTextureOffset.x > 0.5f);
		// Taking the gear out stops modanimated within 0.2 seconds and brings back modnormal,
		// whose offset stays 0.
		Click("0", "mod", 16);
		Host.Wait(0.2f);
		float stopped = wires.modanimated.mainTextureOffset.x;
		Host.Wait(0.3f);
		Assert.Same(wires.modnormal, Game.modWires.GetComponent<Renderer>().material);
		Assert.Equal(stopped, wires.modanimated.mainTextureOffset.x);
		Assert.Equal(0, wires.modnormal.mainTextureOffset.x);
	}

	[Fact]
	public void G37_the_stars_scroll_by_their_increment_and_wrap_at_100_the_mod_wires_wait()
	{
		NewCharacter();
		GameObject stars = Host.Find("stars");
		float x = Offset(stars);
		Host.Wait(0.5f);
		// 0.05 in half a second is 0.1 per second. Starting from 99.995, 0.2 seconds reach
		// 100.015, which wraps into 0 to 0.02.
		Assert.Equal(x + 0.05f, Offset(stars), 3);
		stars.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(99.995f, 0);
		Host.Wait(0.2f);
		Assert.InRange(Offset(stars), 0, 0.02f);
		Assert.Equal(0, Offset(Game.modWires));
	}

	[Fact]
	public void G37_the_torches_start_at_random_times_within_five_seconds()
	{
		NewCharacter();
		AnimationRandom[] a = Host.Objects().Where(g => g.name == "torch").Select(g => Host.Get<AnimationRandom>(g)).ToArray();
		Host.Step(2);
		// Two frames in, at least one torch has no clip playing. After five seconds every torch
		// reports an empty clip name.
		Assert.Contains(a, s => s.GetComponent<Animation>().playing == null);
		Host.Wait(5);
		Assert.All(a, s => Assert.Equal("", s.GetComponent<Animation>().playing));
	}

	[Fact]
	public void G37_a_click_burst_in_the_menu_goes_after_its_wait()
	{
		StartMenu();
		Click("bPlay");
		Click("bs0");
		Click("bFlag");
		// The flag button's clickBurst2 is alive at 0.5 seconds and gone by 0.8.
		GameObject burst = Made("clickBurst2(Clone)");
		Host.Wait(0.5f);
		Assert.True(burst);
		Host.Wait(0.3f);
		Assert.False(burst);
	}

	[Fact]
	public void G37_the_music_box_kept_with_dont_destroy_plays_on_into_the_game_and_back()
	{
		StartMenu();
		GameObject music = Host.Find("musicBox"), menu = Camera.main.gameObject;
		NewCharacter();
		Assert.Equal(1, Application.loadedLevel);
		// The menu camera is destroyed with its scene while the music box carries over. After
		// saving and continuing there is still only one.
		Assert.False(menu);
		Assert.Same(music, Game.musicbox);
		SaveAndContinue();
		Assert.Single(Host.Objects(), g => g.name == "musicBox");
		Assert.Same(music, Game.musicbox);
	}

	[Fact]
	public void G37_the_portrait_blinks_again_at_the_next_talk()
	{
		NewCharacter();
		// The peak is 0.5 on each talk. After Cancel the portrait rests at offset 0.
		Assert.Equal(0.5f, TalkAndWatch(Game.talkingPortrait));
		Tap("Cancel");
		Host.Wait(1);
		Assert.False(Game.menuTalking.activeSelf);
		Assert.Equal(0, Offset(Game.talkingPortrait));
		Assert.Equal(0.5f, TalkAndWatch(Game.talkingPortrait));
	}

	// ---- G38 ----
	[Fact]
	public void G38_a_death_screen_package_wakes_with_its_look_and_shakes_when_clicked()
	{
		SavedCharacter(0, 0, 0, 56, 1);
		Tap("UseItem1");
		Host.Wait(2);
		// Item 56 brings up the death screen. The one active chest is found by index, and its
		// button is named p followed by that index.
		int chest = System.Array.FindIndex(Game.lootChestObj, c => c.activeSelf);
		PackageScript p = Host.Get<PackageScript>(Game.lootChestObj[chest]);
		Assert.Equal(3, p.b.GetComponent<Animation>()["i"].speed);
		Assert.Same(p.mat1, p.packageBase.GetComponent<Renderer>().material);
		Click("p" + chest);
		Assert.Contains(p.e.GetComponent<Animation>().playing, new[] { "pc1", "pc2" });
		Assert.Contains(Host.instantiated, g => g.name == "pclicky(Clone)");
	}

	[Fact]
	public void G38_the_controller_cursor_follows_the_stick_around_the_player_within_its_box()
	{
		NewCharacter();
		ControllerCursor c = Host.Get<ControllerCursor>(Host.Find("controllerCursor"));
		Host.Axis("Horizontal", -1);
		Host.Button("Left", true);
		Host.Step();
		Host.Button("Left", false);
		Host.Axis("Horizontal", 0);
		Assert.True(Menuu.usingController);
		// A Left press with the left stick sets usingController. The right stick at 1,1 then holds
		// the cursor at local 14,-10 under the player, and staticX and staticY track that world
		// point.
		Host.Axis("Horizontal1", 1);
		Host.Axis("Vertical1", 1);
		Host.Wait(2);
		Assert.Same(MenuScript.player.transform, c.transform.parent);
		Assert.Equal(new Vector3(14, -10, -4.9f), c.transform.localPosition);
		Assert.Equal(MenuScript.player.transform.position.x + 14, ControllerCursor.staticX, 3);
		Assert.Equal(MenuScript.player.transform.position.y - 10, ControllerCursor.staticY, 3);
		Assert.Equal(180, ((PlayerScript)MenuScript.player.GetComponent("PlayerScript")).e.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void G38_the_camera_follows_the_player_and_parallax_layers_slide_with_it_the_farther_the_slower()
	{
		NewCharacter();
		ParallaxScript p = Host.Get<ParallaxScript>(Host.Find("parallax"));
		Hold("Right", 1);
		Host.Wait(1);
		float x = Camera.main.transform.position.x;
		Assert.Equal(MenuScript.player.transform.position.x, x, 3);
		Assert.Equal(MenuScript.player.transform.position.y, Camera.main.transform.position.y, 3);
		float[] offsets = p.parallax.Select(Offset).ToArray();
		// Each layer's offset divided by the camera x rounds to 0.0003 for the first layer and
		// then steps by 0.003. The last layer stays at 0.
		Assert.Equal(new[] { 0.0003f, 0.0033f, 0.0063f, 0.0093f, 0f }, offsets.Select(o => (float)System.Math.Round(o / x, 4)));
	}

	[Fact]
	public void G38_the_cinematic_sets_its_actors_speeds_and_space_changes_nothing()
	{
		Host.LoadScene(2);
		Cinematic c = Host.Get<Cinematic>(Host.Find("cinematic"));
		ship ship = Host.Get<ship>(Host.Find("ship"));
		Host.Step();
		// The speeds are set on the first step. Space leaves the main text empty.
		Assert.Equal(2.5f, c.soldier.GetComponent<Animation>()["i"].speed);
		Assert.Equal(0.3f, c.planet.GetComponent<Animation>()["i"].speed);
		Assert.Equal(0.75f, c.targetCube.GetComponent<Animation>()["cingoal"].speed);
		Assert.Equal(0.5f, c.human.GetComponent<Animation>()["i"].speed);
		Assert.Equal(1.5f, ship.GetComponent<Animation>()["cinship"].speed);
		Host.Key(KeyCode.Space, true);
		Host.Wait(1);
		Assert.Equal("", c.mainText.text);
	}

	[Fact]
	public void G38_a_cinematic_cloud_drifts_left_and_comes_back_past_the_edge()
	{
		Host.LoadScene(2);
		GameObject cloud = Host.Find("cloud");
		Host.Wait(1);
		// After one second the cloud is at x -5. Placed at -23.5, it jumps to x 2 on the next step
		// and keeps y and z.
		Assert.Equal(-5, cloud.transform.position.x, 2);
		cloud.transform.position = new Vector3(-23.5f, 3, 0);
		Host.Step();
		Assert.Equal(new Vector3(2, 3, 0), cloud.transform.position);
	}

	[Fact]
	public void G38_the_network_test_scene_hosts_and_spawns_a_ship_on_space_and_a_worm_on_z()
	{
		Host.LoadScene(3);
		Host.Step();
		// Scene 3 hosts at once. Space makes SHIP at x 0, and Z makes a worm clone.
		Assert.True(Network.isServer);
		Host.Key(KeyCode.Space, true);
		Host.Step();
		Host.Key(KeyCode.Space, false);
		Host.Key(KeyCode.Z, true);
		Host.Step();
		Assert.Equal(new[] { "SHIP", "worm(Clone)" }, Host.networkInstantiated.Select(g => g.name));
		Assert.Equal(0, Host.networkInstantiated[0].transform.position.x);
	}
}
