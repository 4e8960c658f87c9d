// Stands in for Unity's engine: the player loop (frames, fixed steps, triggers, Invoke, coroutines,
// Awake/Start/Update/LateUpdate/OnGUI, Destroy and OnDestroy, level loading), scenes and prefabs that a host registers,
// Instantiate, SendMessage, and the settings and records a host reads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives a fixed-step world by hand: a host registers scene and prefab builders, then calls
	/// Run or Frame. Each frame advances time and runs Start, FixedUpdate with trigger checks,
	/// Update, Invoke and coroutines, LateUpdate and OnGUI, in that order. It then applies queued
	/// Destroy calls and any pending level load. Script methods are found by reflection and cached
	/// by type, name and parameter count, and a script's exception goes to Log rather than stopping
	/// the frame.
	/// </summary>
	public static class Engine
	{
		// settings
		public static string ResourcesDir = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string PrefsFile;
		public static int ServerPort;
		public static bool InternetReachable = true;
		public static int Seed;

		// what happened
		public static List<string> Log { get; } = new List<string>();
		public static List<string> Drawn { get; } = new List<string>();
		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.destroyed).ToArray(); } }
		public static string CurrentScene { get; private set; }
		public static int FrameCount { get; private set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
		static readonly List<Component> pendingAwake = new List<Component>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly List<AsyncOperation> loadOps = new List<AsyncOperation>();
		internal static string pendingLoad;
		static int assetDepth, buildDepth;
		static double fixedAccum;

		class Invocation { public MonoBehaviour target; public string method; public float due; }

		internal static bool InAsset { get { return assetDepth > 0; } }

		// ---- scenes and prefabs
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; prefabCache.Remove(path); }

		public static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) { Log.Add("log: Level '" + name + "' couldn't be loaded"); return; }
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && !g._transform.root._go.persistent) Kill(g);
			objects.RemoveAll(g => g.destroyed);
			destroyQueue.Clear();
			touching.Clear();
			CurrentScene = name;
			Log.Add("scene: " + name);
			buildDepth++;
			try { build(); }
			finally { buildDepth--; }
			List<Component> list = new List<Component>(pendingAwake);
			pendingAwake.Clear();
			foreach (Component c in list) if (!c.destroyed && c._go._active) Awake(c);
		}

		// Builds a registered prefab once, as an asset (not in the scene, never awake); null if none.
		internal static GameObject LoadPrefab(string path)
		{
			GameObject g;
			if (prefabCache.TryGetValue(path, out g)) return g;
			Func<GameObject> build;
			if (!prefabs.TryGetValue(path, out build)) return null;
			assetDepth++;
			try { g = build(); }
			finally { assetDepth--; }
			prefabCache[path] = g;
			return g;
		}

		// ---- frames
		public static void Run(float seconds)
		{
			// Unlike Unity, whose frame length varies, every frame here lasts exactly 1/60 s
			// before time scaling, so Run(0.5f) runs 30 frames; the small subtraction keeps float
			// error from adding a 31st.
			int n = (int)Math.Ceiling(seconds * 60f - 1e-3f);
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Frame()
		{
			FrameCount++;
			Input.BeginFrame();
			float dt = 1f / 60f * Time.timeScale;
			Time._dt = dt;
			Time._time += dt;
			RunStarts();
			fixedAccum += dt;
			while (fixedAccum >= Time.fixedDeltaTime - 1e-6)
			{
				fixedAccum -= Time.fixedDeltaTime;
				Time._inFixed = true;
				try { CallAll("FixedUpdate"); Triggers(); }
				finally { Time._inFixed = false; }
			}
			RunStarts();
			CallAll("Update");
			RunInvokes();
			RunCoroutines();
			for (int i = 0, n = objects.Count; i < n; i++)
				if (!objects[i].destroyed && objects[i]._active)
					for (int k = 0, m = objects[i].components.Count; k < m; k++) objects[i].components[k].EngineFrame(dt);
			CallAll("LateUpdate");
			Drawn.Clear();
			Event.current = new Event(EventType.Repaint, Event.current == null ? Vector2.zero : Event.current.mousePosition);
			// Unity calls OnGUI once per GUI event, with a Layout pass before each Repaint; here
			// it runs once per frame with a Repaint event, and once more for each SendMouse call.
			CallAll("OnGUI");
			Input.EndFrame();
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			Object[] queue = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in queue) Kill(o);
			if (queue.Length > 0) objects.RemoveAll(g => g.destroyed);
			if (pendingLoad != null)
			{
				string name = pendingLoad;
				pendingLoad = null;
				LoadScene(name);
				foreach (AsyncOperation op in loadOps) op.isDone = true;
				loadOps.Clear();
			}
		}

		internal static void AddLoadOp(AsyncOperation op) { loadOps.Add(op); }

		// ---- input
		public static void SendMouse(EventType type, Vector2 screenPos)
		{
			Input.mousePosition = new Vector3(screenPos.x, screenPos.y, 0f);
			Event.current = new Event(type, new Vector2(screenPos.x, Screen.height - screenPos.y));
			Input._mouseUp = type == EventType.MouseUp;
			try { CallAll("OnGUI"); }
			finally { Input._mouseUp = false; }
		}
		public static void SetKeyDown(KeyCode key) { Input._nextKeys.Add(key); }
		public static void Shake() { Input._nextShake = true; }

		// ---- fresh world
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) Kill(g);
			objects.Clear();
			prefabCache.Clear();
			pendingAwake.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			coroutines.Clear();
			touching.Clear();
			loadOps.Clear();
			pendingLoad = null;
			assetDepth = buildDepth = 0;
			fixedAccum = 0;
			FrameCount = 0;
			CurrentScene = null;
			Time._time = 0f;
			Time._dt = 1f / 60f;
			Time.timeScale = 1f;
			Log.Clear();
			Drawn.Clear();
			Random.Reseed();
			Input.Reset();
			Event.current = new Event(EventType.Repaint, Vector2.zero);
			PlayerPrefs.Clear();
			InternetReachable = true;
			GUI.Clear();
		}

		// ---- objects
		internal static void Register(GameObject g) { if (!g.asset) objects.Add(g); }

		internal static void QueueDestroy(Object o) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }

		static void Kill(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if ((object)g != null)
			{
				foreach (Transform c in g._transform._children.ToArray()) Kill(c._go);
				g._transform.SetParentRaw(null);
				foreach (Component c in g.components.ToArray())
				{
					if (c is MonoBehaviour && c.awoken) CallIfAny(c, "OnDestroy");
					c.destroyed = true;
				}
			}
			else if (o is Component && !(o is Transform))
			{
				((Component)o)._go.components.Remove((Component)o);
			}
			else if (o is Transform) return;
			o.destroyed = true;
		}

		// a new component wakes at once on an active object, or after the scene build; an asset's never
		internal static void Created(Component c)
		{
			if (c._go.asset) return;
			if (buildDepth > 0) pendingAwake.Add(c);
			else if (c._go._active && !c.destroyed) Awake(c);
		}

		internal static void Activated(GameObject g)
		{
			if (g.destroyed) return;
			foreach (Component c in g.components.ToArray())
				if (!c.awoken) Created(c);
		}

		static void Awake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			if (c is MonoBehaviour) CallIfAny(c, "Awake");
		}

		static void RunStarts()
		{
			// during a pass objects and components are only added (removal waits for the frame's end)
			for (int i = 0, n = objects.Count; i < n; i++)
			{
				GameObject g = objects[i];
				if (g.destroyed || !g._active) continue;
				for (int k = 0, m = g.components.Count; k < m; k++)
				{
					MonoBehaviour mb = g.components[k] as MonoBehaviour;
					if ((object)mb == null || mb.started || !mb.awoken || !mb.enabled || mb.destroyed || !g._active) continue;
					mb.started = true;
					object r = CallIfAny(mb, "Start");
					if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r);
				}
			}
		}

		static void CallAll(string method)
		{
			bool gui = method == "OnGUI";
			for (int i = 0, n = objects.Count; i < n; i++)
			{
				GameObject g = objects[i];
				if (g.destroyed || !g._active) continue;
				for (int k = 0, m = g.components.Count; k < m; k++)
				{
					MonoBehaviour mb = g.components[k] as MonoBehaviour;
					if ((object)mb == null || !mb.started || !mb.enabled || mb.destroyed || !g._active) continue;
					MethodInfo mi = FindMethod(mb.GetType(), method, 0);
					if (mi == null) continue;
					if (gui) GUI.Clear();
					Call(mb, mi, null);
				}
			}
		}

		// ---- reflection
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		// A method of that name with that many parameters, public or not, declared on the type or a base.
		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name, parameters), out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition) { found = m; break; }
			methods[(type, name, parameters)] = found;
			return found;
		}

		internal static Type FindType(string name)
		{
			Type t;
			if (types.TryGetValue(name, out t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				t = a.GetType(name);
				if (t != null && typeof(ScriptableObject).IsAssignableFrom(t)) break;
				t = null;
			}
			if (t != null) types[name] = t;
			return t;
		}

		static object CallIfAny(object target, string method)
		{
			MethodInfo m = FindMethod(target.GetType(), method, 0);
			return m == null ? null : Call(target, m, null);
		}

		// Calls a script method; an exception is logged and the frame goes on, as in Unity.
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				LogException(target.GetType().Name + "." + m.Name, e.InnerException ?? e);
				return null;
			}
		}

		static void LogException(string where, Exception x)
		{
			string at = (x.StackTrace ?? "").Split('\n')[0].Trim();
			Log.Add("exception: " + where + ": " + x.GetType().Name + ": " + x.Message + " " + at);
		}

		internal static void Send(GameObject g, string name, object value, bool hasValue, bool requireReceiver)
		{
			bool found = false;
			foreach (Component c in g.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = null;
				if (hasValue)
				{
					m = FindMethod(c.GetType(), name, 1);
					if (m != null)
					{
						Type p = m.GetParameters()[0].ParameterType;
						if (value == null ? p.IsValueType : !p.IsInstanceOfType(value)) m = null;
					}
					if (m != null) { found = true; Call(c, m, new[] { value }); continue; }
				}
				m = FindMethod(c.GetType(), name, 0);
				if (m != null) { found = true; Call(c, m, null); }
			}
			if (!found && requireReceiver) Log.Add("log: SendMessage " + name + " has no receiver");
		}

		// ---- Invoke and coroutines
		internal static void AddInvoke(MonoBehaviour mb, string method, float delay)
		{
			invokes.Add(new Invocation { target = mb, method = method, due = Time._time + delay });
		}

		static void RunInvokes()
		{
			List<Invocation> due = invokes.Where(i => i.due <= Time._time + 1e-5f).OrderBy(i => i.due).ToList();
			foreach (Invocation i in due)
			{
				invokes.Remove(i);
				if (i.target == null) continue;
				MethodInfo m = FindMethod(i.target.GetType(), i.method, 0);
				if (m == null) Log.Add("log: Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
				else Call(i.target, m, null);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = mb, routine = routine };
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.steppedFrame = FrameCount;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception x)
			{
				LogException(c.owner.GetType().Name + " coroutine", x);
				more = false;
			}
			if (!more) { c.done = true; return; }
			c.wait = c.routine.Current;
			WaitForSeconds w = c.wait as WaitForSeconds;
			if (w != null) c.resumeAt = Time._time + w.seconds;
		}

		static bool Ready(Coroutine c)
		{
			// Any other yielded value, null included, counts as ready at once, so the coroutine
			// resumes in the next frame's pass after Update; Unity gives other yield instructions
			// their own timing.
			if (c.wait is WaitForSeconds) return Time._time >= c.resumeAt - 1e-5f;
			if (c.wait is WWW) return ((WWW)c.wait).isDone;
			if (c.wait is AsyncOperation) return ((AsyncOperation)c.wait).isDone;
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner == null || !c.owner._go._active) { c.done = true; coroutines.Remove(c); continue; }
				if (c.steppedFrame < FrameCount && Ready(c)) Step(c);
				if (c.done) coroutines.Remove(c);
			}
		}

		// ---- triggers: overlapping colliders where one is a trigger, checked each fixed step
		static void Triggers()
		{
			// Unlike Unity, overlap is judged on axis-aligned world boxes only, and neither
			// collider needs a Rigidbody; colliders on the same object never pair, and each pair
			// is keyed with the lower id first so enter and exit fire once per change.
			List<Collider> cols = new List<Collider>();
			foreach (GameObject g in objects)
				if (!g.destroyed && g._active)
					foreach (Component c in g.components)
						if (c is Collider && ((Collider)c).enabled && !c.destroyed) cols.Add((Collider)c);
			if (!cols.Exists(c => c.isTrigger)) { touching.Clear(); return; }
			Box[] b = cols.Select(c => c.WorldBox()).ToArray();
			int[] order = Enumerable.Range(0, cols.Count).OrderBy(i => b[i].min.x).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int x = 0; x < order.Length; x++)
				for (int y = x + 1; y < order.Length && b[order[y]].min.x < b[order[x]].max.x; y++)
				{
					int i = order[x], j = order[y];
					Collider a = cols[i], o = cols[j];
					if (!a.isTrigger && !o.isTrigger || a._go == o._go || !b[i].Intersects(b[j])) continue;
					now.Add(a.id < o.id ? (a, o) : (o, a));
				}
			HashSet<(Collider, Collider)> before = touching;
			touching = now;
			foreach ((Collider, Collider) p in now)
				if (!before.Contains(p)) { Send(p.Item1._go, "OnTriggerEnter", p.Item2, true, false); Send(p.Item2._go, "OnTriggerEnter", p.Item1, true, false); }
			foreach ((Collider, Collider) p in before)
				if (!now.Contains(p) && Live(p.Item1) && Live(p.Item2)) { Send(p.Item1._go, "OnTriggerExit", p.Item2, true, false); Send(p.Item2._go, "OnTriggerExit", p.Item1, true, false); }
		}
		static bool Live(Collider c) { return c != null && c._go._active && c.enabled; }

		// ---- Instantiate: a deep copy of the hierarchy, references inside it pointing into the copy
		internal static Object Instantiate(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject src = (GameObject)original;	// the scripts instantiate prefabs and scene objects only
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>(), created = new List<Component>();
			GameObject root = CloneObject(src, null, map, sources, created);
			// Unlike Unity, which copies only serialized fields, every instance field of the
			// component and of its bases below Component is copied, private and non-serialized
			// ones included; lists, dictionaries and arrays are rebuilt so references into the
			// cloned hierarchy point into the copy.
			for (int i = 0; i < created.Count; i++)
				CopyFields(sources[i], created[i], sources[i].GetType(), typeof(Component), map, created[i] is Renderer);
			root.name = src.name + "(Clone)";
			if (placed) { root._transform._lp = position; root._transform._lr = rotation; }
			else { root._transform._lp = src._transform.position; root._transform._lr = src._transform.rotation; }
			foreach (Component c in created) Created(c);
			return root;
		}

		static GameObject CloneObject(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> sources, List<Component> created)
		{
			GameObject g = new GameObject(src.name);
			g.tag = src.tag;
			g.layer = src.layer;
			g._active = src._active;
			map[src] = g;
			map[src._transform] = g._transform;
			g._transform._lp = src._transform._lp;
			g._transform._lr = src._transform._lr;
			g._transform._ls = src._transform._ls;
			g._transform.SetParentRaw(parent);
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component d = g.AddRaw(c.GetType());
				map[c] = d;
				sources.Add(c);
				created.Add(d);
			}
			foreach (Transform child in src._transform._children.ToArray())
				if (!child.destroyed) CloneObject(child._go, g._transform, map, sources, created);
			return g;
		}

		static void CopyFields(object from, object to, Type type, Type stop, Dictionary<object, object> map, bool cloneMaterials)
		{
			for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, CopyValue(f.GetValue(from), map, cloneMaterials));
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static object CopyValue(object v, Dictionary<object, object> map, bool cloneMaterials)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object m;
			if (map.TryGetValue(v, out m)) return m;
			Type t = v.GetType();
			if (v is Object)
			{
				if (cloneMaterials && v is Material) return map[v] = ((Material)v).Clone();
				return v;
			}
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = r;
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, cloneMaterials), i);
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList r = (IList)Activator.CreateInstance(t);
				map[v] = r;
				foreach (object e in (IList)v) r.Add(CopyValue(e, map, cloneMaterials));
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				IDictionary r = (IDictionary)Activator.CreateInstance(t);
				map[v] = r;
				foreach (DictionaryEntry e in (IDictionary)v) r[CopyValue(e.Key, map, cloneMaterials)] = CopyValue(e.Value, map, cloneMaterials);
				return r;
			}
			// the engine's own plain records (an animation's states...) belong to the copy
			if (t.Namespace == "UnityEngine" && !(v is Delegate))
			{
				object r = memberwiseClone.Invoke(v, null);
				map[v] = r;
				CopyFields(v, r, t, typeof(object), map, cloneMaterials);
				return r;
			}
			return v;
		}
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
