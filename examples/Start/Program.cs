// The start: does the engine's part and no more. It loads scene 0 (the main menu), runs frames, applies
// the input typed on standard input, one command a line, and prints what the game shows: the texts
// that changed, and its log. Commands:
//   click NAME [tag=TAG] [layer=N]   the mouse on the object so named, and a click
//   key NAME                         a key (KeyCode) or a button (Cancel, Jump, Inventory, ...) for a frame
//   hold NAME / release NAME         the same, held down or let go
//   axis NAME VALUE                  an axis (Horizontal, ...)
//   type TEXT / enter                typed text / the Enter key
//   mouse X Y                        the mouse moves
//   wait SECONDS                     time goes on
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	static readonly Dictionary<TextMesh, string> shown = new Dictionary<TextMesh, string>();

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
				string tag = null;
				int layer = -1;
				foreach (string p in w)
				{
					if (p.StartsWith("tag=")) tag = p.Substring(4);
					if (p.StartsWith("layer=")) int.TryParse(p.Substring(6), out layer);
				}
				if (w.Length > 1) Host.Click(Scenes.Button(w[1], tag, layer));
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
			default:
				Console.WriteLine("  (unknown command: " + w[0] + ")");
				break;
		}
	}

	// the texts that changed since they were last shown, each once
	static void Show()
	{
		HashSet<string> said = new HashSet<string>();
		foreach (GameObject g in Host.Objects())
		{
			TextMesh t = Host.Get<TextMesh>(g);
			if (t == null || !g.activeInHierarchy) continue;
			string old;
			if (shown.TryGetValue(t, out old) && old == t.text) continue;
			shown[t] = t.text;
			if (t.text.Length > 0 && said.Add(t.text)) Console.WriteLine("  " + g.name + ": " + t.text.Replace("\n", " / "));
		}
	}
}
