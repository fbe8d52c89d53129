// Stand-in for the Unity engine (UnityEngine): the frame loop, coroutines, scene loading and the
// static services (Time, Random, Input, PlayerPrefs, Application, Debug). Engine is this stand-in's
// own host API, not Unity's: it registers scene builders, loads a scene and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly object NoArgument = new object();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool building;
		internal static string pendingLevel;
		static List<KeyValuePair<double, Object>> _destroys = new List<KeyValuePair<double, Object>>();
		static Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		static readonly MethodInfo _memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		/// <summary>Seconds of game time one frame takes.</summary>
		public static float step = 0.05f;
		public static double time;
		public static int frameCount;
		public static string loadedLevel;

		/// <summary>The objects of the scene, active or not, prefabs left out.</summary>
		public static List<GameObject> SceneObjects()
		{
			return objects.Where(g => !g.transform.Ancestors().Any(t => t.gameObject.isPrefab)).ToList();
		}

		public static void RegisterScene(string name, Action builder) { _scenes[name] = builder; }

		/// <summary>Marks an object built for the scene as a prefab: kept out of the scene, only cloned.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.isPrefab = true;
			return go;
		}

		/// <summary>Destroys the scene and builds the named one; Awake and OnEnable wait until it is built.</summary>
		public static void LoadLevel(string name)
		{
			foreach(GameObject go in objects)
			{
				go.isDestroyed = true;
				go.components.ForEach(c => c.isDestroyed = true);
			}
			objects.Clear();
			coroutines.Clear();
			_destroys.Clear();
			iTween.tweens.Clear();
			pendingLevel = null;
			loadedLevel = name;
			building = true;
			try
			{
				_scenes[name]();
			}
			finally
			{
				building = false;
			}
			Wake(objects.Where(g => g.transform.parent == null && g.activeInHierarchy).ToList());
		}

		public static void Run(float seconds)
		{
			for(int i = (int)Math.Round(seconds / step); i > 0; i--)
				Frame();
		}

		public static void Frame()
		{
			time += step;
			frameCount++;
			List<MonoBehaviour> live = Behaviours();
			foreach(MonoBehaviour b in live)
			{
				if(!b.started && Alive(b))
				{
					b.started = true;
					IEnumerator routine = Call(b, "Start", NoArgument) as IEnumerator;
					if(routine != null)
						StartCoroutine(b, routine, null);
				}
			}
			foreach(MonoBehaviour b in live)
				if(Alive(b))
					Call(b, "Update", NoArgument);
			foreach(Coroutine c in coroutines.ToArray())
			{
				if(c.done || !Alive(c.owner, false))
					c.done = true;
				else if(c.frame < frameCount && time + 0.0001f >= c.resumeAt)
					Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach(GameObject go in objects.ToArray())
				if(go.activeInHierarchy)
					foreach(Component c in go.components.ToArray())
						if(!c.isDestroyed && (!(c is Behaviour) || ((Behaviour)c).enabled))
							c.Tick();
			iTween.Tick();
			foreach(MonoBehaviour b in live)
				if(Alive(b))
					Call(b, "LateUpdate", NoArgument);
			foreach(KeyValuePair<double, Object> d in _destroys.ToArray())
			{
				if(d.Key <= time + 0.0001f)
				{
					_destroys.Remove(d);
					DestroyNow(d.Value);
				}
			}
			Input.EndFrame();
			if(pendingLevel != null)
			{
				Debug.Log("Loading level " + pendingLevel);
				LoadLevel(pendingLevel);
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach(GameObject go in objects)
				if(go.activeInHierarchy)
					list.AddRange(go.components.OfType<MonoBehaviour>());
			return list;
		}

		static bool Alive(MonoBehaviour b, bool needEnabled = true)
		{
			return !b.isDestroyed && (!needEnabled || b.enabled) && b.gameObject.activeInHierarchy;
		}

		internal static void Wake(GameObject go) { Wake(new List<GameObject> { go }); }

		// Awake for every behaviour of the active hierarchy that has not had it, then OnEnable.
		static void Wake(List<GameObject> roots)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach(GameObject root in roots)
				list.AddRange(root.transform.GetComponentsInChildren<MonoBehaviour>());
			foreach(MonoBehaviour b in list)
				Wake(b, false);
			foreach(MonoBehaviour b in list)
				if(b.enabled)
					Call(b, "OnEnable", NoArgument);
		}

		internal static void Wake(Component c, bool enable = true)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if(b == null)
				return;
			if(!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", NoArgument);
			}
			if(enable && b.enabled)
				Call(b, "OnEnable", NoArgument);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if(!_methods.TryGetValue(key, out m))
			{
				for(Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				_methods[key] = m;
			}
			return m;
		}

		// Calls a script's method by name, as Unity's messages do; a throw is logged and the frame goes on.
		internal static object Call(Component c, string name, object arg)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if(m == null)
				return null;
			try
			{
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg == NoArgument ? null : arg });
			}
			catch(TargetInvocationException e)
			{
				Debug.Log("Exception: " + e.InnerException);
				return null;
			}
		}

		internal static void Send(GameObject go, string name, object arg, bool requireReceiver = true)
		{
			bool received = false;
			foreach(MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if(FindMethod(b.GetType(), name) != null)
				{
					received = true;
					Call(b, name, arg);
				}
			}
			if(!received && requireReceiver)
				Debug.Log("SendMessage " + name + " has no receiver!");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
			Advance(c);
			if(!c.done)
				coroutines.Add(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			c.frame = frameCount;
			try
			{
				c.done = !c.routine.MoveNext();
			}
			catch(Exception e)
			{
				Debug.Log("Exception: " + e);
				c.done = true;
			}
			WaitForSeconds wait = c.done ? null : c.routine.Current as WaitForSeconds;
			c.resumeAt = wait != null ? time + wait.seconds : 0;
		}

		internal static List<Component> FindAll(Type type)
		{
			List<Component> found = new List<Component>();
			foreach(GameObject go in objects)
				if(go.activeInHierarchy)
					found.AddRange(go.components.Where(c => type.IsInstanceOfType(c) && !c.isDestroyed));
			return found;
		}

		internal static void Destroy(Object obj, float delay)
		{
			if(obj != null)
				_destroys.Add(new KeyValuePair<double, Object>(time + delay, obj));
		}

		static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if(obj.isDestroyed)
				return;
			if(go != null)
			{
				if(go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				MarkDestroyed(go);
			}
			else if(c is Transform)
				DestroyNow(c.gameObject);
			else if(c != null)
			{
				c.gameObject.components.Remove(c);
				c.isDestroyed = true;
			}
			else
				obj.isDestroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			go.isDestroyed = true;
			objects.Remove(go);
			go.components.ForEach(c => c.isDestroyed = true);
			go.transform.children.ForEach(t => MarkDestroyed(t.gameObject));
		}

		// Instantiate: copies the hierarchy and its components; fields that point inside the copied
		// hierarchy are pointed at the copy's parts, and arrays, lists and serializable data are copied.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, map);
			foreach(Component c in map.Values.OfType<Component>().ToList())
			{
				Remap(c, map);
				c.Cloned();
			}
			copy.name = source.name + "(Clone)";
			if(position.HasValue)
				copy.transform.position = position.Value;
			if(rotation.HasValue)
				copy.transform.rotation = rotation.Value;
			if(!building && copy.activeInHierarchy)
				Wake(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			map[source] = copy;
			foreach(Component c in source.components)
			{
				Component cc = c.CloneRaw();
				MonoBehaviour b = cc as MonoBehaviour;
				if(b != null)
					b.awoken = b.started = false;
				copy.Attach(cc);
				map[c] = cc;
			}
			Transform t = copy.transform;
			t._parent = null;
			t.children = new List<Transform>();
			foreach(Transform child in source.transform.children)
			{
				Transform ct = CopyTree(child.gameObject, map).transform;
				ct._parent = t;
				t.children.Add(ct);
			}
			copy.SetActive(source.activeSelf);
			return copy;
		}

		static void Remap(object o, Dictionary<object, object> map)
		{
			for(Type t = o.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				if(t == typeof(Transform))
					continue;
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if(!f.FieldType.IsPrimitive)
						f.SetValue(o, Map(f.GetValue(o), map));
			}
		}

		static object Map(object v, Dictionary<object, object> map)
		{
			object mapped;
			if(v == null || v is Object && !map.ContainsKey(v) || v is string || v is Delegate || v.GetType().IsValueType)
				return v;
			if(map.TryGetValue(v, out mapped))
				return mapped;
			Type type = v.GetType();
			if(v is Array)
			{
				Array array = (Array)((Array)v).Clone();
				map[v] = array;
				for(int i = 0; i < array.Length; i++)
					array.SetValue(Map(array.GetValue(i), map), i);
				return array;
			}
			if(v is IList && type.IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(type);
				map[v] = list;
				foreach(object item in (IList)v)
					list.Add(Map(item, map));
				return list;
			}
			if(type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
			{
				object copy = _memberwiseClone.Invoke(v, null);
				map[v] = copy;
				Remap(copy, map);
				return copy;
			}
			return v;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts Engine.step, so deltaTime is fixed, unlike Unity, where it is the
		/// measured time of the last frame.
		/// </summary>
		public static float deltaTime { get { return Engine.step; } }
		public static float time { get { return (float)Engine.time; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
	}

	public static class Random
	{
		/// <summary>
		/// The generator is seeded with 0, so every run draws the same numbers, unlike Unity, which
		/// picks a seed at start-up.
		/// </summary>
		static System.Random _random = new System.Random(0);
		static int _seed;

		public static int seed
		{
			get { return _seed; }
			set
			{
				_seed = value;
				_random = new System.Random(value);
			}
		}

		/// <summary>max is excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }

		/// <summary>
		/// NextDouble is below 1, so max is never returned, unlike Unity's float Range, which
		/// includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
	}

	public enum KeyCode { None, Space, C, Mouse0 }

	public static class Input
	{
		static HashSet<KeyCode> _held = new HashSet<KeyCode>();
		static HashSet<KeyCode> _down = new HashSet<KeyCode>();
		static HashSet<KeyCode> _up = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key) { return _held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return _down.Contains(KeyCode.Mouse0 + button); }

		/// <summary>Host API: holds or releases a key from the next frame on.</summary>
		public static void SetKey(KeyCode key, bool pressed)
		{
			if(pressed && _held.Add(key))
				_down.Add(key);
			else if(!pressed && _held.Remove(key))
				_up.Add(key);
		}

		internal static void EndFrame()
		{
			_down.Clear();
			_up.Clear();
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> _values = new Dictionary<string, string>();
		static string _file;

		/// <summary>Host API: keeps the preferences in this file, reading what it holds now.</summary>
		public static void UseFile(string path)
		{
			_file = path;
			_values.Clear();
			if(File.Exists(path))
				foreach(string line in File.ReadAllLines(path))
					_values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v;
			return _values.TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }

		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return _values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			_values[key] = value;
			// Every write goes to the file at once, unlike Unity, which keeps changes in memory
			// until Save or quitting.
			Save();
		}

		public static bool HasKey(string key) { return _values.ContainsKey(key); }

		public static void DeleteAll()
		{
			_values.Clear();
			Save();
		}

		public static void Save()
		{
			if(_file != null)
				File.WriteAllLines(_file, _values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		/// <summary>
		/// This always reports a local network, unlike Unity, which reports the device's actual
		/// connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}
	}
}
