// Stand-in for the Unity engine, which can't run here: only the types and members that the game's
// scripts call, with the runtime behaviour they rely on. Engine holds the build list of scenes and the
// loaded scene's objects, and runs their frames at 60 a second for the player in stubs/Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		public static List<GameObject> roots = new List<GameObject>();
		public static int loaded = -1, pending = -1;
		public static bool quit;
		internal static bool building;
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static AsyncOperation loading;

		internal static int Index(string name)
		{
			int index = scenes.FindIndex(s => s.name == name);
			if (index < 0)
				Console.WriteLine("error: scene '" + name + "' is not in the build");
			return index;
		}

		public static IEnumerable<GameObject> Objects(bool all)
		{
			return roots.Where(g => all || g.activeSelf).SelectMany(g => g.Tree(all)).ToList();
		}

		internal static List<MonoBehaviour> Behaviours()
		{
			return Objects(false).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		/// <summary>
		/// Opens a scene asked for in the last frame, then runs Start once before a behaviour's
		/// first Update, Update, the coroutines and invokes on scaled time, and the async load.
		/// </summary>
		public static void Frame()
		{
			if (pending >= 0)
				Load();
			// A fixed step of timeScale / 60 per frame, unlike Unity, which measures the real time
			// since the last frame.
			Time.deltaTime = Time.timeScale / 60f;
			foreach (var b in Behaviours().Where(b => !b.started))
				if (b.gameObject.activeInHierarchy) {
					b.started = true;
					b.Call("Start");
				}
			foreach (var b in Behaviours())
				if (b.gameObject.activeInHierarchy)
					b.Call("Update");
			foreach (var c in routines.ToList())
				c.Step();
			if (loading != null && (loading.progress = Math.Min(0.9f, loading.progress + 0.3f / 60f)) >= 0.9f) {
				pending = loading.scene;
				loading = null;
			}
		}

		static void Load()
		{
			loaded = pending;
			pending = -1;
			routines.Clear();
			loading = null;
			RenderSettings.fog = false;
			roots = new List<GameObject>();
			building = true;
			scenes[loaded].build();
			building = false;
			Console.WriteLine("scene " + scenes[loaded].name);
			foreach (var b in Behaviours())
				b.Wake();
		}
	}

	public class Object
	{
		public string name;

		public static implicit operator bool(Object o)
		{
			// Only a null check here; in Unity a destroyed object also tests false.
			return o != null;
		}
	}

	public class GameObject : Object
	{
		public readonly Transform transform;
		public readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform as its transform here, whereas Unity gives objects
			// outside UI a plain Transform.
			transform = AddComponent<RectTransform>();
			Engine.roots.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		internal IEnumerable<GameObject> Tree(bool all)
		{
			yield return this;
			foreach (var child in transform.children.Where(t => all || t.gameObject.activeSelf))
				foreach (var g in child.gameObject.Tree(all))
					yield return g;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		/// <summary>
		/// In the loaded scene, behaviours that become active get Awake (the first time) and
		/// OnEnable; those that stop being active get OnDisable.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (Engine.building || was == activeInHierarchy)
				return;
			foreach (var b in Tree(false).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				if (value)
					b.Wake();
				else if (b.awake)
					b.Call("OnDisable");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 position;

		public Transform parent {
			get { return parentTransform; }
			set {
				// A null parent throws here, unlike Unity, which moves the object to the root. The
				// old parent's child list is also left unchanged.
				Engine.roots.Remove(gameObject);
				parentTransform = value;
				value.children.Add(this);
			}
		}

		public int childCount => children.Count;

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void Translate(Vector3 translation)
		{
			position = new Vector3(position.x + translation.x, position.y + translation.y, position.z + translation.z);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		internal void Wake()
		{
			if (!awake) {
				awake = true;
				Call("Awake");
			}
			Call("OnEnable");
		}

		/// <summary>
		/// Calls a method by name, private ones included, as the engine and SendMessage do; an
		/// exception is printed and the frame goes on.
		/// </summary>
		internal void Call(string method)
		{
			try {
				GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
			} catch (TargetInvocationException e) {
				Console.WriteLine("error: " + e.InnerException);
			}
		}

		public void Invoke(string methodName, float time)
		{
			StartCoroutine(Later(methodName, time, -1));
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			StartCoroutine(Later(methodName, time, repeatRate));
		}

		IEnumerator Later(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			Call(methodName);
			while (repeatRate >= 0) {
				yield return new WaitForSeconds(repeatRate);
				Call(methodName);
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { routine = routine };
			Engine.routines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopCoroutine(Coroutine routine)
		{
			Engine.routines.Remove(routine);
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		float wait;

		internal void Step()
		{
			if ((wait -= Time.deltaTime) > 0)
				return;
			if (routine.MoveNext())
				wait = (routine.Current as WaitForSeconds)?.seconds ?? 0;
			else
				Engine.routines.Remove(this);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation
	{
		public float progress;
		internal int scene;
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime;
	}

	/// <summary>
	/// Kept in a file in the working folder, so saved progress survives a restart.
	/// </summary>
	public static class PlayerPrefs
	{
		public const string file = "PlayerPrefs.txt";
		static readonly SortedDictionary<string, object> prefs = Read();

		static SortedDictionary<string, object> Read()
		{
			var saved = new SortedDictionary<string, object>();
			foreach (var line in File.Exists(file) ? File.ReadAllLines(file) : new string[0]) {
				var pair = line.Split(" = ");
				saved[pair[0]] = pair[1].EndsWith("f") ? (object)float.Parse(pair[1].TrimEnd('f')) : int.Parse(pair[1]);
			}
			return saved;
		}

		static void Save()
		{
			// Every Set and DeleteAll writes the file at once, whereas Unity writes prefs on quit
			// or on PlayerPrefs.Save.
			File.WriteAllLines(file, prefs.Select(p => p.Key + " = " + (p.Value is float f ? f + "f" : p.Value)));
		}

		public static int GetInt(string key)
		{
			return prefs.GetValueOrDefault(key) is int value ? value : 0;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			return prefs.GetValueOrDefault(key) is float value ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
			Save();
		}

		public static void SetFloat(string key, float value)
		{
			prefs[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			prefs.Clear();
			Save();
		}
	}

	public static class Application
	{
		public static int loadedLevel => Engine.loaded;

		public static void LoadLevel(int index)
		{
			Engine.pending = index;
		}

		public static void OpenURL(string url)
		{
			// Only prints the address; Unity opens it.
			Console.WriteLine("open " + url);
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class RenderSettings
	{
		public static bool fog;
	}

	public class AudioClip : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1;

		public void Play()
		{
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (!mute)
				Console.WriteLine("sound " + clip.name);
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Takes the first camera on any active object, unlike Unity, which returns an enabled
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.Objects(false).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		/// <summary>
		/// withChildren is ignored here; only this system's own flag changes.
		/// </summary>
		public void Play(bool withChildren)
		{
			isPlaying = true;
		}

		public void Stop(bool withChildren)
		{
			isPlaying = false;
		}
	}

	public class Material : Object
	{
		public int renderQueue;
	}

	public class Renderer : Component
	{
		public Material[] sharedMaterials = new Material[0];
		public Material sharedMaterial => sharedMaterials.FirstOrDefault();
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up => new Vector3(0, 1, 0);

		public static Vector3 operator -(Vector3 a)
		{
			return a * -1;
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1;
		public Sprite sprite;

		public float fillAmount {
			get { return fill; }
			set { fill = Math.Clamp(value, 0, 1); }
		}
	}

	public class Text : Behaviour
	{
		public string text;
	}

	/// <summary>
	/// Setting a new value calls onValueChanged, as moving the slider does.
	/// </summary>
	public class Slider : Behaviour
	{
		float current;
		public Action onValueChanged;

		public float value {
			get { return current; }
			set {
				// No clamp to a minimum and maximum here, unlike Unity's Slider (0 to 1 by
				// default), so a value such as 5 is kept. onValueChanged also gets no value
				// argument.
				if (current == value)
					return;
				current = value;
				onValueChanged?.Invoke();
			}
		}
	}

	public class Button : Behaviour
	{
		public SpriteState spriteState;
	}

	public struct SpriteState
	{
		public Sprite disabledSprite;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			int index = Engine.Index(sceneName);
			if (index >= 0)
				Engine.pending = index;
		}

		/// <summary>
		/// Progress rises over about 3 seconds of unscaled frames to 0.9, then the scene opens.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var operation = new AsyncOperation { scene = Engine.Index(sceneName) };
			if (operation.scene >= 0)
				Engine.loading = operation;
			return operation;
		}
	}
}
