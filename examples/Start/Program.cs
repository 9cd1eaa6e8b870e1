// The start: does the engine's part and no more. It loads scene 0 (the main menu), runs frames, applies
// the input typed on standard input, one command a line, and prints what the game shows: the buttons of
// each screen that opens, the texts that changed, where the player and the enemies are, and its log. Commands:
//   click NAME [tag=TAG] [layer=N]   the mouse on the object so named (and tagged: Untagged unless given) that
//                                    the scene shows, and a click
//   rclick NAME [tag=TAG] [layer=N]  the same with the right mouse button
//   click / rclick                   a click where the mouse is
//   key NAME                         a key (KeyCode) or a button (Cancel, Jump, Inventory, ...) for a frame
//   hold NAME / release NAME         the same, held down or let go
//   axis NAME VALUE                  an axis (Horizontal, ...)
//   type TEXT / enter                typed text / the Enter key
//   mouse X Y                        the mouse moves
//   wait SECONDS                     time goes on
//   friend                           a friend joins the game: its player appears on the ship
//   friend ready / friend unready    the friend readies up at the ship's portal, or steps back
//   friend beam N                    the friend readies up at the district's portal N
//   friend dies / friend revives     the friend's death is counted, or taken back
//   friend leave                     the friend leaves
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	static readonly Dictionary<TextMesh, string> shown = new Dictionary<TextMesh, string>();
	static readonly Dictionary<GameObject, string> buttons = new Dictionary<GameObject, string>();
	static readonly Dictionary<Type, FieldInfo[]> textArrays = new Dictionary<Type, FieldInfo[]>();
	static readonly HashSet<TextMesh[]> unpaired = new HashSet<TextMesh[]>();
	static readonly FieldInfo canInteract = typeof(PlayerScript).GetField("canInteract", BindingFlags.Instance | BindingFlags.NonPublic);
	static string where;
	static NetworkPlayer friend;
	static GameObject friendPlayer;
	static int rpcsSeen;
	static readonly Dictionary<GameObject, string> enemies = new Dictionary<GameObject, string>();

	public static void Main()
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		Host.echo = line => Console.WriteLine("  log: " + line);
		Scenes.Register();
		Host.LoadScene(0);
		Host.Wait(1);
		Show();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			Apply(line);
			Revived();
			Show();
		}
		// the input ends as the window would close: the game quits
		if (!Host.quit) { Application.Quit(); Host.Wait(1); }
		if (Host.quit) Console.WriteLine("(the game quit)");
	}

	static void Apply(string line)
	{
		string[] w = line.Split(' ');
		string rest = line.Substring(w[0].Length).Trim();
		switch (w[0])
		{
			case "click":
			case "rclick":
				string tag = "Untagged";
				int layer = -1;
				foreach (string p in w)
				{
					if (p.StartsWith("tag=")) tag = p.Substring(4);
					if (p.StartsWith("layer=")) int.TryParse(p.Substring(6), out layer);
				}
				if (w.Length < 2)
				{
					Host.MouseButton(w[0] == "click" ? 0 : 1);
					Host.Step();
					Host.Wait(0.5f);
					break;
				}
				GameObject b = Scenes.Button(w[1], tag, layer);
				if (!b)
				{
					Console.WriteLine(Scenes.Button(w[1], tag, layer, true) ? "  (" + w[1] + " is hidden)" : "  (no " + w[1] + " here)");
					break;
				}
				Host.Click(b, w[0] == "click" ? 0 : 1);
				Host.Wait(0.5f);
				break;
			case "key":
			case "hold":
			case "release":
				KeyCode key;
				bool down = w[0] != "release";
				if (Enum.TryParse(rest, out key)) Host.Key(key, down);
				else Host.Button(rest, down);
				Host.Step();
				if (w[0] == "key")
				{
					if (Enum.TryParse(rest, out key)) Host.Key(key, false);
					else Host.Button(rest, false);
				}
				Host.Wait(0.5f);
				break;
			case "axis":
				float v;
				if (w.Length > 2 && float.TryParse(w[2], out v)) Host.Axis(w[1], v);
				Host.Step();
				break;
			case "type":
				Host.Type(rest);
				Host.Step();
				break;
			case "enter":
				Host.Type("\n");
				Host.Step();
				break;
			case "mouse":
				float x, y;
				if (w.Length > 2 && float.TryParse(w[1], out x) && float.TryParse(w[2], out y)) Host.Mouse(x, y);
				Host.Step();
				break;
			case "wait":
				float s;
				Host.Wait(float.TryParse(rest, out s) ? s : 1f);
				break;
			case "friend":
				Friend(rest);
				Host.Wait(0.5f);
				break;
			default:
				Console.WriteLine("  (unknown command: " + w[0] + ")");
				break;
		}
	}

	// a friend's game: it joins this server with its player (as MenuScript makes one) and the player's look,
	// then sends what its player and game send: ready or not at the ship's portal, ready at a district's
	// portal, its death (its look dead, and counted) or its revival; or it leaves
	static void Friend(string what)
	{
		string[] w = what.Split(' ');
		int port;
		if (what.Length == 0 && !friendPlayer && MenuScript.player)
		{
			friend = Host.Connect();
			friendPlayer = Host.Instantiate(friend, "player", GameScript.spawnPos);
			// its game lets it fall onto the floor below, and sends where it stands
			Transform body = friendPlayer.transform;
			for (int i = 0; i < 500 && !Physics.Raycast(body.position, Vector3.down, 0.5f, 1 << 9 | 1 << 11 | 1 << 23); i++) body.position = body.position + Vector3.down * 0.1f;
			Look(false);
			Console.WriteLine("  (a friend joined)");
		}
		else if (what.Length == 0) Console.WriteLine(friendPlayer ? "  (the friend is here)" : "  (no game to join)");
		else if (!friendPlayer) Console.WriteLine("  (no friend here)");
		else if (w[0] == "ready") friendPlayer.GetComponent<NetworkView>().RPC("RequestBeam", RPCMode.Server, friend);
		else if (w[0] == "unready") friendPlayer.GetComponent<NetworkView>().RPC("RequestUnBeam", RPCMode.Server, friend);
		else if (w[0] == "beam" && w.Length > 1 && int.TryParse(w[1], out port)) friendPlayer.GetComponent<NetworkView>().RPC("BeamP", RPCMode.Server, friend, port);
		else if (w[0] == "dies" || w[0] == "revives")
		{
			Look(w[0] == "dies");
			Camera.main.GetComponent<NetworkView>().RPC(w[0] == "dies" ? "AddDeath" : "RemoveDeath", RPCMode.Server);
		}
		else if (w[0] == "leave")
		{
			Host.Disconnect(friend);
			Console.WriteLine("  (the friend left)");
		}
		else Console.WriteLine("  (unknown: friend " + what + ")");
	}

	// the friend's game, sent ReviveFinal for its dead player, revives it
	static void Revived()
	{
		for (; rpcsSeen < Host.rpcs.Count; rpcsSeen++)
			if (friendPlayer && Host.rpcs[rpcsSeen].name == "ReviveFinal" && Host.rpcs[rpcsSeen].view && Host.rpcs[rpcsSeen].view.gameObject == friendPlayer)
			{
				Friend("revives");
				Console.WriteLine("  (the friend is revived)");
			}
	}

	// the friend's look, alive or dead, as its game sends it
	static void Look(bool dead)
	{
		((PlayerScript)friendPlayer.GetComponent("PlayerScript")).e.GetComponent<NetworkView>().RPC("UA", RPCMode.AllBuffered, new int[GameScript.equippedIDs.Length], 0, dead);
	}

	// what changed since the last command: the buttons of a screen that opened or shows others now, the texts
	// (but a shadow copy), and where the player is with the object that Up would use there
	static void Show()
	{
		foreach (GameObject screen in Scenes.screens)
		{
			string now = screen.activeInHierarchy ? Buttons(screen) : "", old;
			if (buttons.TryGetValue(screen, out old) && old == now) continue;
			buttons[screen] = now;
			if (now.Length > 0) Console.WriteLine("  [" + screen.name + "] " + now);
		}
		HashSet<TextMesh> shadows = Shadows();
		foreach (GameObject g in Host.Objects())
		{
			TextMesh t = Host.Get<TextMesh>(g);
			if (t == null || !g.activeInHierarchy) continue;
			string old;
			bool seen = shown.TryGetValue(t, out old);
			if (seen && old == t.text) continue;
			shown[t] = t.text;
			if ((t.text.Length > 0 || seen && old.Length > 0) && !shadows.Contains(t))
				Console.WriteLine("  " + g.name + ": " + (t.text.Length > 0 ? t.text.Replace("\n", " / ") : "(cleared)"));
		}
		GameObject player = MenuScript.player;
		string at = null;
		if (player)
		{
			PlayerScript s = (PlayerScript)player.GetComponent("PlayerScript");
			GameObject there = Host.Get<PlayerTrigger>(s.trigObj).portal;
			Vector3 p = player.transform.position;
			at = "(" + (int)Math.Round(p.x) + ", " + (int)Math.Round(p.y) + ")" + ((bool)canInteract.GetValue(s) && there ? " at " + there.name : "");
			if (at != where) Console.WriteLine("  player: " + at);
		}
		where = at;
		// the enemies (on their layer) that came into the world, moved or are gone
		foreach (GameObject g in enemies.Keys.ToArray())
			if (!g)
			{
				Console.WriteLine("  enemy " + enemies[g].Substring(0, enemies[g].IndexOf(':')) + ": gone");
				enemies.Remove(g);
			}
		foreach (GameObject g in Host.Objects())
		{
			if (g.layer != 9 || !g.activeInHierarchy || g.transform.parent != null) continue;
			string old, now = g.name + ": (" + (int)Math.Round(g.transform.position.x) + ", " + (int)Math.Round(g.transform.position.y) + ")";
			if (!enemies.TryGetValue(g, out old) || old != now) Console.WriteLine("  enemy " + now);
			enemies[g] = now;
		}
	}

	// the buttons that a screen shows: their names, and its numbered slots as ranges with their tag and layer
	static string Buttons(GameObject screen)
	{
		List<string> said = new List<string>();
		Dictionary<string, int[]> slots = new Dictionary<string, int[]>();
		foreach (GameObject g in Host.Objects())
		{
			int n;
			int[] range;
			if (g.transform.parent != screen.transform || !g.activeInHierarchy || Host.Get<Collider>(g) == null) continue;
			if (!int.TryParse(g.name, out n)) { said.Add(g.name); continue; }
			string kind = "(" + (g.tag == "Untagged" ? "" : "tag=" + g.tag + " ") + "layer=" + g.layer + ")";
			if (!slots.TryGetValue(kind, out range)) { slots[kind] = range = new[] { n, n }; said.Add(kind); }
			range[0] = Math.Min(range[0], n);
			range[1] = Math.Max(range[1], n);
		}
		return string.Join(" ", said.Select(k => slots.ContainsKey(k) ? slots[k][0] + ".." + slots[k][1] + " " + k : k));
	}

	// the shadow copies: the second of each pair of a script's texts, txt[1] of txt[0] or txt[i + n] of txt[i] in
	// an array of 2n, that show the same text; an array whose halves ever differ holds no pairs
	static HashSet<TextMesh> Shadows()
	{
		HashSet<TextMesh> copies = new HashSet<TextMesh>();
		foreach (MonoBehaviour m in Host.Scripts())
		{
			FieldInfo[] fields;
			if (!textArrays.TryGetValue(m.GetType(), out fields))
				textArrays[m.GetType()] = fields = m.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(TextMesh[])).ToArray();
			foreach (FieldInfo f in fields)
			{
				TextMesh[] a = (TextMesh[])f.GetValue(m);
				if (a == null || a.Length % 2 == 1 || unpaired.Contains(a)) continue;
				int n = a.Length / 2;
				if (Enumerable.Range(0, n).Any(i => a[i] && a[i + n] && a[i].text != a[i + n].text)) unpaired.Add(a);
				else copies.UnionWith(a.Skip(n));
			}
		}
		return copies;
	}
}
