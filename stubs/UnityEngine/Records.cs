// Stands in for Unity's engine: the plain component records the scripts touch (TextMesh, renderers and
// materials, AudioSource, Animation, ParticleEmitter) and the Android/handheld calls, which only log.
using System.Collections.Generic;

namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
		public Texture mainTexture;

		public Material() { name = "Default-Material"; }

		public void SetColor(string propertyName, Color color) { _colors[propertyName] = color; }
		public Color GetColor(string propertyName)
		{
			Color c;
			return _colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		// the copy a renderer of an instantiated object gets
		internal Material Clone()
		{
			Material m = new Material();
			m.name = name.EndsWith(" (Instance)") ? name : name + " (Instance)";
			m.mainTexture = mainTexture;
			foreach (KeyValuePair<string, Color> c in _colors) m._colors[c.Key] = c.Value;
			return m;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material _material;

		// each renderer has its own material (Instantiate gives the copy its own clone)
		public Material material
		{
			get { if (_material == null) _material = new Material(); return _material; }
			set { _material = value; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class AudioSource : Behaviour
	{
		public string clipName;
		public float pitch = 1f;
		public bool loop;
		bool _playing;
		float _played;

		public bool isPlaying { get { return _playing; } }

		// a clip sounds for 1 s here, unless it loops; a disabled source stays silent
		public void Play()
		{
			if (!enabled) return;
			Engine.Log.Add("sound: " + (string.IsNullOrEmpty(clipName) ? name : clipName));
			_playing = true;
			_played = 0f;
		}
		public void Stop() { _playing = false; }

		internal override void EngineFrame(float deltaTime)
		{
			if (!_playing || loop) return;
			_played += deltaTime;
			if (_played >= 1f) _playing = false;
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState
	{
		public string name;
		public float length = 1f, speed = 1f, time, weight = 1f;
		public WrapMode wrapMode = WrapMode.Default;
		public bool enabled;
	}

	public class Animation : Behaviour
	{
		readonly List<AnimationState> _states = new List<AnimationState>();
		WrapMode _wrapMode = WrapMode.Default;

		// builders give an object its clips: a name and how long it plays
		public void AddClip(string name, float length) { AddClip(name, length, WrapMode.Default); }
		public void AddClip(string name, float length, WrapMode wrapMode)
		{
			AnimationState s = Find(name);
			if (s == null) { s = new AnimationState(); s.name = name; _states.Add(s); }
			s.length = length;
			s.wrapMode = wrapMode;
		}

		// setting it sets every state's, as Unity does
		public WrapMode wrapMode
		{
			get { return _wrapMode; }
			set { _wrapMode = value; foreach (AnimationState s in _states) s.wrapMode = value; }
		}

		// an unknown name gets a 1 s state, so scripts asking for clips the host did not build go on
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = Find(name);
				if (s == null) { AddClip(name, 1f, _wrapMode); s = Find(name); }
				return s;
			}
		}

		public bool isPlaying { get { foreach (AnimationState s in _states) if (s.enabled) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s = Find(name); return s != null && s.enabled; }

		public bool Play() { return _states.Count > 0 && Play(_states[0].name); }
		// stops the others; a clip that is still playing goes on from where it is
		public bool Play(string animation)
		{
			AnimationState s = Find(animation);
			if (s == null)
			{
				Engine.Log.Add("log: The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState o in _states) if (o != s) { o.enabled = false; o.time = 0f; }
			if (!s.enabled) s.time = s.speed < 0f ? s.length : 0f;
			s.enabled = true;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void Stop() { foreach (AnimationState s in _states) { s.enabled = false; s.time = 0f; } }

		AnimationState Find(string name)
		{
			foreach (AnimationState s in _states) if (s.name == name) return s;
			return null;
		}

		internal override void EngineFrame(float deltaTime)
		{
			if (!enabled) return;
			foreach (AnimationState s in _states)
			{
				if (!s.enabled) continue;
				s.time += deltaTime * s.speed;
				WrapMode mode = s.wrapMode == WrapMode.Default ? _wrapMode : s.wrapMode;
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) continue;
				if (s.time >= s.length || s.time < 0f) { s.enabled = false; s.time = 0f; }
			}
		}
	}

	public static class Handheld
	{
		public static void Vibrate() { Engine.Log.Add("vibrate"); }
	}

	public class AndroidJavaObject : System.IDisposable
	{
		protected readonly string _className;
		public AndroidJavaObject(string className, params object[] args) { _className = className; }

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (typeof(FieldType) == typeof(AndroidJavaObject)) return (FieldType)(object)new AndroidJavaObject(fieldName);
			return default(FieldType);
		}

		public void Call(string methodName, params object[] args)
		{
			List<string> a = new List<string>();
			if (args != null) foreach (object o in args) a.Add(o == null ? "null" : o is AndroidJavaObject ? ((AndroidJavaObject)o)._className : o.ToString());
			Engine.Log.Add("android: " + _className + "." + methodName + "(" + string.Join(", ", a) + ")");
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
