using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Host
{
	// The start: builds the first scene, plays the player's commands (arguments, or stdin one a line)
	// and prints what changed on the screen after each.
	public static class Program
	{
		static string _scene;
		static Dictionary<string, string> _texts = new Dictionary<string, string>();
		static string _drawn = "";
		static Dictionary<string, string> _latest = new Dictionary<string, string>();
		static string _latestDrawn = "";
		static Vector2 _pressed;
		static bool _quit;
		static string _held;
		static int _times;
		static readonly System.Globalization.CultureInfo Inv = System.Globalization.CultureInfo.InvariantCulture;

		public static int Main(string[] args)
		{
			_scene = null;
			_texts.Clear();
			_drawn = "";
			_quit = false;
			_held = null;
			Engine.ServerPort = Stubs.GameServer.Start();
			Engine.PrefsFile = Environment.GetEnvironmentVariable("GAME_PREFS_FILE") ?? Engine.PrefsFile;
			// the Facebook user signed in on the device (none: Facebook login does nothing)
			FacebookAndroid.UserId = Environment.GetEnvironmentVariable("FB_USER_ID") ?? FacebookAndroid.UserId;
			FacebookAndroid.UserName = Environment.GetEnvironmentVariable("FB_USER_NAME") ?? FacebookAndroid.UserName;
			Scenes.RegisterAll();
			GameObject watch = new GameObject("host watch");
			watch.AddComponent<Watch>();
			UnityEngine.Object.DontDestroyOnLoad(watch);
			Console.WriteLine("== start");
			Engine.LoadScene("logo");
			Engine.Frame();
			Changes();
			IEnumerable<string> cmds = args.Length > 0 ? args : Lines();
			foreach (string cmd in cmds)
			{
				if (cmd.Trim() == "")
					continue;
				Console.WriteLine("== " + cmd + (_quit ? " (not played: the game has quit)" : ""));
				if (_quit)
					continue;
				try { Play(cmd.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
				catch (Exception e) { Console.WriteLine("error: " + e.Message); }
				Changes();
			}
			Stubs.GameServer.Stop();
			return 0;
		}

		static IEnumerable<string> Lines()
		{
			string line;
			while ((line = Console.ReadLine()) != null)
				yield return line;
		}

		static void Play(string[] c)
		{
			switch (c[0])
			{
				case "tap":
					Vector2 p = Point(c[1]);
					Engine.SendMouse(EventType.MouseDown, p);
					Engine.Frame();
					Engine.SendMouse(EventType.MouseUp, p);
					break;
				case "drag":
					Vector2 from = Point(c[1]), by = new Vector2(float.Parse(c[2], Inv), float.Parse(c[3], Inv));
					Engine.SendMouse(EventType.MouseDown, from);
					for (int i = 1; i <= 10; i++)
					{
						Engine.Frame();
						Engine.SendMouse(EventType.MouseDrag, from + by * (i / 10f));
					}
					Engine.Frame();
					Engine.SendMouse(EventType.MouseUp, from + by);
					break;
				case "press":
					_pressed = Point(c[1]);
					Engine.SendMouse(EventType.MouseDown, _pressed);
					break;
				case "release": Engine.SendMouse(EventType.MouseUp, _pressed); break;
				case "key": Engine.SetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), c[1])); break;
				case "shake": Engine.Shake(); break;
				case "scene": Engine.LoadScene(c[1]); break;
				case "offline": Engine.InternetReachable = false; break;
				case "online": Engine.InternetReachable = true; break;
				case "wait": Engine.Run(float.Parse(c[1], Inv)); return;
				case "show": Show(); return;
				default: Console.WriteLine("unknown command"); return;
			}
			Engine.Run(0.5f);
		}

		// the screen point of the named active object, seen by the camera whose ray from there hits it
		// (else by a camera that has it on screen)
		static Vector2 Point(string name)
		{
			GameObject go = Engine.Objects.FirstOrDefault(o => o.active && o.name == name);
			if (go == null)
				throw new Exception("no active object " + name);
			Vector3? seen = null;
			foreach (GameObject o in Engine.Objects.Where(o => o.active).ToList())
			{
				Camera cam = o.GetComponent<Camera>();
				if (cam == null || !cam.enabled)
					continue;
				Vector3 s = cam.WorldToScreenPoint(go.transform.position);
				if (s.z <= 0 || s.x < 0 || s.y < 0 || s.x > Screen.width || s.y > Screen.height)
					continue;
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenPointToRay(s), out hit, 1000f) && hit.transform == go.transform)
					return new Vector2(s.x, s.y);
				seen = seen ?? s;
			}
			if (seen == null)
				Console.WriteLine("  (" + name + " is on no camera's screen)");
			Vector3 p = seen ?? Camera.main.WorldToScreenPoint(go.transform.position);
			return new Vector2(p.x, p.y);
		}

		static string Path(Transform t)
		{
			return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
		}

		static Dictionary<string, string> Texts()
		{
			Dictionary<string, string> texts = new Dictionary<string, string>();
			foreach (GameObject o in Engine.Objects.ToList())
			{
				TextMesh tm = o.active ? o.GetComponent<TextMesh>() : null;
				if (tm != null)
					texts[Path(o.transform)] = tm.text;
			}
			return texts;
		}

		static string Drawn()
		{
			return string.Join(" | ", Engine.Drawn);
		}

		// end of every frame: the log lines at once; the texts and draws of a scene when it is left
		public static void Frame()
		{
			if (Engine.CurrentScene != _scene)
			{
				Flush();
				_scene = Engine.CurrentScene;
				_texts.Clear();
				_drawn = "";
			}
			foreach (string line in Engine.Log)
			{
				Hold(line);
				_quit |= line == "quit";
			}
			Engine.Log.Clear();
			_latest = Texts();
			_latestDrawn = Drawn();
		}

		// prints the texts and the GUI draws that changed since they were last printed
		static void Flush()
		{
			Release();
			foreach (KeyValuePair<string, string> t in _latest)
				if (!_texts.TryGetValue(t.Key, out string old) || old != t.Value)
					Console.WriteLine("  " + t.Key + ": " + Quote(t.Value));
			foreach (string gone in _texts.Keys.Where(k => !_latest.ContainsKey(k)))
				Console.WriteLine("  " + gone + ": (hidden)");
			_texts = _latest;
			if (_latestDrawn != _drawn)
			{
				_drawn = _latestDrawn;
				Console.WriteLine("  drawn: " + (_drawn == "" ? "(nothing)" : _drawn));
			}
		}

		// identical log lines in a row are printed once, with their count: "vibrate (x37)"
		static void Hold(string line)
		{
			if (line == _held) { _times++; return; }
			Release();
			_held = line;
			_times = 1;
		}

		static void Release()
		{
			if (_held != null)
				Console.WriteLine("  " + _held + (_times > 1 ? " (x" + _times + ")" : ""));
			_held = null;
		}

		static void Changes()
		{
			Frame();
			Flush();
		}

		static string Quote(string s)
		{
			return "\"" + (s ?? "").Replace("\n", "\\n") + "\"";
		}

		static void Show()
		{
			Console.WriteLine("  scene: " + Engine.CurrentScene);
			foreach (KeyValuePair<string, string> t in Texts())
				Console.WriteLine("  " + t.Key + ": " + Quote(t.Value));
			Console.WriteLine("  drawn: " + (Drawn() == "" ? "(nothing)" : Drawn()));
		}
	}

	// Lives through scene loads and looks at the screen at the end of every frame, so that what a
	// scene shows only for a frame (the loading tip) is printed too.
	public class Watch : MonoBehaviour
	{
		void LateUpdate()
		{
			Program.Frame();
		}
	}
}
