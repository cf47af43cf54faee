// Stand-in for the Unity engine, not Unity itself: the members that the game's scripts, the start and the tests call, a frame loop, scenes, trigger contacts and PlayerPrefs in a file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object { public string name; }
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class AsyncOperation { public float progress; }

	public class Material : Object {
		public Color color;
		public Dictionary<string, Color> colors = new ();
		/// <summary>
		/// SetColor only fills colors and never changes color in this stub, unlike Unity, where
		/// setting the material's main color property also changes Material.color.
		/// </summary>
		public void SetColor (string name, Color value) { colors [name] = value; }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void Invoke (string methodName, float time) { Engine.invokes.Add ((this, methodName, Time.time + time)); }
		public void CancelInvoke (string methodName) { Engine.invokes.RemoveAll (i => i.target == this && i.method == methodName); }
		public void StartCoroutine (string methodName) { StartCoroutine ((IEnumerator) Engine.Call (this, methodName)); }
		public void StartCoroutine (IEnumerator routine) { if (routine.MoveNext ()) Engine.coroutines.Add (routine); }
		public static void print (object message) { Console.WriteLine (message); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly List<Component> components = new ();
		public readonly Transform transform;
		public GameObject (string name) { this.name = name; transform = AddComponent<Transform> (); Engine.objects.Add (this); }
		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) { activeSelf = value; }
		public T AddComponent<T> () where T : Component, new () { var c = new T { gameObject = this }; components.Add (c); return c; }
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
	}

	public class Transform : Component {
		Transform up;
		readonly List<Transform> children = new ();
		public Vector3 position;
		/// <summary>
		/// forward is always (0, 0, 1) in this stub, unlike Unity, where it follows the transform's
		/// rotation.
		/// </summary>
		public Vector3 forward => new (0, 0, 1);
		public Transform parent { get => up; set { up?.children.Remove (this); up = value; value?.children.Add (this); } }
		public Transform GetChild (int index) => children [index];
		public void Translate (Vector3 translation, Space relativeTo = Space.Self) { position += translation; }  // no rotation here, so both spaces agree
	}

	public enum Space { World, Self }

	public class RectTransform : Transform { public Vector2 anchoredPosition; }

	public struct Vector2 { public float x, y; public Vector2 (float x, float y) { this.x = x; this.y = y; } }

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a) => new (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new (a.x * d, a.y * d, a.z * d);
		public static implicit operator Vector2 (Vector3 v) => new (v.x, v.y);
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString () => $"RGBA({r}, {g}, {b}, {a})";
	}

	public class AudioSource : Behaviour {
		bool playing;
		public bool isPlaying => playing && enabled;
		public void Play () { playing = enabled; }
		public void Pause () { playing = false; }
		public void PlayOneShot (AudioClip clip, float volumeScale = 1) {
			if (enabled && AudioListener.volume > 0) Console.WriteLine ("sound: " + clip.name);
		}
	}

	public static class AudioListener { public static float volume = 1; }

	public enum PlayMode { StopSameLayer, StopAll }

	public class Animation : Behaviour {
		public string playing;
		public void Play (string animation, PlayMode mode) { playing = animation; }
		public void Stop () { playing = null; }
	}

	public class Collider : Component { public Vector3 size = new (1, 1, 1); public bool isTrigger; }

	public enum KeyCode { None, Escape }

	public static class Input { public static KeyCode pressed; public static bool GetKeyDown (KeyCode key) => key == pressed; }

	public static class Mathf {
		public static float Round (float f) => MathF.Round (f);
		public static float MoveTowards (float current, float target, float maxDelta) => Math.Abs (target - current) <= maxDelta ? target : current + Math.Sign (target - current) * maxDelta;
	}

	public static class Random { public static int Range (int min, int max) => System.Random.Shared.Next (min, max); }
	public static class Screen { public static int sleepTimeout; }
	public static class Time { public static float timeScale = 1, deltaTime, time; }

	public static class PlayerPrefs {
		const string file = "playerprefs.txt";
		static Dictionary<string, string> prefs;
		static Dictionary<string, string> All => prefs ??= File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=', 2)).ToDictionary (p => p [0], p => p [1]) : new ();
		public static bool HasKey (string key) => All.ContainsKey (key);
		public static int GetInt (string key) => int.TryParse (GetString (key), out int value) ? value : 0;
		public static void SetInt (string key, int value) { All [key] = value.ToString (); }
		public static string GetString (string key) => All.GetValueOrDefault (key, "");
		public static void SetString (string key, string value) { All [key] = value; }
		public static void Save () { File.WriteAllLines (file, All.Select (p => p.Key + "=" + p.Value)); }
		public static void DeleteAll () { All.Clear (); }
	}

	public static class Application {
		public static int loadedLevel;
		public static bool hasQuit;
		public static void LoadLevel (string name) { LoadLevel (Engine.scenes.FindIndex (s => s.name == name)); }
		public static void LoadLevel (int index) { Engine.next = index; }
		/// <summary>
		/// The returned progress stays 0 in this stub, while Unity's rises as the scene loads.
		/// </summary>
		public static AsyncOperation LoadLevelAsync (string name) { LoadLevel (name); return new AsyncOperation (); }
		public static void OpenURL (string url) { Console.WriteLine ("open " + url); }
		public static void Quit () { hasQuit = true; }
	}

	// The engine's loop: scenes, frames, invokes, coroutines and trigger contacts.
	public static class Engine {
		public static List<(string name, Action build)> scenes = new ();
		public static readonly List<GameObject> objects = new ();
		internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new ();
		internal static readonly List<IEnumerator> coroutines = new ();
		internal static int next = -1;
		static readonly HashSet<(Collider, Collider)> contacts = new ();

		public static void Step (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Starts ();
			Contacts ();
			Each ("Update");
			foreach (var i in invokes.Where (i => i.time <= Time.time).OrderBy (i => i.time).ToList ())
				if (invokes.Remove (i)) Call (i.target, i.method);
			coroutines.RemoveAll (routine => !routine.MoveNext ());
			Each ("LateUpdate");
			Input.pressed = KeyCode.None;
			if (next < 0) return;
			objects.Clear (); invokes.Clear (); coroutines.Clear (); contacts.Clear ();
			Application.loadedLevel = next;
			next = -1;
			scenes [Application.loadedLevel].build ();
			Starts ();
		}

		// Start once for each enabled behaviour on an active object, before its first Update.
		static void Starts () { foreach (var b in Behaviours ().Where (b => !b.started)) { b.started = true; Call (b, "Start"); } }

		static List<MonoBehaviour> Behaviours () => objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).Where (b => b.enabled).ToList ();

		static void Each (string method) { foreach (var b in Behaviours ().Where (b => b.started)) Call (b, method); }

		internal static object Call (object target, string method, params object [] args) => target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (target, args);

		// OnTriggerEnter goes to each side when two boxes begin to overlap and one of them is a trigger.
		static void Contacts () {
			var colliders = objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Collider> ()).Where (c => c != null).ToList ();
			foreach (var a in colliders)
				foreach (var b in colliders)
					if (a != b && (a.isTrigger || b.isTrigger) && Overlap (a, b)) {
						if (contacts.Add ((a, b)))
							foreach (var m in a.gameObject.components.OfType<MonoBehaviour> ()) Call (m, "OnTriggerEnter", b);
					} else contacts.Remove ((a, b));
		}

		static bool Overlap (Collider a, Collider b) {
			Vector3 p = a.transform.position, q = b.transform.position;
			return Math.Abs (p.x - q.x) * 2 < a.size.x + b.size.x && Math.Abs (p.y - q.y) * 2 < a.size.y + b.size.y && Math.Abs (p.z - q.z) * 2 < a.size.z + b.size.z;
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = new (1, 1, 1);
		public float fillAmount = 1;
		/// <summary>
		/// rectTransform is a separate RectTransform belonging to no GameObject in this stub, while
		/// in Unity it is the Image object's own transform.
		/// </summary>
		public RectTransform rectTransform = new ();
	}
	public class Text : Behaviour { public string text = ""; }
	public class Selectable : Behaviour { public bool interactable = true; }
	public class Button : Selectable { public Events.UnityEvent onClick = new (); }
	public class Slider : Selectable {
		public Events.UnityEvent onValueChanged = new ();
		/// <summary>
		/// The setter neither clamps nor compares, so every assignment calls onValueChanged with no
		/// argument. Unity's Slider clamps to minValue..maxValue and passes the new value only when
		/// it changes.
		/// </summary>
		public float value { get; set { field = value; onValueChanged.Invoke (); } }
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem {
		public static EventSystem current = new ();
		public GameObject currentSelectedGameObject;
	}
}

namespace UnityEngine.Events {
	public class UnityEvent {
		Action calls;
		public void AddListener (Action call) { calls += call; }
		public void Invoke () { calls?.Invoke (); }
	}
}
