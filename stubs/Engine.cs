// Stand-in for Unity's player loop and its host: a plain stand-in of the engine. It runs the scripts'
// callbacks frame by frame as Unity does, and gives example/ and tests/ the host's side: scenes
// registered by name, frames of 1/60 s, the input of the coming frames and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60;
		public const float FixedStep = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Invoke> invokes = new List<Invoke>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string levelToLoad;
		static int frame;
		static float fixedTime;
		internal static float frameDelta;
		internal static bool inFixed;

		/// <summary>Every line the host prints: logs, errors, scenes, URLs, ads, sounds and the quit.</summary>
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static event Action<string> Printed;
		public static bool QuitRequested;
		public static NetworkReachability Reachability = NetworkReachability.NotReachable;
		/// <summary>What OnGUI drew in the last frame.</summary>
		public static readonly List<string> Gui = new List<string>();
		internal static string guiClick;

		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public int wakeFrame; public float wakeAt; }
		internal class Invoke { public MonoBehaviour owner; public string method; public float next; public float rate; }

		internal static void Print(string line)
		{
			Log.Add(line);
			if (Printed != null) Printed(line);
		}

		internal static void Error(string message)
		{
			Errors.Add(message);
			Print("Error: " + message);
		}

		// ---- the host's side ----

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Unloads every object of the scene, builds the named one and runs its first frame.</summary>
		public static void LoadScene(string name)
		{
			if (Load(name)) Step();
		}

		static bool Load(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Error("Level '" + name + "' couldn't be loaded because it is not a registered scene");
				return false;
			}
			Unload();
			Time.timeSinceLevelLoad = 0;
			Application.loadedLevelName = name;
			Print("Scene loaded: " + name);
			build();
			return true;
		}

		internal static void RequestLoad(string name)
		{
			if (scenes.ContainsKey(name)) levelToLoad = name;
			else Error("Level '" + name + "' couldn't be loaded because it is not a registered scene");
		}

		/// <summary>Runs one frame with these touches (none when empty), then the first frame of a scene it loads.</summary>
		public static void Frame(params Touch[] touches)
		{
			Input.touches = touches;
			if (touches.Length > 0) Input.mousePosition = touches[0].position;
			if (Step()) Step();
		}

		public static void Key(KeyCode key)
		{
			Input.keys.Add(key);
			Frame();
		}

		public static void Tap(Vector2 point)
		{
			Frame(new Touch(point, new Vector2(0, 0), TouchPhase.Began));
			Frame(new Touch(point, new Vector2(0, 0), TouchPhase.Ended));
		}

		public static void Drag(Vector2 from, float dx, float dy)
		{
			Vector2 to = new Vector2(from.x + dx, from.y + dy);
			Frame(new Touch(from, new Vector2(0, 0), TouchPhase.Began));
			Frame(new Touch(to, new Vector2(dx, dy), TouchPhase.Moved));
			Frame(new Touch(to, new Vector2(0, 0), TouchPhase.Ended));
		}

		public static void Wait(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
		}

		/// <summary>Clicks the OnGUI button with this text in the coming frame.</summary>
		public static void ClickGui(string text)
		{
			guiClick = text;
			Frame();
		}

		// ---- the frame ----

		static bool Live(MonoBehaviour s)
		{
			return !s.destroyed && s.isEnabled && s.gameObject.inScene && s.gameObject.activeInHierarchy;
		}

		static void CallAll(string method, bool startedOnly)
		{
			foreach (MonoBehaviour s in scripts.ToArray())
				if (Live(s) && (s.started || !startedOnly)) Call(s, method);
		}

		static bool Step()
		{
			frame++;
			// Every frame here lasts exactly 1/60 s of game time scaled by timeScale, whereas
			// Unity measures each real frame.
			frameDelta = FrameTime * Time.timeScale;
			Time.time += frameDelta;
			Time.timeSinceLevelLoad += frameDelta;
			// realtimeSinceStartup grows by the fixed frame time, not by wall-clock time as in
			// Unity.
			Time.realtimeSinceStartup += FrameTime;

			foreach (MonoBehaviour s in scripts.ToArray())
				if (!s.started && Live(s)) { s.started = true; Call(s, "Start"); }

			for (fixedTime += frameDelta; fixedTime >= FixedStep - 1e-5f; fixedTime -= FixedStep)
			{
				inFixed = true;
				CallAll("FixedUpdate", true);
				Physics.Step();
				inFixed = false;
			}

			CallAll("Update", true);

			foreach (Invoke inv in invokes.ToArray())
			{
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				for (int n = 0; Time.time >= inv.next - 1e-4f && n < 100; n++)
				{
					inv.next += inv.rate;
					Call(inv.owner, inv.method);
				}
			}

			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.destroyed || !r.owner.gameObject.inScene || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (frame > r.wakeFrame && Time.time >= r.wakeAt - 1e-4f) Advance(r);
			}

			Gui.Clear();
			CallAll("OnGUI", true);
			guiClick = null;

			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (Time.time >= d.Value - 1e-4f) { doomed.Remove(d); DestroyNow(d.Key); }

			string name = levelToLoad;
			levelToLoad = null;
			Input.touches = new Touch[0];
			Input.keys.Clear();
			return name != null && Load(name);
		}

		internal static void Advance(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) { routines.Remove(r); return; }
			}
			catch (Exception e)
			{
				routines.Remove(r);
				Error(Describe(e));
				return;
			}
			WaitForSeconds w = r.body.Current as WaitForSeconds;
			r.wakeFrame = frame;
			r.wakeAt = Time.time + (w != null ? w.seconds : 0);
		}

		/// <summary>Calls a script's method by name, as Unity does; an exception is logged and the frame goes on.</summary>
		internal static bool Call(MonoBehaviour s, string method, object arg = null)
		{
			Type type = s.GetType();
			string key = type.FullName + "." + method;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (c.Name == method && c.GetParameters().Length <= 1) { m = c; break; }
				methods[key] = m;
			}
			if (m == null) return false;
			try
			{
				m.Invoke(s, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Error(Describe(e.InnerException));
			}
			return true;
		}

		static string Describe(Exception e)
		{
			string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			return e.GetType().Name + ": " + e.Message + " " + where;
		}

		// ---- objects ----

		static List<GameObject> Tree(GameObject root)
		{
			List<GameObject> all = new List<GameObject> { root };
			for (int i = 0; i < all.Count; i++)
				foreach (Transform c in all[i].transform.children) all.Add(c.gameObject);
			return all;
		}

		internal static void Attach(GameObject go, Component c)
		{
			c.gameObject = go;
			go.components.Add(c);
			if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
		}

		/// <summary>Calls OnEnable or OnDisable on the scripts below go whose state changed.</summary>
		internal static void Refresh(GameObject go)
		{
			foreach (GameObject g in Tree(go))
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour s = c as MonoBehaviour;
					if (s == null) continue;
					bool live = Live(s);
					if (live && !s.onEnableCalled)
					{
						s.onEnableCalled = s.awoken = true;
						Call(s, "OnEnable");
					}
					else if (!live && s.onEnableCalled)
					{
						s.onEnableCalled = false;
						Call(s, "OnDisable");
					}
				}
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if ((object)obj != null) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			List<Component> parts = new List<Component>();
			if (go == null) parts.Add((Component)obj);
			else foreach (GameObject g in Tree(go)) parts.AddRange(g.components);
			foreach (Component c in parts)
			{
				MonoBehaviour s = c as MonoBehaviour;
				if (s != null && s.onEnableCalled) { s.onEnableCalled = false; Call(s, "OnDisable"); }
			}
			foreach (Component c in parts)
			{
				MonoBehaviour s = c as MonoBehaviour;
				if (s != null && s.awoken) Call(s, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				if (s != null) scripts.Remove(s);
			}
			if (go == null) return;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			foreach (GameObject g in Tree(go))
			{
				g.destroyed = true;
				objects.Remove(g);
			}
		}

		static void Unload()
		{
			foreach (MonoBehaviour s in scripts.ToArray())
				if (s.onEnableCalled) { s.onEnableCalled = false; Call(s, "OnDisable"); }
			foreach (MonoBehaviour s in scripts.ToArray())
				if (s.awoken && !s.destroyed) Call(s, "OnDestroy");
			foreach (GameObject g in objects) g.destroyed = true;
			foreach (MonoBehaviour s in scripts) s.destroyed = true;
			objects.Clear();
			scripts.Clear();
			routines.Clear();
			invokes.Clear();
			doomed.Clear();
			levelToLoad = null;
		}

		/// <summary>
		/// Copies the whole tree of the original: scripts are new instances that get the original's
		/// public field values, references into the tree point at the copies.
		/// </summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = position.HasValue ? rotation : source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				MonoBehaviour s = pair.Value as MonoBehaviour;
				if (s == null) continue;
				s.isEnabled = ((MonoBehaviour)pair.Key).isEnabled;
				for (Type t = s.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
						if (!typeof(IDictionary).IsAssignableFrom(f.FieldType)) f.SetValue(s, Remap(f.GetValue(pair.Key), map));
			}
			Refresh(copy);
			foreach (GameObject g in Tree(copy))
			{
				ParticleSystem ps = g.GetComponent<ParticleSystem>();
				if (ps != null && ps.playOnAwake && g.activeInHierarchy) ps.Play();
				Rigidbody rb = g.GetComponent<Rigidbody>();
				if (rb != null) rb.lastPosition = g.transform.position;
			}
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.active = source.active;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType()) : (Component)c.CloneFor(copy);
				Attach(copy, n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, map).transform.AttachLocal(copy.transform);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if ((object)o != null && map.TryGetValue(o, out mapped)) return mapped;
			Array a = value as Array;
			if (a == null) return value;
			Array c = (Array)a.Clone();
			for (int i = 0; i < c.Length; i++) c.SetValue(Remap(a.GetValue(i), map), i);
			return c;
		}

		/// <summary>Makes the object a prefab: outside the scene until instantiated.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			return go;
		}

		/// <summary>The active objects of the loaded scene, in creation order.</summary>
		public static List<GameObject> SceneObjects()
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in objects)
				if (go.inScene && go.activeInHierarchy) found.Add(go);
			return found;
		}
	}
}
