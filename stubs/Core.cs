// Stand-in for the Unity engine's object model and player loop: Object, GameObject, Component, Transform,
// MonoBehaviour, coroutines, Time, scenes, Application, Screen and SleepTimeout, PlayerPrefs, Debug, Resources. Plain: nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;
		public string name { get { return this is Component c && c.go != null ? c.go.name : _name; } set { if (this is Component c && c.go != null) c.go.name = value; else _name = value ?? ""; } }
		/// <summary>
		/// Unity gives each live object a distinct ID, but here it is the runtime hash code of the
		/// reference, which two objects can share.
		/// </summary>
		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }
		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && !this); }
		public override int GetHashCode() { return GetInstanceID(); }
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object x, Object y)
		{
			if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { if (!IsNull(obj)) EngineLoop.toDestroy.Add(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)EngineLoop.Clone(original, position, rotation); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep, asset, _active = true;
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when a tag that is not defined
		/// in the project is set.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			asset = EngineLoop.buildingAssets;
			if (!asset) EngineLoop.objects.Add(this);
		}
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } }
		public void SetActive(bool value)
		{
			if (_active == value) return;
			var before = EngineLoop.Behaviours(this, true).Where(b => b.gameObject.activeInHierarchy).ToList();
			_active = value;
			if (value) EngineLoop.Activated(this);
			else foreach (var b in before) if (b.enabled && !b.gameObject.activeInHierarchy) EngineLoop.Call(b, "OnDisable");
		}
		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return transform;
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			if (activeInHierarchy && c is Behaviour b) EngineLoop.Wake(b);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			foreach (var t in EngineLoop.Hierarchy(transform))
				if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents<T>());
			return list.ToArray();
		}
		public void SendMessage(string methodName) { EngineLoop.Send(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { EngineLoop.Send(this, methodName, value, true); }

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (var g in EngineLoop.Objects)
					if (g.transform.parent == null && g.name == parts[0])
					{
						var t = g.transform.Find(parts[1]);
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			return EngineLoop.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// A tag that is not defined simply finds nothing and gives null in this stub, unlike
		/// Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return EngineLoop.Objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return EngineLoop.Objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go?.transform; } }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool awoken, started;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (go != null && go.activeInHierarchy && awoken && this is MonoBehaviour) EngineLoop.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// On an inactive object the routine is dropped at its first Step, before it runs at all
		/// and without a message, while Unity logs an error that the coroutine couldn't be started.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartRoutine(this, routine); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position; Quaternion rot = rotation;
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
		}
		public Transform root { get { var t = this; while (t._parent != null) t = t._parent; return t; } }
		public int childCount { get { return children.Count; } }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (var part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => !c.destroyed && c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		// As Unity does, the angles last set are read back while the rotation is unchanged.
		Vector3 eulerHint; Quaternion hintOf;
		public Vector3 localEulerAngles
		{
			get { return localRotation.Equals(hintOf) ? eulerHint : localRotation.eulerAngles; }
			set { localRotation = hintOf = Quaternion.Euler(value); eulerHint = value; }
		}
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			var local = localRotation * Vector3.Scale(localScale, p) + localPosition;
			return _parent == null ? local : _parent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (_parent != null) p = _parent.InverseTransformPoint(p);
			var v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		public void Translate(Vector3 translation) { position += TransformDirection(translation); }
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			var d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal float resumeAt;
		internal Coroutine waitFor;
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	public static class Time
	{
		public static float time, deltaTime, unscaledTime;
		public static float timeScale = 1f;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string persistentDataPath { get { return EngineLoop.DataPath; } }
		public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
		public static RuntimePlatform platform { get { return EngineLoop.Platform; } }
		/// <summary>
		/// Nothing is opened; the address is only written to the log.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		/// <summary>
		/// Nothing shuts down: this only sets QuitRequested and logs, while a Unity player quits.
		/// </summary>
		public static void Quit() { EngineLoop.QuitRequested = true; Debug.Log("Application.Quit"); }
	}

	public static class Screen
	{
		public static int width { get { return EngineLoop.ScreenWidth; } }
		public static int height { get { return EngineLoop.ScreenHeight; } }
		/// <summary>
		/// Setting this has no effect in the stub; in Unity it controls when the device may dim the
		/// screen.
		/// </summary>
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}


	public static class SystemInfo
	{
		public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
	}

	public static class QualitySettings
	{
		static int level = 2;
		/// <summary>
		/// Only stores the index; no rendering settings change, as they would in Unity.
		/// </summary>
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class Debug
	{
		public static void Log(object message) { EngineLoop.Write("Log: " + message); }
		public static void LogWarning(object message) { EngineLoop.Write("Warning: " + message); }
		/// <summary>
		/// Draws nothing, while Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	public static class Resources
	{
		public static Object Load(string path) { return EngineLoop.Resources.TryGetValue(path, out var o) ? o : null; }
	}

	public static class PlayerPrefs
	{
		class Store { public Dictionary<string, int> ints { get; set; } = new(); public Dictionary<string, float> floats { get; set; } = new(); public Dictionary<string, string> strings { get; set; } = new(); }
		static Store store;
		static string loadedFrom;
		static Store S
		{
			get
			{
				var file = Path.Combine(EngineLoop.DataPath, "PlayerPrefs.json");
				if (store == null || loadedFrom != file)
				{
					loadedFrom = file;
					store = File.Exists(file) ? System.Text.Json.JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
				}
				return store;
			}
		}
		public static void Save()
		{
			var s = S;
			Directory.CreateDirectory(EngineLoop.DataPath);
			File.WriteAllText(loadedFrom, System.Text.Json.JsonSerializer.Serialize(s));
		}
		/// <summary>
		/// Every Set writes the whole file straight away, while Unity keeps changes in memory until
		/// Save is called or the application quits.
		/// </summary>
		static void Set<T>(Dictionary<string, T> d, string key, T value) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); d[key] = value; Save(); }
		public static void SetInt(string key, int value) { Set(S.ints, key, value); }
		public static void SetFloat(string key, float value) { Set(S.floats, key, value); }
		public static void SetString(string key, string value) { Set(S.strings, key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return S.ints.TryGetValue(key, out var v) ? v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return S.floats.TryGetValue(key, out var v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return S.strings.TryGetValue(key, out var v) ? v : defaultValue; }
	}

	namespace SceneManagement
	{
		public struct Scene
		{
			public int buildIndex { get; internal set; }
			public string name { get { return EngineLoop.SceneNames.TryGetValue(buildIndex, out var n) ? n : "Scene" + buildIndex; } }
		}
		public static class SceneManager
		{
			public static Scene GetActiveScene() { return new Scene { buildIndex = EngineLoop.ActiveScene }; }
			public static void LoadScene(int sceneBuildIndex) { EngineLoop.PendingScene = sceneBuildIndex; }
		}
	}

	/// <summary>The engine's part the host drives: the scenes it builds, the frame loop, the screen, the log.</summary>
	public static class EngineLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<(float at, Action act)> timers = new List<(float, Action)>();
		internal static bool buildingAssets;
		public static IReadOnlyList<GameObject> Objects { get { return objects.Where(o => !o.destroyed).ToList(); } }
		public static readonly Dictionary<int, Action> SceneBuilders = new Dictionary<int, Action>();
		public static readonly Dictionary<int, string> SceneNames = new Dictionary<int, string>();
		public static readonly Dictionary<string, Object> Resources = new Dictionary<string, Object>();
		public static readonly List<string> Log = new List<string>();
		public static bool EchoLog = true;
		public static int ActiveScene = -1;
		public static int? PendingScene;
		public static bool QuitRequested;
		public static int ScreenWidth = 1280, ScreenHeight = 720;
		public static string DataPath = Path.Combine(Path.GetTempPath(), "bmx-data");
		public static RuntimePlatform Platform;
		public const float FrameTime = 1f / 60f;

		internal static void Write(string line) { Log.Add(line); if (EchoLog) Console.Error.WriteLine(line); }

		/// <summary>Objects created inside <paramref name="build"/> are assets (prefabs): not in a scene, no lifecycle, kept across loads.</summary>
		public static GameObject Asset(Func<GameObject> build)
		{
			buildingAssets = true;
			try { return build(); } finally { buildingAssets = false; }
		}

		/// <summary>Destroys everything and loads the scene at once (the start of the game or of a test).</summary>
		public static void Boot(int scene)
		{
			foreach (var g in objects.ToList()) DestroyNow(g);
			objects.Clear(); routines.Clear(); timers.Clear(); toDestroy.Clear();
			Time.time = Time.unscaledTime = 0; Time.timeScale = 1;
			QuitRequested = false; PendingScene = null;
			Load(scene);
		}

		static void Load(int scene)
		{
			foreach (var g in objects.ToList()) if (!g.keep && g.transform.parent == null) DestroyNow(g);
			ActiveScene = scene;
			var before = objects.Count;
			buildingScene = true;
			try { if (SceneBuilders.TryGetValue(scene, out var b)) b(); }
			finally { buildingScene = false; }
			foreach (var g in objects.Skip(before).ToList()) if (g.activeInHierarchy) foreach (var mb in Behaviours(g, false)) Wake(mb);
		}
		static bool buildingScene;

		public static void Frame()
		{
			// Time always moves by a fixed 1/60 second per frame, scaled by timeScale, so
			// Application.targetFrameRate has no effect; Unity measures the real time each frame
			// took.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += FrameTime;
			Input.BeginFrame();
			foreach (var b in Live()) if (!b.started && b.enabled && b.go.activeInHierarchy) { b.started = true; var r = Call(b, "Start"); if (r is IEnumerator e) StartRoutine((MonoBehaviour)b, e); }
			foreach (var b in Live()) if (b.started && b.isActiveAndEnabled) Call(b, "Update");
			foreach (var t in timers.Where(t => t.at <= Time.time).ToList()) { timers.Remove(t); t.act(); }
			// This also steps routines started earlier in the same frame, as from Start or Update,
			// so a routine that yields null advances twice in its first frame, while Unity resumes
			// it only on the next frame.
			foreach (var c in routines.ToList()) Step(c);
			routines.RemoveAll(c => c.done);
			Animator.Step();
			foreach (var b in Live()) if (b.started && b.isActiveAndEnabled) Call(b, "LateUpdate");
			// FixedUpdate runs once per frame here, after LateUpdate and with the frame's
			// deltaTime; Unity runs it before Update on its own fixed timestep, zero or more times
			// a frame.
			foreach (var b in Live()) if (b.started && b.isActiveAndEnabled) Call(b, "FixedUpdate");
			Physics.Simulate(Time.deltaTime);
			GUI.BeginPass();
			// OnGUI runs once per frame inside a single GUI pass, while Unity calls it several
			// times a frame, once for each GUI event such as layout and repaint.
			foreach (var b in Live()) if (b.started && b.isActiveAndEnabled) Call(b, "OnGUI");
			GUI.EndPass();
			foreach (var o in toDestroy.ToList()) DestroyNow(o);
			toDestroy.Clear();
			if (PendingScene is int s) { PendingScene = null; Load(s); }
		}

		static List<Behaviour> Live() { return objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed).Cast<Behaviour>().ToList(); }

		internal static IEnumerable<Transform> Hierarchy(Transform t) { yield return t; foreach (var c in t.children.ToList()) foreach (var d in Hierarchy(c)) yield return d; }
		internal static IEnumerable<Behaviour> Behaviours(GameObject g, bool deep)
		{
			return (deep ? Hierarchy(g.transform) : new[] { g.transform }).SelectMany(t => t.gameObject.components.OfType<MonoBehaviour>());
		}

		internal static void Wake(Behaviour b)
		{
			if (buildingScene || b.awoken || !(b is MonoBehaviour)) return;
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && !b.destroyed) Call(b, "OnEnable");
		}
		internal static void Activated(GameObject g)
		{
			foreach (var b in Behaviours(g, true).ToList())
				if (b.gameObject.activeInHierarchy) { if (!b.awoken) Wake(b); else if (b.enabled) Call(b, "OnEnable"); }
		}

		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static MethodInfo[] Methods(Type t, string name)
		{
			if (!methods.TryGetValue((t, name), out var m))
			{
				var list = new List<MethodInfo>();
				for (var ty = t; ty != null && ty != typeof(MonoBehaviour); ty = ty.BaseType)
					list.AddRange(ty.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == name && x.GetParameters().Length <= 1 && !list.Any(y => y.GetBaseDefinition() == x.GetBaseDefinition())));
				methods[(t, name)] = m = list.ToArray();
			}
			return m;
		}
		/// <summary>Calls a parameterless method by name on a script, if it has one.</summary>
		internal static object Call(Component c, string name, object arg = null)
		{
			var m = Methods(c.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == (arg == null ? 0 : 1)) ?? Methods(c.GetType(), name).FirstOrDefault();
			if (m == null) return null;
			var ps = m.GetParameters();
			return Invoke(c, m, ps.Length == 0 ? new object[0] : new[] { arg });
		}
		static object Invoke(Component c, MethodInfo m, object[] args)
		{
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { Write("Error: " + e.InnerException); return null; }
			catch (ArgumentException e) { Write("Error: " + m.Name + ": " + e.Message); return null; }
		}
		/// <summary>SendMessage: calls the method on every script of the object; no receiver or a wrong argument type is logged as an error.</summary>
		internal static void Send(GameObject g, string name, object value, bool hasValue)
		{
			bool received = false;
			foreach (var c in g.components.OfType<MonoBehaviour>().ToList())
				foreach (var m in Methods(c.GetType(), name).Take(1))
				{
					received = true;
					var ps = m.GetParameters();
					if (ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value))
					{ Write("Error: Failed to call function " + name + " of class " + c.GetType().Name + ": argument " + value.GetType().Name + " is not " + ps[0].ParameterType.Name); continue; }
					var r = Invoke(c, m, ps.Length == 0 ? new object[0] : new[] { value });
					if (r is IEnumerator e) StartRoutine(c, e);
				}
			if (!received) Write("Error: SendMessage " + name + " has no receiver!");
		}
		/// <summary>For the physics part: calls a message method on every script of the object, silent without receiver.</summary>
		public static void SendToScripts(GameObject g, string name, object arg)
		{
			foreach (var c in g.components.OfType<MonoBehaviour>().ToList())
			{
				var m = Methods(c.GetType(), name).FirstOrDefault();
				if (m == null) continue;
				var r = Invoke(c, m, m.GetParameters().Length == 0 ? new object[0] : new[] { arg });
				if (r is IEnumerator e) StartRoutine(c, e);
			}
		}

		internal static void Later(float t, Action a) { timers.Add((Time.time + t, a)); }

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			routines.Add(c);
			Step(c);
			return c;
		}
		static void Step(Coroutine c)
		{
			if (c.done) return;
			if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
			if (c.waitFor != null && !c.waitFor.done) return;
			if (Time.time < c.resumeAt) return;
			c.waitFor = null;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Write("Error: " + e); more = false; }
			if (!more) { c.done = true; return; }
			switch (c.routine.Current)
			{
				case WaitForSeconds w: c.resumeAt = Time.time + w.seconds; break;
				case Coroutine other: c.waitFor = other; break;
				case IEnumerator nested: c.waitFor = StartRoutine(c.owner, nested); break;
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (var t in Hierarchy(g.transform).Reverse().ToList())
				{
					foreach (var b in t.gameObject.components.OfType<MonoBehaviour>().ToList()) if (b.awoken) Call(b, "OnDestroy");
					foreach (var c in t.gameObject.components) c.destroyed = true;
					t.gameObject.destroyed = true;
					objects.Remove(t.gameObject);
				}
				g.transform.parent?.children.Remove(g.transform);
			}
			else if (o is Transform tr) DestroyNow(tr.gameObject);
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
				c.destroyed = true;
				c.gameObject?.components.Remove(c);
			}
			else o.destroyed = true;
		}

		/// <summary>Instantiate: a deep copy of the hierarchy and of every component's serialized fields; references inside the copied hierarchy point at the copies.</summary>
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) { var copy = (Object)Activator.CreateInstance(original.GetType(), true); CopyFields(original, copy, new Dictionary<object, object>(), true); copy.name = original.name + "(Clone)"; return copy; }
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var wasAsset = buildingAssets;
			buildingAssets = false;
			GameObject root;
			try { root = CloneTree(src.transform, null, map); }
			finally { buildingAssets = wasAsset; }
			foreach (var pair in map.ToList()) if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, !(c is MonoBehaviour));
			root.name = src.name + "(Clone)";
			if (pos.HasValue) root.transform.position = pos.Value;
			if (rot.HasValue) root.transform.rotation = rot.Value;
			if (root.activeInHierarchy) foreach (var t in Hierarchy(root.transform).ToList()) if (t.gameObject.activeInHierarchy) foreach (var b in Behaviours(t.gameObject, false).ToList()) Wake(b);
			return original is Component oc ? (Object)map[oc] : root;
		}
		static GameObject CloneTree(Transform t, Transform parent, Dictionary<object, object> map)
		{
			var s = t.gameObject;
			var g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
			g._active = s._active;
			map[s] = g; map[t] = g.transform;
			g.transform.localPosition = t.localPosition; g.transform.localRotation = t.localRotation; g.transform.localScale = t.localScale;
			if (parent != null) { g.transform.SetParent(parent, false); }
			foreach (var c in s.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = g;
				if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
				g.components.Add(copy);
				map[c] = copy;
			}
			foreach (var ch in t.children.ToList()) CloneTree(ch, g.transform, map);
			return g;
		}
		static readonly Type[] engineTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };
		static void CopyFields(object from, object to, Dictionary<object, object> map, bool allFields)
		{
			for (var ty = from.GetType(); ty != null && !engineTypes.Contains(ty) && ty != typeof(object); ty = ty.BaseType)
				foreach (var f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!allFields && (f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
		}
		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			// A dictionary or delegate, and further down any class not marked serializable, stays
			// shared with the original; Unity does not serialize these, so its copies keep what
			// their own construction gave them.
			if (v is IDictionary || v is Delegate) return v;
			if (map.TryGetValue(v, out var done)) return done;
			var t = v.GetType();
			if (v is Array a)
			{
				var copy = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = copy;
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list && t.IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(t);
				map[v] = copy;
				foreach (var e in list) copy.Add(CopyValue(e, map));
				return copy;
			}
			if (t.IsValueType && t.Namespace == "UnityEngine") return v;
			if (!t.IsSerializable && !t.IsValueType) return v;
			var c = t.IsValueType ? v : Activator.CreateInstance(t, true);
			if (!t.IsValueType) map[v] = c;
			CopyFields(v, c, map, true);
			return c;
		}
	}
}
