// Stand-in for the Unity engine: the frame loop, scene loading, messages, time, logging,
// resources and saved preferences. Engine is the stand-in's own face to the host program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static int buildingAsset;
		private static int loading;
		private static string pendingLevel;

		// Seconds a frame lasts at Time.timeScale 1.
		public static float frameStep = 0.02f;
		// Where the stand-in prints log lines, scene loads and opened addresses.
		public static Action<string> output = Console.WriteLine;
		// Exceptions thrown by scripts, as the engine reports and skips them.
		public static readonly List<Exception> errors = new List<Exception>();
		public static bool quitRequested;

		public static IEnumerable<GameObject> objects { get { return sceneObjects.ToArray(); } }

		public static void AddScene(string name, Action build) { scenes[name] = build; }
		public static void RemoveScene(string name) { scenes.Remove(name); }
		internal static bool HasScene(string name) { return name != null && scenes.ContainsKey(name); }

		public static void Reset()
		{
			foreach (GameObject go in sceneObjects.ToArray()) MarkDestroyed(go);
			sceneObjects.Clear();
			scenes.Clear();
			errors.Clear();
			pendingLevel = null;
			loading = buildingAsset = 0;
			quitRequested = false;
			Application.loadedLevelName = "";
			Time.time = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Screen.width = 1280;
			Screen.height = 720;
			Input.Reset();
			Resources.Reset();
			PlayerPrefs.Reset();
		}

		internal static void Print(string line) { output?.Invoke(line); }

		internal static void Register(GameObject go)
		{
			if (buildingAsset > 0) go.isAsset = true;
			else sceneObjects.Add(go);
		}

		internal static T BuildAsset<T>(Func<T> build)
		{
			buildingAsset++;
			try { return build(); }
			finally { buildingAsset--; }
		}

		internal static void RequestLevel(string name) { pendingLevel = name; }

		// Loads a scene now: destroys the roots not kept, builds the scene with the objects that
		// prelude builds (the first scene's kept objects) and wakes them.
		public static void Load(string name, Action prelude)
		{
			foreach (GameObject go in sceneObjects.ToArray())
				if (go.transform.parent == null && !go.kept) Destroy(go);
			Application.loadedLevelName = name;
			Print("Loaded scene: " + name);
			loading++;
			try
			{
				prelude?.Invoke();
				scenes[name]();
			}
			finally { loading--; }
			foreach (GameObject go in sceneObjects.ToArray())
				if (go.transform.parent == null) WakeTree(go);
		}

		// Runs one frame: Start for behaviours that have not started, then Update on every active one.
		public static void Step()
		{
			// Step runs only Start and Update; Unity also sends FixedUpdate, LateUpdate and the
			// other per-frame messages, and scripts never receive those here.
			Time.deltaTime = frameStep * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> running = new List<MonoBehaviour>();
			foreach (GameObject go in sceneObjects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour b && b.enabled && b.awoken) running.Add(b);
			foreach (MonoBehaviour b in running)
				if (!b.started && IsRunning(b)) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in running)
				if (IsRunning(b)) Call(b, "Update");
			Input.EndFrame();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level, null);
			}
		}

		private static bool IsRunning(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		// Awake for every behaviour under go that is active and has not woken yet.
		internal static void WakeTree(GameObject go)
		{
			if (loading > 0 || go.isAsset || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && !b.awoken && !b.destroyed)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) WakeTree(child.gameObject);
		}

		private static void Call(MonoBehaviour b, string method)
		{
			MethodInfo m = FindMethod(b.GetType(), method, null, false);
			if (m == null) return;
			try { m.Invoke(b, null); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		public static void Report(Exception e)
		{
			errors.Add(e);
			Print(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		private static MethodInfo FindMethod(Type type, string name, object value, bool hasValue)
		{
			MethodInfo withoutValue = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 1 && hasValue) return m;
					if (p.Length == 0 && withoutValue == null) withoutValue = m;
				}
			return withoutValue;
		}

		internal static void SendMessage(GameObject go, string method, object value, bool hasValue)
		{
			if (!go.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				MethodInfo m = FindMethod(c.GetType(), method, value, hasValue);
				if (m == null) continue;
				received = true;
				ParameterInfo[] p = m.GetParameters();
				object[] args = p.Length == 0 ? null : new object[] { Convert(value, p[0].ParameterType) };
				try { m.Invoke(c, args); }
				catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			}
			if (!received) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		// Text from the host is turned into the parameter's type; other values pass as they are.
		private static object Convert(object value, Type type)
		{
			if (!(value is string s) || type == typeof(string) || type == typeof(object)) return value;
			if (type.IsEnum) return Enum.Parse(type, s);
			return System.Convert.ChangeType(s, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		internal static void Destroy(Object o)
		{
			if (Object.IsNull(o)) return;
			if (o is GameObject go)
			{
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.transform.parentTransform = null;
				MarkDestroyed(go);
			}
			else if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		private static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			sceneObjects.Remove(go);
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component[]> pairs = new List<Component[]>();
			GameObject clone = CloneTree(source, map, pairs);
			foreach (Component[] pair in pairs) Serializer.CopyFields(pair[0], pair[1], map);
			clone.name = source.name + "(Clone)";
			if (position.HasValue)
			{
				clone.transform.position = position.Value;
				clone.transform.rotation = rotation;
			}
			WakeTree(clone);
			return map[original];
		}

		private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<Component[]> pairs)
		{
			GameObject clone = new GameObject(source.name);
			clone.tag = source.tag;
			clone.activeSelfFlag = source.activeSelfFlag;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			clone.transform.localScale = source.transform.localScale;
			map[source] = clone;
			map[source.transform] = clone.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.owner = clone;
				clone.components.Add(copy);
				map[c] = copy;
				pairs.Add(new[] { c, copy });
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childClone = CloneTree(child.gameObject, map, pairs);
				childClone.transform.parentTransform = clone.transform;
				clone.transform.children.Add(childClone.transform);
			}
			return clone;
		}
	}

	// Unity's serializer, as far as the scripts rely on it: defaults for new components and the
	// copy of fields when an object is instantiated.
	internal static class Serializer
	{
		private static bool IsSerialized(FieldInfo f)
		{
			return f.IsPublic && !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && IsSerializable(f.FieldType);
		}

		private static bool IsSerializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializable(t.GetElementType());
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType);
		}

		private static IEnumerable<FieldInfo> ScriptFields(Type type)
		{
			for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (IsSerialized(f)) yield return f;
		}

		internal static void ApplyDefaults(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			foreach (FieldInfo f in ScriptFields(c.GetType())) f.SetValue(c, Default(f.FieldType, f.GetValue(c)));
		}

		private static object Default(Type t, object value)
		{
			if (value != null) return value;
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsClass && !typeof(Object).IsAssignableFrom(t))
			{
				object instance = Activator.CreateInstance(t, true);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
					if (IsSerialized(f)) f.SetValue(instance, Default(f.FieldType, f.GetValue(instance)));
				return instance;
			}
			return null;
		}

		internal static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
		{
			if (source is MonoBehaviour)
			{
				foreach (FieldInfo f in ScriptFields(source.GetType())) f.SetValue(target, Copy(f.GetValue(source), map));
				((Behaviour)target).enabled = ((Behaviour)source).enabled;
				return;
			}
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(target, Copy(f.GetValue(source), map));
		}

		// References inside the copied hierarchy point at their copies; serializable classes and
		// arrays are copied deep; everything else is shared.
		private static object Copy(object value, Dictionary<Object, Object> map)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			Type t = value.GetType();
			if (t.IsArray)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++) copy.SetValue(Copy(source.GetValue(i), map), i);
				return copy;
			}
			if (t.IsClass && t != typeof(string) && t.IsDefined(typeof(SerializableAttribute), false))
			{
				object copy = Activator.CreateInstance(t, true);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
					if (IsSerialized(f)) f.SetValue(copy, Copy(f.GetValue(value), map));
				return copy;
			}
			return value;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(string name)
		{
			if (Engine.HasScene(name)) Engine.RequestLevel(name);
			else Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
		}
		public static bool CanStreamedLevelBeLoaded(string name) { return Engine.HasScene(name); }
		/// <summary>
		/// This only raises Engine.quitRequested and frames go on, whereas a Unity player shuts
		/// down.
		/// </summary>
		public static void Quit() { Engine.quitRequested = true; }
		/// <summary>
		/// The address is printed, and no browser is opened as in Unity.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("Open URL: " + url); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		/// <summary>
		/// The fullscreen and preferredRefreshRate arguments are ignored, and width and height
		/// change at once, whereas Unity applies a new resolution at the end of the frame.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen, int preferredRefreshRate) { width = w; height = h; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.Print("Error: " + message); }
		/// <summary>
		/// The body is empty, so nothing is drawn; Unity shows the line in the editor's Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		// The game's data folder beside the program.
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		// What the host supplies for a path that is not a file: prefabs and placeholder art.
		public static Func<string, Object> provider;

		internal static void Reset() { loaded.Clear(); provider = null; }

		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out Object cached) && cached) return cached;
			Object found = null;
			string dir = Path.GetDirectoryName(Path.Combine(folder, path));
			if (Directory.Exists(dir))
				foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
				{
					// Any file with that name becomes a TextAsset of its text, whatever its
					// extension; Unity imports images, sounds and models as their own asset types.
					found = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
					break;
				}
			if (found == null && provider != null) found = Engine.BuildAsset(() => provider(path));
			if (found != null) loaded[path] = found;
			return found;
		}

		public static Object Load(string path, Type type)
		{
			Object found = Load(path);
			// The first asset found for the path is checked against the type, and null is returned
			// if it does not match; Unity looks for an asset of the wanted type.
			return type.IsInstanceOfType(found) ? found : null;
		}
	}

	// String keys kept across program starts in the file at path.
	public static class PlayerPrefs
	{
		private static string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.xml";
		private static Dictionary<string, string> values;

		// Another file starts afresh from what that file holds.
		public static string path { get { return file; } set { file = value; values = null; } }

		internal static void Reset() { values = null; }

		private static Dictionary<string, string> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, string>();
			if (File.Exists(path))
				foreach (XElement e in XDocument.Load(path).Root.Elements("pref"))
					values[(string)e.Attribute("key")] = e.Value;
			return values;
		}

		private static void Save()
		{
			XElement root = new XElement("prefs");
			foreach (KeyValuePair<string, string> kv in values) root.Add(new XElement("pref", new XAttribute("key", kv.Key), kv.Value));
			new XDocument(root).Save(path);
		}

		public static string GetString(string key) { return Values().TryGetValue(key, out string v) ? v : ""; }
		/// <summary>
		/// Each change is written to the file at once; Unity writes preferences on PlayerPrefs.Save
		/// or when the application quits.
		/// </summary>
		public static void SetString(string key, string value) { Values()[key] = value; Save(); }
		public static void DeleteAll() { Values().Clear(); Save(); }
	}
}
