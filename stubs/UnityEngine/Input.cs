// Stands in for Unity's engine: Input, Event, Time, Random, Application, Debug and their enums.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's input, time, random and application calls with values that Engine sets; a
	/// key or shake queued during one frame is seen only for the next frame.
	/// </summary>
	public static class Input
	{
		internal static HashSet<KeyCode> _keys = new HashSet<KeyCode>(), _nextKeys = new HashSet<KeyCode>();
		internal static bool _shake, _nextShake, _mouseUp;

		public static Vector3 mousePosition { get; internal set; }
		// a device lying still, face up; a shake jumps for one frame
		public static Vector3 acceleration { get { return new Vector3(0f, 0f, _shake ? 0f : -1f); } }
		public static bool GetKeyDown(KeyCode key) { return _keys.Contains(key); }
		// true while the engine delivers a MouseUp event
		public static bool GetMouseButtonUp(int button) { return button == 0 && _mouseUp; }

		internal static void BeginFrame()
		{
			_keys = _nextKeys;
			_nextKeys = new HashSet<KeyCode>();
			_shake = _nextShake;
			_nextShake = false;
		}
		internal static void EndFrame() { _keys.Clear(); _shake = false; }
		internal static void Reset() { _keys.Clear(); _nextKeys.Clear(); _shake = _nextShake = _mouseUp = false; mousePosition = Vector3.zero; }
	}

	public enum KeyCode { Backspace = 8, Escape = 27 }

	public enum EventType
	{
		MouseDown = 0, MouseUp = 1, MouseDrag = 3, Repaint = 7,
		mouseDown = MouseDown, mouseUp = MouseUp, mouseDrag = MouseDrag
	}

	public sealed class Event
	{
		public static Event current { get; set; } = new Event(EventType.Repaint, Vector2.zero);
		public EventType type { get; set; }
		// GUI coordinates: from the top left
		public Vector2 mousePosition { get; set; }
		internal Event(EventType type, Vector2 mousePosition) { this.type = type; this.mousePosition = mousePosition; }
	}

	public static class Time
	{
		internal static float _dt = 1f / 60f, _time;
		internal static bool _inFixed;
		public static float deltaTime { get { return _inFixed ? fixedDeltaTime : _dt; } }
		public static float time { get { return _time; } }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded from Engine.Seed and reseeded by Engine.Reset so runs repeat, where Unity seeds
		/// its generator differently at each launch.
		/// </summary>
		static System.Random _rng = new System.Random(Engine.Seed);
		internal static void Reseed() { _rng = new System.Random(Engine.Seed); }

		public static int Range(int min, int max) { return max <= min ? min : _rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)_rng.NextDouble() * (max - min); }
		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f) return v;
				}
			}
		}
	}

	public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		public static NetworkReachability internetReachability
		{
			get { return Engine.InternetReachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}
		// the level loads at the end of the frame
		public static void LoadLevel(string name) { Engine.pendingLoad = name; }
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.pendingLoad = levelName;
			Engine.AddLoadOp(op);
			return op;
		}
		public static void Quit() { Engine.Log.Add("quit"); }
		public static void OpenURL(string url) { Engine.Log.Add("url: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log.Add("log: " + message); }
	}
}
