// Stand-in for the Unity engine's player loop, scene and services: Scene keeps the objects and
// sends the messages, Host is the host's side (run frames, reset), and Time, Input, KeyCode,
// Screen, Application, Resources, Debug and PlayerPrefs are the engine services the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side: runs frames in Unity's order and clears the engine between runs.
	/// </summary>
	public static class Host
	{
		public static int frameCount;

		/// <summary>
		/// One frame: Start for new behaviours, FixedUpdate, the physics step, Update, the
		/// coroutines, LateUpdate, OnGUI; then a level asked for during the frame is loaded.
		/// </summary>
		public static void Frame()
		{
			frameCount++;
			Scene.inFrame = true;
			foreach (Behaviour b in Scene.Live())
				if (!b.started) { b.started = true; Scene.Send(b, "Start"); }
			Scene.Call("FixedUpdate");
			Scene.PhysicsStep();
			Scene.Call("Update");
			Scene.StepCoroutines();
			Scene.Call("LateUpdate");
			GUI.used = false;
			GUI.labels.Clear();
			Scene.Call("OnGUI");
			GUI.click = null;
			Scene.inFrame = false;
			if (Scene.pendingLevel != null) Application.LoadLevelNow();
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

		/// <summary>Runs frames until the given seconds have passed.</summary>
		public static void Seconds(float s) { Frames(Mathf.CeilToInt(s / Time.deltaTime - 1e-3f)); }

		/// <summary>Empties the scene, the assets, PlayerPrefs, the input and the clock.</summary>
		public static void Reset()
		{
			foreach (GameObject g in Scene.objects.ToArray()) if (!g.destroyed) Scene.Destroy(g);
			Scene.objects.Clear();
			Scene.coroutines.Clear();
			Scene.pendingLevel = null;
			Resources.assets.Clear();
			PlayerPrefs.Clear();
			Input.held.Clear();
			GUI.click = null;
			GUI.color = Color.white;
			Time.deltaTime = Time.fixedDeltaTime = 0.02f;
			Application.loadedLevelName = string.Empty;
			Application.sceneBuilder = null;
			Application.openedURLs.Clear();
		}
	}

	internal static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static string pendingLevel;
		internal static bool inFrame;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// Enabled behaviours on active objects, in scene order.
		internal static List<Behaviour> Live()
		{
			List<Behaviour> live = new List<Behaviour>();
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (c is Behaviour && ((Behaviour)c).enabled && c.awoken) live.Add((Behaviour)c);
			return live;
		}

		internal static void Call(string message)
		{
			foreach (Behaviour b in Live())
				if (!b.destroyed && b.started && b.go.activeInHierarchy && b.enabled) Send(b, message);
		}

		// The most-derived method of that name, private ones included.
		static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (c.Name == name && (m == null || c.GetParameters().Length > m.GetParameters().Length)) m = c;
			methods[key] = m;
			return m;
		}

		internal static void Send(Component c, string message, params object[] args)
		{
			if (!(c is MonoBehaviour) || c.destroyed) return;
			MethodInfo m = Find(c.GetType(), message);
			if (m == null) return;
			ParameterInfo[] ps = m.GetParameters();
			object[] call = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				call[i] = args != null && i < args.Length ? args[i] : ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
			try { m.Invoke(c, call); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		internal static void Wake(Component c)
		{
			if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
			if (c is Behaviour && ((Behaviour)c).enabled && c.go.activeInHierarchy) Send(c, "OnEnable");
		}

		// Awake and OnEnable when an object comes active, OnDisable when it goes inactive, children
		// after their parent.
		internal static void ActiveChanged(GameObject g, bool wasActive)
		{
			bool now = g.activeInHierarchy;
			if (now == wasActive) return;
			foreach (Component c in g.components.ToArray())
			{
				if (now) Wake(c);
				else if (c is Behaviour && ((Behaviour)c).enabled) Send(c, "OnDisable");
			}
			foreach (Transform child in g.transform.children.ToArray())
				if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, wasActive);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, startFrame = Host.frameCount };
			if (routine.MoveNext()) coroutines.Add(co);
			return co;
		}

		// A coroutine goes on while its object is active; one started this frame waits for the next.
		internal static void StepCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.startFrame == Host.frameCount && inFrame) continue;
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy || !co.routine.MoveNext()) coroutines.Remove(co);
			}
		}

		// Each non-kinematic body moves by its velocity and turns by its angular velocity; frozen
		// axes keep still.
		internal static void PhysicsStep()
		{
			float dt = Time.fixedDeltaTime;
			foreach (GameObject g in objects.ToArray())
			{
				if (!g.activeInHierarchy) continue;
				Rigidbody rb = g.GetComponent<Rigidbody>();
				if (rb == null || rb.isKinematic) continue;
				rb.Freeze();
				g.transform.position = g.transform.position + rb.velocity * dt;
				float w = rb.angularVelocity.magnitude;
				if (w > 0) g.transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, rb.angularVelocity) * g.transform.rotation;
			}
		}

		internal static GameObject Clone(GameObject original)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<Component> made = new List<Component>();
			GameObject root = CloneTree(original, map, made);
			foreach (Component c in made) Remap(c, map);
			root.SetActive(original.activeSelf);
			return root;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<Component> made)
		{
			GameObject g = new GameObject(src.name);
			g.activeFlag = false;
			g.tag = src.tag;
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)CloneObject(c);
				copy.gameObject = g;
				copy.awoken = copy.started = false;
				g.components.Add(copy);
				map[c] = copy;
				made.Add(copy);
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cg = CloneTree(child.gameObject, map, made);
				cg.transform.SetParent(g.transform, false);
				cg.activeFlag = child.gameObject.activeSelf;
			}
			return g;
		}

		static object CloneObject(object o)
		{
			return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
		}

		// Points references inside the copied tree at the copies; arrays and lists are copied too.
		static void Remap(Component c, Dictionary<object, object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					object mapped;
					if (v == null) continue;
					if (map.TryGetValue(v, out mapped)) f.SetValue(c, mapped);
					else if (v is Array)
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) != null && map.TryGetValue(a.GetValue(i), out mapped)) a.SetValue(mapped, i);
						f.SetValue(c, a);
					}
					else if (v is IList && v.GetType().IsGenericType)
					{
						IList l = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in (IList)v) l.Add(e != null && map.TryGetValue(e, out mapped) ? mapped : e);
						f.SetValue(c, l);
					}
				}
		}

		internal static void Destroy(Object obj)
		{
			if ((object)obj == null) return;
			if (obj is GameObject)
			{
				GameObject g = (GameObject)obj;
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				DestroyTree(g);
			}
			else if (obj is Component)
			{
				Component c = (Component)obj;
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		// OnDisable to the enabled behaviours of an active object, then each is destroyed.
		static void DestroyTree(GameObject g)
		{
			foreach (Transform child in g.transform.children.ToArray()) DestroyTree(child.gameObject);
			foreach (Component c in g.components.ToArray())
			{
				if (c is Behaviour && ((Behaviour)c).enabled && g.activeInHierarchy) Send(c, "OnDisable");
				c.destroyed = true;
			}
			g.destroyed = true;
			objects.Remove(g);
		}
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum KeyCode { A, E, R, Z, UpArrow, DownArrow, LeftArrow, RightArrow }

	public static class Input
	{
		/// <summary>The keys the host holds down.</summary>
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
	}

	public static class Screen
	{
		public static int height = 480;
	}

	public static class Application
	{
		public static string loadedLevelName = string.Empty;
		/// <summary>The host's scene builder, run by LoadLevel after the old objects are gone.</summary>
		public static Action<string> sceneBuilder;
		public static readonly List<string> openedURLs = new List<string>();

		public static void LoadLevel(string name)
		{
			Scene.pendingLevel = name;
			if (!Scene.inFrame) LoadLevelNow();
		}

		internal static void LoadLevelNow()
		{
			string name = Scene.pendingLevel;
			Scene.pendingLevel = null;
			foreach (GameObject g in Scene.objects.ToArray())
				if (g.transform.parent == null) Scene.Destroy(g);
			Scene.coroutines.Clear();
			loadedLevelName = name;
			if (sceneBuilder != null) sceneBuilder(name);
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
			openedURLs.Add(url);
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>
		/// The host puts an asset under a path; a GameObject leaves the scene and becomes a prefab.
		/// </summary>
		public static void Put(string path, Object asset)
		{
			if (asset is GameObject) MakeAsset(((GameObject)asset).transform);
			assets[path] = asset;
		}

		static void MakeAsset(Transform t)
		{
			t.gameObject.asset = true;
			Scene.objects.Remove(t.gameObject);
			foreach (Transform c in t.children) MakeAsset(c);
		}

		public static Object Load(string path)
		{
			Object o;
			return assets.TryGetValue(path, out o) ? o : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void Save() { }
		internal static void Clear() { prefs.Clear(); }
	}
}
