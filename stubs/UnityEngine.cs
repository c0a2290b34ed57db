// Stand-in for the Unity engine, which can't be had here: the members that src/ calls, and the
// engine's part for scripts (messages, frames, scenes, input) in its plainest form. There is no
// renderer, physics or sound device: what a player would see or hear is one console line.
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		// Copies the object with its tag, active flag, transform and components; the copy is a root.
		public static T Instantiate<T>(T original) where T : Object {
			// Only the object and its own components are copied, each by a shallow member-wise
			// clone; Unity also copies child objects and deep-copies serialized fields.
			GameObject from = (GameObject)(Object)original;
			GameObject copy = new GameObject(from.name) { tag = from.tag, active = false };
			copy.transform.position = from.transform.position;
			copy.transform.rotation = from.transform.rotation;
			copy.transform.localScale = from.transform.localScale;
			foreach (Component component in from.components) {
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour script)
					script.awoken = script.started = false;
				copy.components.Add(clone);
			}
			copy.SetActive(from.active);
			return (T)(Object)copy;
		}

		// The object goes at the end of the frame, as in the engine.
		public static void Destroy(Object obj) {
			// Only whole objects can be destroyed here: a component passed in fails the cast,
			// where Unity removes just that component.
			Engine.destroyed.Add((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}

		public static Object[] FindObjectsOfType(Type type) {
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray<Object>();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field here: clearing it sends no OnDisable, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke(string methodName, float time) {
			Engine.invokes.Add((this, methodName, Engine.time + time));
		}

		public void CancelInvoke() {
			Engine.invokes.RemoveAll(i => i.script == this);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal bool active = true, kept;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour script && activeInHierarchy)
				Engine.Enable(script);
			return component;
		}

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
					if (value)
						Engine.Enable(script);
					else
						Engine.Send(script, "OnDisable");
		}

		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				Engine.Send(script, methodName, value);
		}

		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Transform parent;

		public void SetParent(Transform parent) {
			this.parent = parent;
		}
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		public static Camera main {
			get { return Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
			Debug.Log(gameObject.name + " plays");
		}

		public void Stop() {
			isPlaying = false;
			Debug.Log(gameObject.name + " stops");
		}

		public void PlayOneShot(AudioClip clip) {
			Debug.Log(gameObject.name + " plays " + clip.name + " once");
		}
	}

	// Keeps its parameters; no animation is played.
	public class Animator : Behaviour {
		ImmutableDictionary<string, bool> bools = ImmutableDictionary<string, bool>.Empty;

		public void SetBool(string name, bool value) {
			bools = bools.SetItem(name, value);
		}

		public bool GetBool(string name) {
			return bools.GetValueOrDefault(name);
		}

		public void SetTime(double time) {
		}
	}

	public class Rigidbody2D : Component {
		public bool isKinematic;
	}

	public class BoxCollider2D : Behaviour {
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0f);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1f;
		}
	}

	public static class Mathf {
		public static float Round(float f) {
			return (float)Math.Round(f);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static float Range(float min, float max) {
			// The maximum is never returned here, whereas Unity's float Range includes it.
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Time {
		public static float timeScale = 1f, deltaTime;
	}

	public static class Screen {
		public static int width = 1920, height = 1080;

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			// Takes effect at once here; Unity applies a resolution change at the end of the
			// frame.
			Screen.height = height;
		}
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		internal static KeyCode released;

		public static bool GetKeyUp(KeyCode key) {
			return key == released;
		}
	}

	public static class Application {
		public static void LoadLevel(string name) {
			Engine.Load(Array.FindIndex(Engine.scenes, s => s.name == name));
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Kept in memory only and cleared by Engine.Play, whereas Unity saves these to disk across
		/// runs.
		/// </summary>
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) {
			return ints.GetValueOrDefault(key, defaultValue);
		}

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	// The host's side of the stand-in: it names the scenes in build order, plays frames and passes
	// taps and hits on.
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> destroyed = new List<GameObject>();
		internal static List<(MonoBehaviour script, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static (string name, Action build)[] scenes;
		internal static float time;

		// Starts a run on the first scene, which gets no OnLevelWasLoaded, as in the engine.
		public static void Play(params (string name, Action build)[] buildSettings) {
			objects.Clear();
			destroyed.Clear();
			invokes.Clear();
			PlayerPrefs.ints.Clear();
			Time.timeScale = 1f;
			time = 0f;
			scenes = buildSettings;
			Build(0);
		}

		internal static void Load(int index) {
			// Objects dropped by a load get no OnDisable or OnDestroy here, unlike Unity.
			objects.RemoveAll(o => !o.kept);
			Build(index);
			foreach (MonoBehaviour script in Scripts())
				Send(script, "OnLevelWasLoaded", index);
			EndFrame();
		}

		static void Build(int index) {
			Debug.Log("Scene " + scenes[index].name + " loaded");
			scenes[index].build();
		}

		// One frame: Start where it is due, Update, then the Invoke'd methods whose scaled delay has passed.
		// Destroyed objects go last.
		public static void Step(float seconds, KeyCode released = KeyCode.None) {
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			Input.released = released;
			foreach (MonoBehaviour script in Scripts())
				if (!script.started) {
					script.started = true;
					Send(script, "Start");
				}
			foreach (MonoBehaviour script in Scripts())
				Send(script, "Update");
			Input.released = KeyCode.None;
			foreach (var i in invokes.Where(i => i.due <= time).ToList()) {
				invokes.Remove(i);
				Send(i.script, i.method);
			}
			EndFrame();
		}

		static void EndFrame() {
			objects.RemoveAll(destroyed.Contains);
			destroyed.Clear();
		}

		// A tap reaches the object only while its collider is enabled.
		public static void Tap(GameObject target) {
			BoxCollider2D collider = target.GetComponent<BoxCollider2D>();
			if (target.activeInHierarchy && collider != null && collider.enabled)
				target.SendMessage("OnMouseDown");
		}

		public static void Hit(GameObject target, GameObject other) {
			target.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });
		}

		static List<MonoBehaviour> Scripts() {
			return Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().Where(s => s.enabled).ToList();
		}

		internal static void Enable(MonoBehaviour script) {
			if (!script.awoken) {
				script.awoken = true;
				Send(script, "Awake");
			}
			if (script.enabled)
				Send(script, "OnEnable");
		}

		// Calls the script's method of that name, if it has one; an object gone from the scene gets no more messages.
		internal static void Send(MonoBehaviour script, string message, object value = null) {
			MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && objects.Contains(script.gameObject))
				method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
		public Color color;
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		public static void LoadScene(int sceneBuildIndex) {
			// Loads at once, with OnLevelWasLoaded sent before returning; Unity finishes a
			// LoadScene on the next frame.
			Engine.Load(sceneBuildIndex);
		}
	}
}
