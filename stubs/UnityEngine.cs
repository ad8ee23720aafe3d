// Stand-in for the Unity engine: only the members the scripts call, and one small world (Engine)
// that runs their Start, Update and coroutines frame by frame. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o){
			return o != null && !o.destroyed;
		}

		/// Clones a GameObject's name, tag and state at the place given; no caller's prefab has components.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name+"(Clone)");
			clone.tag = source.tag;
			clone.SetActive(source.activeSelf);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		public static void Destroy(Object obj){
			obj.destroyed = true;
			Engine.objects.Remove(obj as GameObject);
		}

		public static void DontDestroyOnLoad(Object target){
			((GameObject)target).keep = true;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine){
			Engine.Start(this, routine);
		}

		public static void print(object message){
			Debug.Log(message);
		}
	}

	public class GameObject : Object {
		public string tag;
		public Transform transform = new Transform();
		public bool activeSelf { get; private set; } = true;
		internal bool keep;
		internal List<Component> components = new List<Component>();

		public GameObject(string name){
			this.name = name;
			Engine.objects.Add(this);
		}

		public void SetActive(bool value){
			activeSelf = value;
		}

		/// Fills null public fields as Unity's serializer does: a [System.Serializable] class gets a
		/// new instance (its field defaults kept), a List or an array an empty one.
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			Fill(component);
			components.Add(component);
			return component;
		}

		static void Fill(object target){
			foreach(FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)){
				Type t = f.FieldType;
				if(f.GetValue(target) != null){
					continue;
				}
				if(t.IsArray){
					f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				}else if(t.IsClass && t != typeof(string) && t.IsDefined(typeof(SerializableAttribute), false)){
					object value = Activator.CreateInstance(t);
					Fill(value);
					f.SetValue(target, value);
				}
			}
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		/// Calls the method on every component that has it, private ones too.
		public void SendMessage(string methodName, object value = null){
			foreach(Component c in components.ToArray()){
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if(m != null){
					m.Invoke(c, m.GetParameters().Length == 0 ? null : new[]{ value });
				}
			}
		}

		public static GameObject FindGameObjectWithTag(string tag){
			return Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
		}
	}

	/// The engine's own part, not Unity's API: the scene's objects and the frame loop.
	public static class Engine {
		const float frame = 1f/64;
		public static List<GameObject> objects = new List<GameObject>();
		/// Set by the host: builds the scene that Application.LoadLevel names.
		public static Action<string> loadScene;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
		}
		static List<Routine> routines = new List<Routine>();

		internal static void Start(MonoBehaviour owner, IEnumerator body){
			Step(new Routine{ owner = owner, body = body });
		}

		static void Step(Routine r){
			routines.Remove(r);
			if(r.body.MoveNext()){
				WaitForSeconds wait = r.body.Current as WaitForSeconds;
				r.until = Time.time + (wait == null ? frame/2 : wait.seconds);
				routines.Add(r);
			}
		}

		/// Runs the given seconds of game time in frames of 1/64 s.
		public static void Run(float seconds){
			float end = Time.time + seconds;
			while(Time.time < end){
				Time.time += frame;
				foreach(GameObject o in objects.ToArray()){
					foreach(MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray()){
						if(o.destroyed || !o.activeSelf){
							break;
						}
						if(!b.started){
							b.started = true;
							Call(b, "Start");
						}
						Call(b, "Update");
					}
				}
				foreach(Routine r in routines.ToArray()){
					if(r.owner.gameObject.destroyed){
						routines.Remove(r);
					}else if(Time.time >= r.until){
						Step(r);
					}
				}
			}
		}

		static void Call(MonoBehaviour b, string method){
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			IEnumerator routine = m == null ? null : m.Invoke(b, null) as IEnumerator;
			if(routine != null){
				b.StartCoroutine(routine);
			}
		}
	}

	public class Transform {
		public Vector3 position;
		public Quaternion rotation;
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Material {
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string name, float value){
			floats[name] = value;
		}

		public float GetFloat(string name){
			float value;
			floats.TryGetValue(name, out value);
			return value;
		}
	}

	public class Texture2D : Object {
		public byte[] bytes;
	}

	public struct Color {
		public float r, g, b, a;
		public static Color black = new Color{ a = 1 };
		public static Color green = new Color{ g = 1, a = 1 };
	}

	public enum TextAnchor { LowerLeft, LowerCenter }

	public class HideInInspector : Attribute {}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static float value { get { return (float)random.NextDouble(); } }

		/// The upper bound is exclusive.
		public static int RandomRange(int min, int max){
			return random.Next(min, max);
		}
	}

	public static class Time {
		public static float time;
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	public static class Application {
		public static string loadedLevelName;

		/// Drops the scene's objects, all but those given to DontDestroyOnLoad, then has the host
		/// build the level.
		public static void LoadLevel(string name){
			loadedLevelName = name;
			foreach(GameObject o in Engine.objects.ToArray()){
				if(!o.keep){
					Object.Destroy(o);
				}
			}
			if(Engine.loadScene != null){
				Engine.loadScene(name);
			}
		}
	}

	/// Kept in one text file, a key and its value a line, written on every Set: the file named by
	/// the environment variable PLAYERPREFS, else PlayerPrefs.txt in the working folder.
	public static class PlayerPrefs {
		static string file { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

		static string Get(string key){
			if(File.Exists(file)){
				foreach(string line in File.ReadAllLines(file)){
					if(line.StartsWith(key+"=")){
						return line.Substring(key.Length+1);
					}
				}
			}
			return null;
		}

		static void Set(string key, object value){
			List<string> lines = File.Exists(file) ? File.ReadAllLines(file).Where(l => !l.StartsWith(key+"=")).ToList() : new List<string>();
			lines.Add(key+"="+Convert.ToString(value, CultureInfo.InvariantCulture));
			File.WriteAllLines(file, lines);
		}

		public static bool HasKey(string key){ return Get(key) != null; }
		public static int GetInt(string key){ return int.Parse(Get(key) ?? "0"); }
		public static float GetFloat(string key){ return float.Parse(Get(key) ?? "0", CultureInfo.InvariantCulture); }
		public static string GetString(string key){ return Get(key) ?? ""; }
		public static void SetInt(string key, int value){ Set(key, value); }
		public static void SetFloat(string key, float value){ Set(key, value); }
		public static void SetString(string key, string value){ Set(key, value); }
		/// Every Set is already written.
		public static void Save(){}
	}

	/// A real HTTP GET, finished when constructed; it goes through the standard proxy setting.
	public class WWW {
		public string text;
		public string error;
		public Texture2D texture;

		public WWW(string url){
			try{
				using(HttpClient client = new HttpClient()){
					client.Timeout = TimeSpan.FromSeconds(10);
					byte[] bytes = client.GetByteArrayAsync(url).Result;
					text = Encoding.UTF8.GetString(bytes);
					texture = new Texture2D{ bytes = bytes };
				}
			}catch(Exception e){
				error = e.GetBaseException().Message;
			}
		}
	}
}
