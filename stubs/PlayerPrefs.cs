// Small working replacement of the outside PreviewLabs.PlayerPrefs script (the game's saves): keys and
// values kept in memory, written to one file by Flush, read back on first use; DeleteAll clears both.
// The file is PlayerPrefs.prefs in the working folder, or the path in the PLAYERPREFS_FILE variable.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string file;

		// host side: where the saves are kept; setting it forgets what is in memory
		public static string fileName
		{
			get { return file ?? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.prefs"; }
			set { file = value; values = null; }
		}

		static Dictionary<string, object> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, object>();
			if (!File.Exists(fileName)) return values;
			foreach (string line in File.ReadAllLines(fileName, Encoding.UTF8))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Unescape(p[0]);
				if (p[1] == "i") values[key] = int.Parse(p[2]);
				else values[key] = Unescape(p[2]);
			}
			return values;
		}

		public static int GetInt(string key)
		{
			object v;
			return Values().TryGetValue(key, out v) && v is int ? (int)v : 0;
		}
		public static string GetString(string key)
		{
			object v;
			return Values().TryGetValue(key, out v) && v is string ? (string)v : "";
		}
		public static void SetInt(string key, int value) { Values()[key] = value; }
		public static void SetString(string key, string value) { Values()[key] = value ?? ""; }

		public static void Flush()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values())
				sb.Append(Escape(kv.Key)).Append('\t').Append(kv.Value is int ? "i" : "s").Append('\t')
					.Append(kv.Value is int ? kv.Value.ToString() : Escape((string)kv.Value)).Append('\n');
			File.WriteAllText(fileName, sb.ToString(), Encoding.UTF8);
		}

		public static void DeleteAll()
		{
			values = new Dictionary<string, object>();
			if (File.Exists(fileName)) File.Delete(fileName);
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}
	}
}
