// Stand-in for the Unity engine's player loop: what the engine does between the game's scripts.
// The host (the example and the tests) builds scenes and prefabs, registers them by name, and
// steps frames; this class calls Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI,
// OnDisable and OnDestroy by name, runs coroutines and Invoke, moves rigidbodies, destroys
// objects and loads levels, in the engine's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Behaviour> deferred = new List<Behaviour>();
		static readonly List<Action> posts = new List<Action>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static int deferDepth;
		static string pendingLevel;

		/// <summary>Every line the game logged, and every exception a script threw.</summary>
		public static readonly List<string> logs = new List<string>();
		public static readonly List<Exception> errors = new List<Exception>();
		public static bool echo = true;

		internal sealed class Pending
		{
			public MonoBehaviour owner; public string method; public float time;
			public Pending(MonoBehaviour owner, string method, float time) { this.owner = owner; this.method = method; this.time = time; }
		}

		sealed class Routine
		{
			public MonoBehaviour owner;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait;
			public float until;
			public readonly Coroutine handle = new Coroutine();
		}

		/// <summary>Registers the builder that Application.LoadLevel runs for a level name.</summary>
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Makes a prefab that Resources.Load returns; it takes no part in the scene.</summary>
		public static void RegisterPrefab(string path, GameObject prefab)
		{
			prefab.asset = true;
			prefabs[path] = prefab;
		}

		/// <summary>
		/// Creates objects as a scene or prefab holds them: their fields are set before Awake, which
		/// runs for all of them once the builder returns.
		/// </summary>
		public static void Build(Action build)
		{
			deferDepth++;
			try { build(); }
			finally
			{
				if (--deferDepth == 0)
				{
					Behaviour[] list = deferred.ToArray();
					deferred.Clear();
					foreach (Behaviour b in list) Enable(b);
				}
			}
		}

		/// <summary>Presses a key for the next frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		/// <summary>Runs an action in the next frame, after its Update, as a plug-in's answer arrives.</summary>
		public static void Post(Action action) { lock (posts) posts.Add(action); }

		/// <summary>Drops every object, pending call and registration, and restarts the clock.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) Kill(g, false);
			objects.Clear(); invokes.Clear(); routines.Clear(); destroys.Clear(); deferred.Clear();
			lock (posts) posts.Clear();
			scenes.Clear(); prefabs.Clear(); keysDown.Clear(); logs.Clear(); errors.Clear();
			pendingLevel = null;
			Application.loadedLevelName = string.Empty;
			Time.time = Time.realtimeSinceStartup = 0f;
			Time.timeScale = 1f;
			Time.deltaTime = 0f;
			Input.Clear();
			Physics.ignored.Clear();
		}

		/// <summary>One frame of dt seconds of real time.</summary>
		public static void Step(float dt = 0.02f)
		{
			Time.unscaledDeltaTime = dt;
			// deltaTime is dt scaled by timeScale with no upper limit, whereas the engine caps
			// Time.deltaTime at Time.maximumDeltaTime after a long frame.
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += dt;

			Behaviour[] live;
			do
			{
				live = Behaviours().Where(b => b.live && !b.started).ToArray();
				foreach (Behaviour b in live)
				{
					b.started = true;
					Call(b, "Start", null);
				}
			} while (live.Length > 0);

			// FixedUpdate runs exactly once per stepped frame, and rigidbodies move by that
			// frame's deltaTime, whereas the engine runs FixedUpdate on a fixed timestep, zero or
			// several times per frame.
			Each("FixedUpdate");
			foreach (Rigidbody r in Live().SelectMany(g => g.components.OfType<Rigidbody>()).ToArray())
				if (r.go.activeInHierarchy) r.Integrate(Time.deltaTime);
			Each("Update");
			foreach (Routine r in routines.ToArray()) Resume(r);
			foreach (Pending p in invokes.Where(p => p.time <= Time.time).ToArray())
			{
				invokes.Remove(p);
				if (p.owner) Call(p.owner, p.method, null);
			}
			Action[] now;
			lock (posts) { now = posts.ToArray(); posts.Clear(); }
			foreach (Action a in now) Guard(a);
			Each("LateUpdate");
			Each("OnGUI");
			keysDown.Clear();
			GUI.tap = null;

			foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= Time.time).ToArray())
			{
				destroys.Remove(d);
				if (d.Key) Kill(d.Key, true);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				foreach (GameObject g in Live().Where(g => g.transform.parent == null && !g.keep).ToArray()) Kill(g, true);
				Application.loadedLevelName = level;
				Build(scenes[level]);
			}
		}

		/// <summary>Steps frames until the condition holds, for at most the given real seconds.</summary>
		public static bool StepUntil(Func<bool> condition, float seconds = 5f, float dt = 0.02f)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!condition())
			{
				if (DateTime.Now > end) return false;
				Step(dt);
				System.Threading.Thread.Sleep(1);
			}
			return true;
		}

		internal static void LoadLevel(string name)
		{
			if (!scenes.ContainsKey(name)) throw new ArgumentException("Level '" + name + "' is not registered by the host.");
			pendingLevel = name;
		}

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && !g.transform.root.gameObject.asset); }
		static IEnumerable<Behaviour> Behaviours() { return Live().SelectMany(g => g.components.OfType<Behaviour>()).ToArray(); }

		static void Each(string message)
		{
			foreach (Behaviour b in Behaviours())
				if (b.live && b.started && !b.destroyed) Call(b, message, null);
		}

		internal static void Activate(GameObject go)
		{
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray()) Enable(b);
			foreach (Transform child in go.transform)
				if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
		}

		internal static void Enable(Behaviour b)
		{
			if (deferDepth > 0) { if (!deferred.Contains(b)) deferred.Add(b); return; }
			if (b.destroyed || !b.go.activeInHierarchy) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null);
			}
			if (b.enabled && !b.live && b.go.activeInHierarchy)
			{
				b.live = true;
				Call(b, "OnEnable", null);
			}
		}

		internal static void Disable(Behaviour b)
		{
			if (!b.live) return;
			b.live = false;
			Call(b, "OnDisable", null);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray()) Disable(b);
			foreach (Transform child in go.transform) Deactivate(child.gameObject);
		}

		internal static void ScheduleDestroy(Object obj, float time) { destroys.Add(new KeyValuePair<Object, float>(obj, time)); }

		static void Kill(Object obj, bool messages)
		{
			GameObject go = obj as GameObject;
			if (ReferenceEquals(go, null))
			{
				Component c = (Component)obj;
				Behaviour b = c as Behaviour;
				if (messages && b != null) { Disable(b); if (b.awoken) Call(b, "OnDestroy", null); }
				c.destroyed = true;
				c.go.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject, messages);
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (messages && b != null) { Disable(b); if (b.awoken) Call(b, "OnDestroy", null); }
				c.destroyed = true;
			}
			go.destroyed = true;
			go.transform.SetParentLocal(null);
			objects.Remove(go);
		}

		/// <summary>Calls a message by name on a script, private or inherited, as the engine does.</summary>
		internal static void Call(Component c, string name, object arg)
		{
			if (!(c is MonoBehaviour) || c.destroyed) return;
			MethodInfo m = Find(c.GetType(), name, arg);
			if (m == null) return;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
			Guard(delegate
			{
				object result = m.Invoke(c, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null) StartCoroutine((MonoBehaviour)c, routine);
			});
		}

		static MethodInfo Find(Type type, string name, object arg)
		{
			string key = type.FullName + "." + name + "/" + (arg == null ? "" : arg.GetType().FullName);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				MethodInfo one = candidates.FirstOrDefault(m => m.GetParameters().Length == 1 && (arg == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)));
				MethodInfo none = candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
				found = arg != null ? one ?? none : none ?? one;
			}
			methods[key] = found;
			return found;
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				errors.Add(inner);
				if (echo) Console.Error.WriteLine(inner);
			}
		}

		internal static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			logs.Add(line);
			if (echo) Console.WriteLine(line);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
		{
			Routine r = new Routine();
			r.owner = owner;
			r.stack.Push(e);
			Advance(r);
			if (!r.handle.done) routines.Add(r);
			return r.handle;
		}

		static void Resume(Routine r)
		{
			if (!r.owner || !r.owner.go.activeInHierarchy) { routines.Remove(r); return; }
			// A yield of null, or of any value other than these three kinds, resumes in the next
			// frame's coroutine pass after Update; the engine resumes some kinds elsewhere, such
			// as WaitForEndOfFrame at the end of the current frame.
			bool ready = r.wait is WaitForSeconds ? Time.time >= r.until
				: r.wait is WWW ? ((WWW)r.wait).isDone
				: r.wait is Coroutine ? ((Coroutine)r.wait).done : true;
			if (ready)
			{
				Advance(r);
				if (r.handle.done) routines.Remove(r);
			}
		}

		static void Advance(Routine r)
		{
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool more = false;
				Guard(delegate { more = top.MoveNext(); });
				if (!more) { r.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { r.stack.Push((IEnumerator)y); continue; }
				r.wait = y;
				if (y is WaitForSeconds) r.until = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
			r.handle.done = true;
		}

		/// <summary>Instantiate: copies the hierarchy and its components, pointing references
		/// inside the copied hierarchy at the copies.</summary>
		internal static GameObject Copy(GameObject source)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject root = null;
			Build(delegate
			{
				root = CopyTree(source, null, map);
				foreach (object copy in map.Values.ToArray())
					if (copy is Component && !(copy is Transform)) Remap(copy, map);
				if (root.activeInHierarchy) Activate(root);
			});
			return root;
		}

		static readonly MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(source.name);
			g.tag = source.tag;
			g.active = source.active;
			Transform s = source.transform, t = g.transform;
			t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
			if (parent != null) t.SetParentLocal(parent);
			map[source] = g;
			map[s] = t;
			foreach (Component c in source.components.Skip(1))
			{
				// MemberwiseClone copies every field, private and unserialized ones included, and
				// the copy shares any list or other reference object a field holds with the
				// original (Remap re-clones only arrays of engine objects); the engine instead
				// copies serialized fields by value and gives the others the values a new instance
				// gets.
				Component copy = (Component)clone.Invoke(c, null);
				copy.go = g;
				Behaviour b = copy as Behaviour;
				if (b != null) { b.awoken = false; b.started = false; b.live = false; }
				g.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in s.children.ToArray()) CopyTree(child.gameObject, t, map);
			return g;
		}

		static void Remap(object component, Dictionary<object, object> map)
		{
			for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(component);
					object mapped;
					// Only a field that holds a copied object itself, or an array of engine
					// objects, is pointed at the copy; a List of objects keeps pointing at the
					// originals, while the engine remaps serialized lists as well.
					if (value != null && map.TryGetValue(value, out mapped)) f.SetValue(component, mapped);
					else if (value is Object[])
					{
						Array array = (Array)((Array)value).Clone();
						for (int i = 0; i < array.Length; i++)
							if (array.GetValue(i) != null && map.TryGetValue(array.GetValue(i), out mapped)) array.SetValue(mapped, i);
						f.SetValue(component, array);
					}
				}
			}
		}
	}
}
