// What every test does as the host: a fresh start of the program (no objects, saves or statics left
// from another test), the scenes of examples/Start, and the player's clicks and keys.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test. Each test gets a new instance, so the constructor's reset runs before each
/// one, and Dispose runs after it.
/// </summary>
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Filled once, on the first construction, before any test has changed a static. Later
	/// constructions only restore from it.
	/// </summary>
	static Dictionary<FieldInfo, object> statics;

	protected GameTest()
	{
		// The order matters. Host is cleared first, statics are restored next, and the scenes are
		// registered last, once saves and statics are back at the start.
		Host.Reset();
		Fresh();
		// The prefs file is per process in the temp folder, and DeleteAll empties it, so no test
		// sees another test's saves.
		PreviewLabs.PlayerPrefs.fileName = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".prefs");
		PreviewLabs.PlayerPrefs.DeleteAll();
		Scenes.Register();
	}

	// a new process: every static of the game's scripts as it was before the first test ran
	static void Fresh()
	{
		if (statics == null)
		{
			statics = new Dictionary<FieldInfo, object>();
			// Const fields are skipped because they cannot be set. Statics of open generic types
			// are skipped because they cannot be read without type arguments.
			foreach (Type t in typeof(GameScript).Assembly.GetTypes())
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !t.ContainsGenericParameters) statics[f] = Copy(f.GetValue(null));
		}
		foreach (KeyValuePair<FieldInfo, object> s in statics)
		{
			// Readonly fields are not set through reflection. A readonly array has the snapshot
			// copied into its existing instance, and any other readonly value is left as it is.
			if (!s.Key.IsInitOnly) s.Key.SetValue(null, Copy(s.Value));
			else if (s.Value is Array a) Array.Copy(a, (Array)s.Key.GetValue(null), a.Length);
		}
	}
	/// <summary>
	/// Arrays are cloned so the game's writes never reach the snapshot. The clone is shallow, and
	/// any other object stays shared.
	/// </summary>
	static object Copy(object v) { return v is Array a ? a.Clone() : v; }

	public virtual void Dispose()
	{
		// A test fails if Host.exceptions holds anything at its end, even when all its own asserts
		// passed.
		Assert.Empty(Host.exceptions);
	}

	protected static GameScript Game { get { return (GameScript)Camera.main.GetComponent("GameScript"); } }
	protected static Menuu Menu { get { return (Menuu)Camera.main.GetComponent("Menuu"); } }

	// scene 0, as the game starts (again, if it quit)
	protected static void StartMenu()
	{
		// Cleared so a test that quit can boot the menu again.
		Host.quit = false;
		Host.LoadScene(0);
		Host.Wait(1);
	}

	// a click on the object that the scene holds and shows with that name
	protected static GameObject Click(string name, string tag = null, int layer = -1)
	{
		GameObject b = Scenes.Button(name, tag, layer);
		Assert.True(b != null, name + " is not shown");
		Host.Click(b);
		Host.Wait(0.3f);
		return b;
	}

	// the player walks to the object (out of where it stood first) and presses Up
	protected static void Use(GameObject at)
	{
		Reach(at);
		Tap("Up");
	}
	protected static void Reach(GameObject at)
	{
		// The player stands 5 units above the target for one step, so reaching it is a move from
		// somewhere else, not a start there.
		MenuScript.player.transform.position = at.transform.position + new Vector3(0, 5, 0);
		Host.Step();
		MenuScript.player.transform.position = at.transform.position;
		Host.Wait(0.6f);
	}

	// the button held down so long (Left, Right: the player walks)
	protected static void Hold(string button, float seconds)
	{
		Host.Button(button, true);
		Host.Wait(seconds);
		Host.Button(button, false);
	}

	// ready to start the mission (the RPC that a player's game sends the server from the ship's portal): with every
	// player ready, the player is beamed down into a district, where it lands
	protected static void District()
	{
		MenuScript.player.GetComponent<NetworkView>().RPC("RequestBeam", RPCMode.Server, Network.player);
		Host.Wait(4);
	}

	// the first object that the district placed with the script
	protected static T Placed<T>() where T : MonoBehaviour { return Host.networkInstantiated.Where(g => g).Select(g => Host.Get<T>(g)).First(s => s != null); }

	// the district's gear chalice (worth what the district before left), once it offers exp for that gear
	protected static GearChalice Chalice(string gear)
	{
		GearChalice c = Placed<GearChalice>();
		// Waits at most 60 × 0.1 = 6 seconds. The chalice is returned even if the text never shows
		// the gear.
		for (int i = 0; i < 60 && !c.txtValue[0].text.Contains(gear); i++) Host.Wait(0.1f);
		return c;
	}

	protected static void Tap(string button)
	{
		Host.Tap(button);
		Host.Wait(0.3f);
	}

	// from the main menu: a new character in slot n, named so, enters the game
	protected static void NewCharacter(int slot = 0, string name = "Bob")
	{
		StartMenu();
		Click("bPlay");
		Click("bs" + slot);
		Click("enterName");
		Host.Type(name + "\n");
		Host.Step();
		Click("bCreate");
		Host.Wait(2);
	}

	// a character that an earlier game saved in slot n (exp, and items as triples: inventory slot, id,
	// quantity), continued from the main menu
	protected static void SavedCharacter(int slot, int exp, params int[] items)
	{
		PreviewLabs.PlayerPrefs.SetInt(slot + "isChar", 1);
		PreviewLabs.PlayerPrefs.SetString(slot + "名称", "Ann");
		PreviewLabs.PlayerPrefs.SetInt(slot + "exp", exp);
		PreviewLabs.PlayerPrefs.SetInt(slot + "生命值", 5);
		PreviewLabs.PlayerPrefs.SetInt(slot + "法力", 5);
		PreviewLabs.PlayerPrefs.SetInt(slot + "开始", 1);
		// A trailing group shorter than three numbers is ignored.
		for (int i = 0; i + 2 < items.Length; i += 3)
		{
			// The "" makes this string concatenation. Slot 1, inventory slot 5 gives "15id", not
			// "6id".
			PreviewLabs.PlayerPrefs.SetInt(slot + "" + items[i] + "id", items[i + 1]);
			PreviewLabs.PlayerPrefs.SetInt(slot + "" + items[i] + "q", items[i + 2]);
		}
		StartMenu();
		Click("bPlay");
		Click("bs" + slot);
		Host.Wait(2);
	}

	// pause, save and quit, then continue the character in slot n from the main menu
	protected static void SaveAndContinue(int slot = 0)
	{
		Tap("Cancel");
		Click("bQuit");
		Host.Wait(1);
		Click("bPlay");
		Click("bs" + slot);
		Host.Wait(2);
	}

	// the name of a clone of the prefab at the path (Unity names an asset by the last part of its path)
	protected static string Named(string path) { return path.Substring(path.LastIndexOf('/') + 1) + "(Clone)"; }
	protected static string Text(TextMesh[] t) { return t[0].text; }
	protected static string Shown(GameObject o) { return o.GetComponent<Renderer>().material.name; }
	protected static int Pref(string key) { return PreviewLabs.PlayerPrefs.GetInt(key); }
}
