// Stand-in for the Unity 4 engine (UnityEngine): only the members the game's scripts call, and
// Engine, what a host needs to build scenes and prefabs in code and run frames. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static Object Instantiate(Object original)
		{
			// Only a Prefab from Resources.Load can be copied in this stub: any other object, a
			// GameObject included, fails the cast, where Unity clones any object.
			Prefab prefab = (Prefab)original;
			GameObject clone = prefab.build();
			clone.name = prefab.name + "(Clone)";
			return clone;
		}

		/// <summary>
		/// The rotation is ignored here, while Unity applies it to the clone.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = (GameObject)Instantiate(original);
			clone.transform.position = position;
			return clone;
		}

		// Acts at the end of the frame, as in Unity.
		public static void Destroy(Object obj)
		{
			Engine.destroyQueue.Add(obj);
		}
	}

	// What Resources.Load gives for a prefab: Instantiate builds a new copy of it.
	internal class Prefab : Object
	{
		internal Func<GameObject> build;
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.roots.Add(transform);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only flips the flag; Unity also runs Awake for scripts never awoken and OnEnable or
		/// OnDisable.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy)
			{
				// Only Awake runs here; Unity would also call OnEnable.
				Engine.Call(c, "Awake");
			}
			return c;
		}

		// Calls the method on every script of this object, public or not, as Unity does.
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (Component c in components.ToList())
			{
				received |= Engine.Call(c, methodName);
			}
			if (!received)
			{
				Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		/// <summary>
		/// Matches the bare name only; Unity's Find also takes a slash-separated path.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return gameObject.animation; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs the coroutine to its end at once: WWW is synchronous and WaitForSeconds does not wait.
		public void StartCoroutine(IEnumerator routine)
		{
			try
			{
				while (routine.MoveNext())
				{
					if (routine.Current is IEnumerator)
					{
						StartCoroutine((IEnumerator)routine.Current);
					}
				}
			}
			catch (Exception e)
			{
				Debug.Log(e);
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Vector3 eulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				(parentTransform == null ? Engine.roots : parentTransform.children).Remove(this);
				parentTransform = value;
				(value == null ? Engine.roots : value.children).Add(this);
				position = world;
			}
		}

		/// <summary>
		/// World position here is the parents' offsets summed, leaving out the rotation and scale
		/// that Unity's position takes into account.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void Rotate(Vector3 eulers)
		{
			eulerAngles = eulerAngles + eulers;
		}

		/// <summary>
		/// Looks only at direct children by exact name; Unity also takes a slash-separated path.
		/// </summary>
		public Transform FindChild(string name)
		{
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Texture : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play()
		{
			Debug.Log("AudioSource plays " + (clip == null ? "no clip" : clip.name));
		}
	}

	public class Animation : Behaviour
	{
		public string playedClip;	// the name of the last clip played
		/// <summary>
		/// Records the name and returns true even when no such clip exists, where Unity returns
		/// false.
		/// </summary>
		public bool Play(string animation)
		{
			playedClip = animation;
			return true;
		}
	}

	/// <summary>
	/// Only these two keys exist in this stub, so Host's key command can parse nothing else; Unity
	/// defines every key.
	/// </summary>
	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	// PlayerPrefs live in prefs.txt in persistentDataPath, one "key=value" a line, read and written
	// at each call so that the file can be edited by hand.
	public static class PlayerPrefs
	{
		static string file { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

		static Dictionary<string, string> Load()
		{
			Dictionary<string, string> prefs = new Dictionary<string, string>();
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					int eq = line.IndexOf('=');
					if (eq > 0) prefs[line.Substring(0, eq)] = line.Substring(eq + 1);
				}
			}
			return prefs;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Load().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return int.TryParse(GetString(key, ""), out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void SetString(string key, string value)
		{
			Dictionary<string, string> prefs = Load();
			prefs[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static string persistentDataPath;
		public static string dataPath;

		// The scene switches at the end of the frame.
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void Quit() { Engine.quit = true; }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Func<Object> make;
			if (Engine.resources.TryGetValue(path, out make)) return make();
			Debug.Log("Resources.Load: nothing at " + path);
			return null;
		}
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds) { }
	}

	// Synchronous. jar:file://FOLDER!/PATH reads FOLDER/PATH; an http URL goes to the base URL in
	// WWW_REDIRECT, when set, with its path and query. A failed request gives text "".
	public class WWW
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public byte[] bytes = new byte[0];
		public string text = "";
		public string error;
		public AudioClip audioClip;
		public bool isDone { get { return true; } }
		public void Dispose() { }	// nothing native is held

		public WWW(string url)
		{
			try
			{
				if (url.StartsWith("jar:file://"))
				{
					int bang = url.IndexOf('!');
					bytes = File.ReadAllBytes(url.Substring(11, bang - 11) + url.Substring(bang + 1));
				}
				else
				{
					string target = url;
					string redirect = Environment.GetEnvironmentVariable("WWW_REDIRECT");
					if (!string.IsNullOrEmpty(redirect))
					{
						target = redirect.TrimEnd('/') + new Uri(url).PathAndQuery;
					}
					HttpResponseMessage response = http.GetAsync(target).Result;
					response.EnsureSuccessStatusCode();
					bytes = response.Content.ReadAsByteArrayAsync().Result;
					audioClip = new AudioClip { name = url };	// a blank clip: nothing is played
				}
				text = Encoding.UTF8.GetString(bytes);
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}

	// What a host uses: scenes and resources registered by name, frames run one at a time.
	public static class Engine
	{
		internal static List<Transform> roots = new List<Transform>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Func<Object>> resources = new Dictionary<string, Func<Object>>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static string pendingLevel;
		static HashSet<Component> started = new HashSet<Component>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		public static bool quit;
		public static string loadedLevel;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterResource(string path, Func<Object> make) { resources[path] = make; }
		public static void RegisterPrefab(string path, Func<GameObject> build)
		{
			resources[path] = () => new Prefab { name = path.Substring(path.LastIndexOf('/') + 1), build = build };
		}

		public static IEnumerable<Transform> Roots { get { return roots.ToList(); } }

		public static void LoadScene(string name)
		{
			roots.Clear();
			started.Clear();
			destroyQueue.Clear();
			pendingLevel = null;
			loadedLevel = name;
			scenes[name]();
		}

		// Every object of the scene, depth first.
		public static IEnumerable<GameObject> AllObjects()
		{
			Stack<Transform> stack = new Stack<Transform>(Enumerable.Reverse(roots.ToList()));
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				yield return t.gameObject;
				for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
			}
		}

		static List<MonoBehaviour> ActiveScripts()
		{
			return AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();
		}

		// Calls a method without parameters by name, public or not; an exception is logged and
		// ends only that call. Returns whether the component has the method.
		internal static bool Call(Component c, string method)
		{
			string key = c.GetType().FullName + "." + method;
			MethodInfo info;
			if (!methods.TryGetValue(key, out info))
			{
				info = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				methods[key] = info;
			}
			if (info == null) return false;
			try
			{
				info.Invoke(c, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
			return true;
		}

		// One frame: Start for each new active script, Update for every active one, then the
		// destroys and the level switch. Returns whether a level was loaded.
		public static bool RunFrame(float seconds, params KeyCode[] pressed)
		{
			keys = new HashSet<KeyCode>(pressed);
			Time.deltaTime = seconds * Time.timeScale;
			List<MonoBehaviour> fresh;
			while ((fresh = ActiveScripts().Where(m => !started.Contains(m)).ToList()).Count > 0)
			{
				foreach (MonoBehaviour m in fresh)
				{
					started.Add(m);
					Call(m, "Start");
				}
			}
			foreach (MonoBehaviour m in ActiveScripts())
			{
				if (m.gameObject.activeInHierarchy) Call(m, "Update");
			}
			keys.Clear();
			// Removal here fires no OnDestroy, which Unity calls on destroyed scripts.
			foreach (Object o in destroyQueue.ToList())
			{
				Component c = o as Component;
				if (c != null) c.gameObject.components.Remove(c);
				GameObject g = o as GameObject;
				if (g == null) continue;
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				else roots.Remove(g.transform);
				g.destroyed = true;
			}
			destroyQueue.Clear();
			if (pendingLevel == null) return false;
			LoadScene(pendingLevel);
			return true;
		}
	}
}
