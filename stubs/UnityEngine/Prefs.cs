// Stands in for Unity's engine: PlayerPrefs, kept in memory; Save() writes them to Engine.PrefsFile when set,
// and the first use reads that file back (one pref a line: type, key, value, tab-separated, escaped).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> _prefs = new Dictionary<string, object>();
		static bool _loaded;

		public static int GetInt(string key) { object v = Get(key); return v is int ? (int)v : 0; }
		public static string GetString(string key) { object v = Get(key); return v is string ? (string)v : ""; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static void Save()
		{
			Load();
			if (string.IsNullOrEmpty(Engine.PrefsFile)) return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> p in _prefs)
			{
				string type = p.Value is int ? "i" : "s";
				sb.Append(type).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(Text(p.Value))).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(Engine.PrefsFile));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(Engine.PrefsFile, sb.ToString());
		}

		// forget what is in memory (Engine.Reset); the next use reads Engine.PrefsFile again, as a restart would
		internal static void Clear()
		{
			_prefs.Clear();
			_loaded = false;
		}

		static void Load()
		{
			if (_loaded) return;
			_loaded = true;
			if (string.IsNullOrEmpty(Engine.PrefsFile) || !File.Exists(Engine.PrefsFile)) return;
			foreach (string line in File.ReadAllLines(Engine.PrefsFile))
			{
				string[] f = line.Split('\t');
				if (f.Length != 3) continue;
				string key = Unescape(f[1]), val = Unescape(f[2]);
				if (f[0] == "i") _prefs[key] = int.Parse(val, CultureInfo.InvariantCulture);
				else _prefs[key] = val;
			}
		}

		static object Get(string key)
		{
			Load();
			object v;
			return _prefs.TryGetValue(key, out v) ? v : null;
		}

		static void Set(string key, object value)
		{
			Load();
			object old;
			// logged only when it changes (the game re-saves some keys every frame)
			if (!_prefs.TryGetValue(key, out old) || !Equals(old, value))
				Engine.Log.Add("pref: " + key + "=" + Text(value));
			_prefs[key] = value;
		}

		static string Text(object v) { return System.Convert.ToString(v, CultureInfo.InvariantCulture); }

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
