// Stand-in for the Unity engine's player loop: scene loading, Awake / Start / Update, coroutines, delayed
// Destroy, animation events, and the small host surface (scene builders, frames, input, reset) that the start
// and the tests use in place of the Unity editor and player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each Step moves the clock a fixed 0.05 s times timeScale, so 20 frames make one second
		/// at scale 1; Unity's deltaTime follows the real frame time instead.
		/// </summary>
		public const float FrameTime = 0.05f;
		public static readonly List<string> Log = new List<string>();

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly List<AnimationEvent> events = new List<AnimationEvent>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool building;
		static string pendingLevel;
		static bool pendingAdditive;

		class Routine { public MonoBehaviour owner; public IEnumerator body; public object wait; }
		class AnimationEvent { public Animator animator; public string parameter, method; public int value, frame; }

		// ---- host surface ----

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// Prefabs and other assets: kept out of the scene, so nothing wakes, updates or finds them.
		public static GameObject MakeAsset(GameObject go)
		{
			go.asset = true;
			foreach (Transform t in go.transform.children) MakeAsset(t.gameObject);
			return go;
		}

		public static void LoadScene(string name)
		{
			Application.LoadLevel(name);
			FinishLoads();
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Step(); }

		public static void Step()
		{
			Time.Advance();
			foreach (Component c in Behaviours())
				if (!c.started && c.awoken && ((Behaviour)c).enabled)
				{
					c.started = true;
					object r = Call(c, "Start");
					if (r is IEnumerator) StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
				}
			foreach (Component c in Behaviours())
				if (c.started && ((Behaviour)c).enabled && !c.destroyed && c.gameObject.activeInHierarchy) Call(c, "Update");
			RunRoutines(false);
			// Unity fires a clip's event at its key time. Here an event fires on the frame after
			// SetInteger queued it, and only if the object is still active and the parameter still
			// holds that value.
			foreach (AnimationEvent e in events.ToArray())
				if (e.frame <= Time.frameCount)
				{
					events.Remove(e);
					if (e.animator && e.animator.gameObject.activeInHierarchy && e.animator.GetInteger(e.parameter) == e.value)
						e.animator.gameObject.SendMessage(e.method);
				}
			RunRoutines(true);
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (d.Value <= Time.time) { doomed.Remove(d); Remove(d.Key); }
			// An asynchronous load gains 0.3 a frame up to 0.9: 0.3, 0.6, then 0.9, and it is done
			// and loaded on the fourth Step. Its progress stays 0.9 once done, where Unity reports
			// 1.
			foreach (AsyncOperation op in loads.ToArray())
			{
				if (op.progress >= 0.9f) { loads.Remove(op); op.isDone = true; Application.LoadLevel(op.level); }
				else op.progress = Math.Min(0.9f, op.progress + 0.3f);
			}
			FinishLoads();
			Input.Clear();
		}

		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); scenes.Clear(); routines.Clear(); doomed.Clear(); events.Clear(); loads.Clear(); Log.Clear();
			pendingLevel = null;
			Application.loadedLevelName = "";
			Application.platform = RuntimePlatform.LinuxPlayer;
			Screen.width = 768; Screen.height = 1024;
			PlayerPrefs.DeleteAll(); Resources.Clear(); Input.Clear(); Time.Reset();
		}

		// ---- for the stand-in itself ----

		internal static void Add(GameObject go) { objects.Add(go); }

		public static List<GameObject> SceneObjects() { return objects.FindAll(go => !go.asset && !go.destroyed); }

		static List<Component> Behaviours()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy) list.AddRange(go.components.FindAll(c => c is Behaviour));
			return list;
		}

		internal static void RequestLoad(string level, bool additive)
		{
			pendingLevel = level;
			pendingAdditive = additive;
		}

		static void FinishLoads()
		{
			while (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				if (!scenes.ContainsKey(level)) { Debug.Log("Level '" + level + "' couldn't be loaded"); return; }
				if (!pendingAdditive)
				{
					foreach (GameObject go in SceneObjects())
						if (!go.transform.root.gameObject.keep) Remove(go);
					routines.RemoveAll(r => !r.owner);
					Application.loadedLevelName = level;
				}
				building = true;
				try { scenes[level](); } finally { building = false; }
				foreach (GameObject go in SceneObjects())
					if (go.transform.parent == null && go.activeInHierarchy) Wake(go);
			}
		}

		// Awake for each component of an object (and its active children) that has just become active.
		internal static void Wake(GameObject go)
		{
			// Only Awake runs here, while Unity would also call OnEnable on each enabled script as
			// its object becomes active.
			if (building || go.asset) return;
			foreach (Component c in go.components.ToArray())
				if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
			foreach (Transform t in go.transform.children.ToArray())
				if (t.gameObject.activeSelf) Wake(t.gameObject);
		}

		static object Call(Component c, string name)
		{
			string key = c.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			object result = null;
			if (m != null) Guard(() => result = m.Invoke(c, null));
			return result;
		}

		// As in Unity, an exception in a script is logged and the frame goes on.
		internal static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Debug.Log("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace.Split('\n')[0].Trim());
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Advance(r);
			return new Coroutine();
		}

		static void Advance(Routine r)
		{
			bool more = false;
			Guard(() => more = r.body.MoveNext());
			if (!more) { routines.Remove(r); return; }
			r.wait = r.body.Current;
			WaitForSeconds w = r.wait as WaitForSeconds;
			if (w != null) w.until = Time.time + w.seconds;
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				if ((r.wait is WaitForEndOfFrame) != endOfFrame) continue;
				WaitForSeconds w = r.wait as WaitForSeconds;
				if (w == null || Time.time >= w.until) Advance(r);
			}
		}

		internal static void QueueEvent(Animator animator, string parameter, int value, string method)
		{
			events.Add(new AnimationEvent { animator = animator, parameter = parameter, value = value, method = method, frame = Time.frameCount + 1 });
		}

		internal static AsyncOperation LoadAsync(string level)
		{
			AsyncOperation op = new AsyncOperation { level = level };
			loads.Add(op);
			return op;
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (!ReferenceEquals(obj, null)) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void Remove(Object obj)
		{
			if (obj.destroyed) return;
			obj.destroyed = true;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (!ReferenceEquals(c, null)) c.gameObject.components.Remove(c);
			if (ReferenceEquals(go, null)) return;
			objects.Remove(go);
			go.transform.parent = null;
			foreach (Component part in go.components) part.destroyed = true;
			foreach (Transform t in go.transform.children.ToArray()) Remove(t.gameObject);
		}

		// Instantiate: a copy of the object with its children and components, public and private fields copied,
		// references inside the copied hierarchy pointed at the copies (lists and arrays copied too).
		internal static Object Clone(Object original)
		{
			// Only a GameObject can be cloned here, as the cast shows. Unity's Instantiate also
			// takes a component and returns the copy's matching component.
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (!(pair.Key is Component)) continue;
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
				((Component)pair.Value).Cloned();
			}
			if (copy.activeInHierarchy) Wake(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			bool was = building;
			building = true;
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
				if (!(c is Transform))
				{
					Component d = (Component)Activator.CreateInstance(c.GetType());
					d.gameObject = copy;
					copy.components.Add(d);
					map[c] = d;
				}
			foreach (Transform t in source.transform.children)
				CloneTree(t.gameObject, map).transform.parent = copy.transform;
			building = was;
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = value as Array;
			if (a != null)
			{
				Array b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
