// Stand-in for the Unity 4 engine's player loop: messages, coroutines, the frame step the host calls, level loading,
// object copies and deferred destruction; plus Time, Screen, Application, Input, Debug and QualitySettings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs a scene frame by frame for a host program. The host registers and builds levels, then
	/// calls Step, which loads requested levels, sends Start and Update, resumes coroutines, ticks
	/// components and carries out destroys. Unlike Unity, nothing runs on its own clock or thread,
	/// so time moves only by the seconds the host passes to Step.
	/// </summary>
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	/// <summary>
	/// progress here is only ever 0 or 1, unlike Unity, where it rises while the level loads.
	/// </summary>
	public class AsyncOperation : YieldInstruction { public bool isDone { get; internal set; } public float progress { get { return isDone ? 1 : 0; } } internal string level; }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner; internal IEnumerator routine; internal object wait; internal int waitFrame; internal float waitUntil; internal bool done;
	}

	// The stand-in's own control surface, used by the host program (the Player) and the tests.
	public static class Engine
	{
		static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Component> ticking = new List<Component>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
		static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static List<Component> pendingAwake;
		static int buildDepth;
		static GameObject mouseOver, mousePressed;
		static Dictionary<string, MethodInfo> messageCache = new Dictionary<string, MethodInfo>();
		public static int frameCount { get; private set; }
		public static bool quitRequested { get; internal set; }
		public static TextWriter Log = Console.Error;
		// Exceptions thrown by the scripts' messages and coroutines; Unity logs them and goes on, and so does this.
		public static List<Exception> Errors = new List<Exception>();

		public static void Reset()
		{
			objects.Clear(); behaviours.Clear(); ticking.Clear(); coroutines.Clear(); destroys.Clear(); pendingLoads.Clear();
			levels.Clear(); Resources.Clear(); Errors.Clear(); pendingAwake = null; buildDepth = 0; mouseOver = mousePressed = null;
			frameCount = 0; quitRequested = false; Time.Reset(); Input.Clear(); Application.loadedLevelName = "";
		}

		public static void RegisterLevel(string name, Action builder) { levels[name] = builder; }

		// Runs a builder with Awake deferred until every object of the build has its fields set, as a scene load does.
		public static void Build(Action builder)
		{
			if (buildDepth++ == 0) pendingAwake = new List<Component>();
			try { builder(); }
			finally
			{
				if (--buildDepth == 0)
				{
					List<Component> list = pendingAwake; pendingAwake = null;
					foreach (Component c in list) if (!c.destroyed && c.gameObject.activeInHierarchy) Awake(c as MonoBehaviour);
				}
			}
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		// Takes a built hierarchy out of the scene: a prefab, which only Instantiate brings in (no messages, not found).
		public static void MakePrefab(GameObject root)
		{
			foreach (Transform t in root.transform.children) MakePrefab(t.gameObject);
			objects.Remove(root);
			foreach (Component c in root.components) { behaviours.Remove(c as MonoBehaviour); ticking.Remove(c); }
		}
		internal static IEnumerable<GameObject> AllObjects() { return objects.ToArray().Where(o => !o.destroyed); }
		public static GameObject[] Objects() { return AllObjects().ToArray(); }

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			if (c is Animation || c is AudioSource || c is NavMeshAgent) ticking.Add(c);
			if (pendingAwake != null) pendingAwake.Add(c);
			else if (c.gameObject.activeInHierarchy) Awake(c as MonoBehaviour);
		}

		internal static void Activated(GameObject go)
		{
			if (!go.activeInHierarchy || pendingAwake != null) return;
			foreach (Component c in go.components.ToArray()) Awake(c as MonoBehaviour);
			foreach (Transform t in go.transform.children.ToArray()) Activated(t.gameObject);
		}

		static void Awake(MonoBehaviour b)
		{
			if (b == null || b.awoken) return;
			b.awoken = true;
			Send(b, "Awake");
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			throw new ArgumentException("No component type " + name);
		}

		static MethodInfo Message(Type t, string name, Type[] args)
		{
			string key = t.FullName + ":" + name + ":" + args.Length;
			MethodInfo m;
			if (!messageCache.TryGetValue(key, out m))
			{
				for (Type s = t; s != null && m == null && s != typeof(MonoBehaviour); s = s.BaseType)
					m = s.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
				messageCache[key] = m;
			}
			return m;
		}

		// Sends a message to one behaviour; an IEnumerator result runs as a coroutine.
		static bool Send(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = Message(b.GetType(), name, args.Select(a => a.GetType()).ToArray());
			if (m == null) return false;
			try
			{
				object r = m.Invoke(b, args);
				if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}

		static void SendToObject(GameObject go, string name)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.destroyed && b.enabled) Send(b, name);
			}
		}

		internal static void SendToAll(string name, params object[] args)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.gameObject.activeInHierarchy) Send(b, name, args);
		}

		// The host's "application paused / resumed": both the bool and the parameterless form of the message.
		public static void ApplicationPause(bool paused)
		{
			SendToAll("OnApplicationPause", paused);
			if (paused) SendToAll("OnApplicationPause");
		}

		static void Report(Exception e)
		{
			Errors.Add(e);
			Log.WriteLine("Exception: " + e);
		}

		internal static IEnumerator Empty() { yield break; }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			Advance(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { c.done = true; Report(e); return; }
			c.wait = c.routine.Current;
			c.waitFrame = frameCount;
			if (c.wait is WaitForSeconds) c.waitUntil = Time.time + ((WaitForSeconds)c.wait).seconds;
		}

		static bool Ready(Coroutine c)
		{
			object w = c.wait;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AssetBundleRequest) return ((AssetBundleRequest)w).isDone;
			if (c.waitFrame >= frameCount) return false;
			if (w is WaitForSeconds) return Time.time >= c.waitUntil;
			return true;
		}

		// One frame of the player loop, `seconds` of real time long.
		public static void Step(float seconds)
		{
			frameCount++;
			Time.Advance(seconds);
			// A requested level loads whole at the start of the next Step and is marked done in
			// that same frame, while Unity spreads the load over frames.
			foreach (AsyncOperation op in pendingLoads.ToArray()) { pendingLoads.Remove(op); LoadLevel(op.level); op.isDone = true; }
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && !b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Send(b, "Start"); }
			Mouse();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.started && b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
				if (!Ready(c)) continue;
				Advance(c);
				if (c.done) coroutines.Remove(c);
			}
			foreach (Component c in ticking.ToArray()) if (!c.destroyed && c.gameObject.activeInHierarchy) c.Tick(Time.deltaTime);
			for (int i = 0; i < destroys.Count; i++)
			{
				KeyValuePair<Object, float> d = destroys[i];
				if (d.Value > 0) { destroys[i] = new KeyValuePair<Object, float>(d.Key, d.Value - Time.deltaTime); continue; }
				destroys.RemoveAt(i--);
				DestroyNow(d.Key);
			}
			behaviours.RemoveAll(b => b.destroyed);
			ticking.RemoveAll(b => b.destroyed);
			objects.RemoveAll(o => o.destroyed);
			Input.EndFrame();
		}

		// The object under the mouse: the topmost GUI element that is hit, else the nearest collider seen by a camera.
		public static GameObject Pick(Vector3 p)
		{
			GUIElement best = null;
			foreach (GameObject go in AllObjects())
			{
				if (go.layer == 2 || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					GUIElement g = c as GUIElement;
					if (g != null && g.HitTest(p) && (best == null || g.transform.position.z > best.transform.position.z)) best = g;
				}
			}
			if (best != null) return best.gameObject;
			foreach (Camera cam in Camera.allCameras.OrderByDescending(k => k.depth))
			{
				if (!cam.pixelRect.Contains(p)) continue;
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenPointToRay(p), out hit, float.PositiveInfinity, Physics.DefaultRaycastLayers)) return hit.collider.gameObject;
			}
			return null;
		}

		static void Mouse()
		{
			GameObject hit = Pick(Input.mousePosition);
			if (hit != mouseOver)
			{
				if (mouseOver) SendToObject(mouseOver, "OnMouseExit");
				mouseOver = hit;
				if (hit) SendToObject(hit, "OnMouseEnter");
			}
			if (hit) SendToObject(hit, "OnMouseOver");
			if (Input.GetMouseButtonDown(0) && hit) { mousePressed = hit; SendToObject(hit, "OnMouseDown"); }
			if (Input.GetMouseButtonUp(0))
			{
				if (mousePressed && mousePressed.activeInHierarchy) SendToObject(mousePressed, "OnMouseUp");
				mousePressed = null;
			}
		}

		internal static AsyncOperation RequestLevel(string name)
		{
			AsyncOperation op = new AsyncOperation { level = name };
			pendingLoads.Add(op);
			return op;
		}

		static void LoadLevel(string name)
		{
			Action builder;
			if (!levels.TryGetValue(name, out builder)) throw new ArgumentException("Level '" + name + "' is not registered by the host.");
			foreach (GameObject go in AllObjects())
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			objects.RemoveAll(o => o.destroyed);
			mouseOver = mousePressed = null;
			Application.loadedLevelName = name;
			// No OnLevelWasLoaded message is sent after the build, unlike Unity 4, which sends it
			// to the scripts of the new level.
			Build(builder);
		}

		internal static void DestroyLater(Object obj, float t)
		{
			if (!Object.IsNull(obj)) destroys.Add(new KeyValuePair<Object, float>(obj, t));
		}

		/// <summary>
		/// No OnDisable or OnDestroy message is sent to the destroyed scripts, unlike Unity, which
		/// calls OnDestroy on each of them.
		/// </summary>
		public static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				return;
			}
			Component comp = obj as Component;
			if (comp != null) { comp.destroyed = true; comp.gameObject.components.Remove(comp); }
			obj.destroyed = true;
		}

		// Instantiate: copies a GameObject with its children and components; references inside the copy point at the copies.
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (source == null) return original.ShallowCopy();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> copies = new List<Component>();
			GameObject root = CopyTree(source, null, map, copies);
			root.name = source.name + "(Clone)";
			foreach (Component c in copies) Remap(c, map);
			Build(() => { foreach (Component c in copies) if (!(c is Transform)) ComponentAdded(c); });
			return original is GameObject ? root : map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
		{
			GameObject go = new GameObject(true);
			go.name = src.name; go.layer = src.layer; go.tag = src.tag;
			if (!src.activeSelf) go.SetActive(false);
			map[src] = go;
			foreach (Component c in src.components)
			{
				Component k = (Component)c.ShallowCopy();
				k.m_gameObject = go;
				k.OnCloned();
				go.components.Add(k);
				map[c] = k;
				copies.Add(k);
				if (c is Transform) go.transform = (Transform)k;
			}
			go.transform.SetParentLocal(parent);
			Register(go);
			foreach (Transform t in src.transform.children) CopyTree(t.gameObject, go.transform, map, copies);
			return go;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "m_gameObject") continue;
					object v = f.GetValue(c);
					Object o = v as Object;
					if (o != null && map.ContainsKey(o)) f.SetValue(c, map[o]);
					else if (v is Object[] && f.FieldType.GetElementType() != null)
					{
						System.Array a = (System.Array)((System.Array)v).Clone();
						for (int i = 0; i < a.Length; i++) { Object e = a.GetValue(i) as Object; if (e != null && map.ContainsKey(e)) a.SetValue(map[e], i); }
						f.SetValue(c, a);
					}
				}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float timeScale = 1;
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get { return Engine.frameCount; } }
		internal static float realDelta;
		/// <summary>
		/// realtimeSinceStartup grows only by the seconds passed to Step, unlike Unity, which reads
		/// the real clock.
		/// </summary>
		internal static void Advance(float seconds) { realDelta = seconds; deltaTime = seconds * timeScale; time += deltaTime; realtimeSinceStartup += seconds; }
		internal static void Reset() { deltaTime = 0; time = 0; realtimeSinceStartup = 0; timeScale = 1; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;
		public static bool showCursor = true;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		/// <summary>
		/// The fullscreen argument is ignored, and only the stored width and height change.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class QualitySettings
	{
		public static float shadowDistance = 150;
		public static int antiAliasing;
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log.WriteLine(message); }
	}

	public static class Application
	{
		// Settings of the stand-in, set by the host.
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string dataPath = "Game.app/Data";
		public static string persistentDataPath = ".";
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static TextWriter Output = Console.Out;
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Unlike a Unity player, which ends, this sends OnApplicationQuit, saves PlayerPrefs and
		/// raises quitRequested for the host to act on; a second call does nothing.
		/// </summary>
		public static void Quit()
		{
			if (Engine.quitRequested) return;
			Engine.SendToAll("OnApplicationQuit");
			PlayerPrefs.Save();
			Engine.quitRequested = true;
		}
		// There is no browser: the URL is printed for the person.
		public static void OpenURL(string url) { Output.WriteLine("OpenURL: " + url); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLevel(name); }
	}

	public static class Input
	{
		static Vector3 mouse;
		static bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		static HashSet<string> keysHeld = new HashSet<string>(), keysDown = new HashSet<string>(), keysUp = new HashSet<string>();
		static List<Touch> touchList = new List<Touch>();
		public static bool simulateMouseWithTouches = true;

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int b) { return held[b]; }
		public static bool GetMouseButtonDown(int b) { return down[b]; }
		public static bool GetMouseButtonUp(int b) { return up[b]; }
		static string Key(string name) { return name.ToLowerInvariant() == "space" ? "space" : name.ToLowerInvariant(); }
		static string Key(KeyCode k) { return Key(k.ToString()); }
		public static bool GetKey(KeyCode k) { return keysHeld.Contains(Key(k)); }
		public static bool GetKeyUp(KeyCode k) { return keysUp.Contains(Key(k)); }
		public static bool GetKey(string name) { return keysHeld.Contains(Key(name)); }
		public static bool GetKeyUp(string name) { return keysUp.Contains(Key(name)); }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }

		// Host side: what the person does before the next frame.
		public static void SetMousePosition(Vector3 p) { mouse = p; }
		public static void PressMouseButton(int b) { if (!held[b]) { held[b] = true; down[b] = true; } }
		public static void ReleaseMouseButton(int b) { if (held[b]) { held[b] = false; up[b] = true; } }
		public static void PressKey(string name) { string k = Key(name); if (keysHeld.Add(k)) keysDown.Add(k); }
		public static void ReleaseKey(string name) { string k = Key(name); if (keysHeld.Remove(k)) keysUp.Add(k); }
		/// <summary>
		/// Only one touch is kept, with fingerId left at 0, so a new touch replaces the last one;
		/// Unity tracks each finger separately.
		/// </summary>
		public static void Touch(Vector2 position, TouchPhase phase)
		{
			Touch t = touchList.Count > 0 ? touchList[0] : new Touch();
			t.deltaPosition = touchList.Count > 0 ? position - t.position : Vector2.zero;
			t.position = position; t.phase = phase; t.tapCount = 1;
			touchList.Clear(); touchList.Add(t);
			if (!simulateMouseWithTouches) return;
			mouse = position;
			if (phase == TouchPhase.Began) PressMouseButton(0);
			if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled) ReleaseMouseButton(0);
		}
		internal static void EndFrame()
		{
			for (int i = 0; i < 3; i++) { down[i] = false; up[i] = false; }
			keysDown.Clear(); keysUp.Clear();
			for (int i = touchList.Count - 1; i >= 0; i--)
			{
				Touch t = touchList[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) touchList.RemoveAt(i);
				else { t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; touchList[i] = t; }
			}
		}
		internal static void Clear()
		{
			mouse = Vector3.zero; held = new bool[3]; down = new bool[3]; up = new bool[3];
			keysHeld.Clear(); keysDown.Clear(); keysUp.Clear(); touchList.Clear();
		}
	}
}
