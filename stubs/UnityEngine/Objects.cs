// Stands in for Unity's engine: Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject,
// Transform and the small types around them (Space, Coroutine, WaitForSeconds, inspector attributes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;
		internal readonly int id = ++_ids;
		static int _ids;

		public virtual string name { get { return _name; } set { _name = value; } }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Plain reference equality, so a destroyed object does not Equals null here, while Unity's
		/// Equals compares the same way as ==.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { if ((object)obj != null) Engine.QueueDestroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).gameObject;
			if ((object)go != null) go.transform.root.gameObject.persistent = true;
		}

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, true, position, rotation); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly Transform _transform;
		internal bool _active = true, asset, persistent;
		public string tag = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			asset = Engine.InAsset;
			_transform = new Transform();
			_transform._go = this;
			components.Add(_transform);
			Engine.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return _transform; } }

		// Unity 3: each object has its own flag; children keep theirs.
		public bool active
		{
			get { return _active; }
			set { if (_active == value) return; _active = value; if (value) Engine.Activated(this); }
		}

		public void SetActiveRecursively(bool state)
		{
			List<GameObject> all = new List<GameObject>();
			Collect(this, all);
			foreach (GameObject g in all) g._active = state;
			if (state) foreach (GameObject g in all) Engine.Activated(g);
		}
		static void Collect(GameObject g, List<GameObject> all)
		{
			all.Add(g);
			foreach (Transform c in g._transform._children) Collect(c._go, all);
		}

		public Component AddComponent(Type type)
		{
			Component c = AddRaw(type);
			Engine.Created(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		internal Component AddRaw(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c._go = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T GetComponentInChildren<T>() where T : Component { return (T)InChildren(typeof(T)); }
		internal Component InChildren(Type type)
		{
			if (_active) { Component c = GetComponent(type); if ((object)c != null) return c; }
			foreach (Transform t in _transform._children) { Component c = t._go.InChildren(type); if ((object)c != null) return c; }
			return null;
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, true); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, true); }

		// Active objects of the scene only; "a/b" walks down from a root object.
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject g in Engine.objects)
			{
				if (g.destroyed || !g._active || g.name != parts[0]) continue;
				if (parts.Length == 1) return g;
				if ((object)g._transform._parent != null) continue;
				Transform t = g._transform.Find(parts[1]);
				if ((object)t != null && t._go._active) return t._go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject _go;
		internal bool awoken, started;

		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go._transform; } }
		public override string name { get { return _go.name; } set { _go.name = value; } }

		public Component GetComponent(Type type) { return _go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return _go.GetComponent<T>(); }
		public Animation animation { get { return _go.animation; } }
		public Renderer renderer { get { return _go.renderer; } }
		public ParticleEmitter particleEmitter { get { return _go.particleEmitter; } }

		// Called by the engine once a frame on the components of active objects (animations, sounds).
		internal virtual void EngineFrame(float deltaTime) { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain flag in this stub: changing it calls no OnEnable or OnDisable, as Unity does
		/// when enabled changes.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, 0);
			if (m == null) { Engine.Log.Add("log: Coroutine '" + methodName + "' couldn't be started"); return null; }
			IEnumerator routine = Engine.Call(this, m, null) as IEnumerator;
			return routine == null ? null : StartCoroutine(routine);
		}
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(string className)
		{
			Type t = Engine.FindType(className);
			if (t == null) { Engine.Log.Add("log: Instance of " + className + " couldn't be created"); return null; }
			return CreateInstance(t);
		}
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject s = (ScriptableObject)Activator.CreateInstance(type, true);
			MethodInfo m = Engine.FindMethod(type, "Awake", 0);
			if (m != null) Engine.Call(s, m, null);
			return s;
		}
	}

	public enum Space { World = 0, Self = 1 }

	public sealed class Transform : Component
	{
		internal Vector3 _lp, _ls = Vector3.one;
		internal Quaternion _lr = Quaternion.identity;
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return _lp; } set { _lp = value; } }
		public Quaternion localRotation { get { return _lr; } set { _lr = value; } }
		public Vector3 localScale { get { return _ls; } set { _ls = value; } }

		public Vector3 position
		{
			get { return (object)_parent == null ? _lp : _parent.TransformPoint(_lp); }
			set { _lp = (object)_parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return (object)_parent == null ? _lr : _parent.rotation * _lr; }
			set { _lr = (object)_parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return (object)_parent == null ? _ls : Vector3.Scale(_parent.lossyScale, _ls); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 localEulerAngles { get { return _lr.eulerAngles; } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		// Setting the parent keeps the world position, rotation and scale, as Unity's `parent =` does.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentRaw(value);
				position = p;
				rotation = r;
				Vector3 ps = (object)_parent == null ? Vector3.one : _parent.lossyScale;
				_ls = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			}
		}
		static float Div(float a, float b) { return b == 0f ? a : a / b; }
		internal void SetParentRaw(Transform p)
		{
			if ((object)_parent != null) _parent._children.Remove(this);
			_parent = p;
			if ((object)p != null) p._children.Add(this);
		}
		public Transform root { get { Transform t = this; while ((object)t._parent != null) t = t._parent; return t; } }

		public int GetChildCount() { return _children.Count; }
		public Transform GetChild(int index) { return _children[index]; }

		// Children by name, active or not; "a/b" walks down.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t._children) if (!c.destroyed && c._go.name == part) { found = c; break; }
				if ((object)found == null) return null;
				t = found;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = _lp + _lr * Vector3.Scale(_ls, p);
			return (object)_parent == null ? v : _parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = (object)_parent == null ? p : _parent.InverseTransformPoint(p);
			v = Quaternion.Inverse(_lr) * (v - _lp);
			return new Vector3(Div(v.x, _ls.x), Div(v.y, _ls.y), Div(v.z, _ls.z));
		}

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}
		public void Translate(Vector3 translation, Transform relativeTo)
		{
			position += (object)relativeTo == null ? translation : relativeTo.rotation * translation;
		}
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
		public void Translate(float x, float y, float z, Transform relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

		// Unity 3's forms: the angle is in radians; RotateAround turns about a world axis through the
		// object's own position, RotateAroundLocal about an axis of its own.
		public void RotateAround(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation; }
		public void RotateAroundLocal(Vector3 axis, float angle) { _lr = _lr * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float resumeAt;
		internal int steppedFrame = -1;
		internal bool done;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
}
