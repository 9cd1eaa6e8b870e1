// G37 the avatar and the game's feedback (PlayerAppearance.UA, popup texts, Telvaren, icon and strip
// animations, timed and kept objects, the talking portrait) and G38 menus and scenery (the death screen's
// packages, the controller cursor, parallax, the cinematic pieces, the network test scene).
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
	static PlayerAppearance Avatar { get { return (PlayerAppearance)MenuScript.playerAppearance.GetComponent("PlayerAppearance"); } }
	static void Slot(int n) { Click(n.ToString(), "Untagged", 16); }
	static GameObject Made(string name) { return Host.instantiated.Last(g => g && g.name == name); }
	static float Offset(GameObject o) { return o.GetComponent<Renderer>().material.mainTextureOffset.x; }

	// a scene object with its script: what the scene set on it, then the inspector's blanks, before it wakes
	static T Scenery<T>(string name, System.Action<T> set = null) where T : MonoBehaviour
	{
		T s = null;
		Host.Build(() =>
		{
			s = new GameObject(name).AddComponent<T>();
			if (set != null) set(s);
			Host.Fill(s.gameObject);
		});
		return s;
	}

	// the player stands at an NPC of the scene (layer 12) and presses Up; the largest blink of the portrait
	static float TalkAndWatch(GameObject face)
	{
		Host.Build(() => Scenes.Button("npcHelpBot", "Untagged", 12, MenuScript.player.transform.position).transform.localScale = new Vector3(6, 6, 1));
		Host.Step(2);
		Host.Tap("Up");
		float blink = 0;
		for (int i = 0; i < 15; i++) { Host.Step(); blink = System.Math.Max(blink, Offset(face)); }
		return blink;
	}

	// ---- G37 ----
	[Fact]
	public void G37_equipping_a_helm_and_armour_dresses_the_avatar()
	{
		SavedCharacter(0, 0, 1, 701, 1, 2, 801, 1);
		Tap("Inventory");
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
		MenuScript.player.SendMessage("TD", 999);
		Host.Wait(1);
		MenuScript.player.SendMessage("TD", 999);
		Host.Wait(1);
		Assert.True(Avatar.reviveObj.activeSelf);
		Assert.False(Avatar.weaponObj.activeSelf);
		Assert.False(Avatar.offhandObj.activeSelf);
	}

	[Fact]
	public void G37_a_hit_pops_its_damage_that_rises_and_goes_after_a_second()
	{
		NewCharacter();
		MenuScript.player.SendMessage("TD", 2);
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
		Host.Build(() =>
		{
			GameObject o = new GameObject("gearChalice");
			o.AddComponent<BoxCollider>().isTrigger = true;
			o.AddComponent<GearChalice>().txtDood = (GameObject)Resources.Load("txt");
			Host.Fill(o);
			o.transform.position = MenuScript.player.transform.position;
		});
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
		Host.Prefab("telvaren").AddComponent<Telvaren>();
		SavedCharacter(0, 0, 0, 47, 1);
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
		AnimOffset wires = null;
		SavedCharacter(0, 0, 0, 300, 1);
		Host.Build(() =>
		{
			wires = Game.modWires.AddComponent<AnimOffset>();
			wires.isMod = true;
			wires.increment = 0.25f;
			Host.Fill(Game.modWires);
		});
		Scenes.Button("npcGearMod(Clone)", "Untagged", 12, MenuScript.player.transform.position);
		Host.Wait(0.2f);
		Tap("Up");
		Assert.Same(wires.modnormal, Game.modWires.GetComponent<Renderer>().material);
		Slot(0);
		Click("0", "mod", 16);
		Assert.Same(wires.modanimated, Game.modWires.GetComponent<Renderer>().material);
		Assert.True(wires.modanimated.mainTextureOffset.x > 0.5f);
		Click("0", "mod", 16);
		Host.Wait(0.2f);
		float stopped = wires.modanimated.mainTextureOffset.x;
		Host.Wait(0.3f);
		Assert.Same(wires.modnormal, Game.modWires.GetComponent<Renderer>().material);
		Assert.Equal(stopped, wires.modanimated.mainTextureOffset.x);
		Assert.Equal(0, wires.modnormal.mainTextureOffset.x);
	}

	[Fact]
	public void G37_a_scenery_strip_scrolls_by_its_increment_and_wraps_at_100_a_mod_strip_waits()
	{
		AnimOffset strip = Scenery<AnimOffset>("strip", s => s.increment = 10);
		AnimOffset mod = Scenery<AnimOffset>("mod", s => s.isMod = true);
		Host.Wait(0.25f);
		Assert.Equal(30, Offset(strip.gameObject));
		Host.Wait(0.8f);
		Assert.Equal(10, Offset(strip.gameObject));
		Assert.Equal(0, Offset(mod.gameObject));
	}

	[Fact]
	public void G37_scenery_animations_start_at_random_times_within_five_seconds()
	{
		AnimationRandom[] a = Enumerable.Range(0, 6).Select(i => Scenery<AnimationRandom>("torch" + i)).ToArray();
		Host.Step(2);
		Assert.Contains(a, s => s.GetComponent<Animation>().playing == null);
		Host.Wait(5);
		Assert.All(a, s => Assert.Equal("", s.GetComponent<Animation>().playing));
	}

	[Fact]
	public void G37_a_click_burst_in_the_menu_goes_after_its_wait()
	{
		Host.Prefab("clickBurst2").AddComponent<DestroyScript>().wait = 1;
		StartMenu();
		Click("bPlay");
		Click("bs0");
		Click("bFlag");
		GameObject burst = Made("clickBurst2(Clone)");
		Host.Wait(0.5f);
		Assert.True(burst);
		Host.Wait(0.3f);
		Assert.False(burst);
	}

	[Fact]
	public void G37_a_menu_object_kept_with_dont_destroy_stays_into_the_game()
	{
		Host.Scene(0, () =>
		{
			Scenes.Menu();
			new GameObject("keeper").AddComponent<DontDestroy>();
			new GameObject("plain");
		});
		NewCharacter();
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Host.Find("keeper"));
		Assert.Null(Host.Find("plain"));
	}

	[Fact]
	public void G37_the_portrait_blinks_again_at_the_next_talk()
	{
		NewCharacter();
		Game.menuTalking.AddComponent<MenuTalking>();
		Host.Fill(Game.menuTalking);
		Game.talkingPortrait.transform.parent = Game.menuTalking.transform;
		Game.talkingPortrait.AddComponent<PortraitScript>();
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
		ControllerCursor c = Scenery<ControllerCursor>("controllerCursor");
		Host.Axis("Horizontal", -1);
		Host.Button("Left", true);
		Host.Step();
		Host.Button("Left", false);
		Host.Axis("Horizontal", 0);
		Assert.True(Menuu.usingController);
		Host.Axis("Horizontal1", 1);
		Host.Axis("Vertical1", 1);
		Host.Wait(1);
		Assert.Same(MenuScript.player.transform, c.transform.parent);
		Assert.Equal(new Vector3(14, -10, -4.9f), c.transform.localPosition);
		Assert.Equal(MenuScript.player.transform.position.x + 14, ControllerCursor.staticX, 3);
		Assert.Equal(MenuScript.player.transform.position.y - 10, ControllerCursor.staticY, 3);
		Assert.Equal(180, ((PlayerScript)MenuScript.player.GetComponent("PlayerScript")).e.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void G38_parallax_layers_slide_with_the_camera_the_farther_the_slower()
	{
		StartMenu();
		ParallaxScript p = Scenery<ParallaxScript>("parallax");
		Host.Step();
		Camera.main.transform.position = new Vector3(100, 0, -5);
		Host.Step();
		float[] offsets = p.parallax.Select(Offset).ToArray();
		Assert.Equal(new[] { 0.03f, 0.33f, 0.63f, 0.93f, 0f }, offsets.Select(o => (float)System.Math.Round(o, 4)));
	}

	[Fact]
	public void G38_the_cinematic_sets_its_actors_speeds_and_space_changes_nothing()
	{
		Cinematic c = Scenery<Cinematic>("cinematic");
		shipp ship = Scenery<shipp>("ship");
		Host.Step();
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
		move cloud = Scenery<move>("cloud", s => s.transform.position = new Vector3(0, 3, 0));
		Host.Wait(1);
		Assert.Equal(-5, cloud.transform.position.x, 2);
		cloud.transform.position = new Vector3(-23.5f, 3, 0);
		Host.Step();
		Assert.Equal(new Vector3(2, 3, 0), cloud.transform.position);
	}

	[Fact]
	public void G38_the_network_test_scene_hosts_and_spawns_a_ship_on_space_and_a_worm_on_z()
	{
		Scenery<MainScript>("main");
		Host.Step();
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
