// Stand-in for the Unity engine, which can't be had: a scene of objects, the frame loop, Application, Input,
// PlayerPrefs and Debug, with only what the scripts in src/ and the start call. The host (example/) registers
// the level builder, runs Application.Frame and sets Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
	public string name;

	public static Object Instantiate (Object original) {
		var source = (GameObject)original;
		var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, activeSelf = false };
		copy.transform.position = source.transform.position;
		copy.transform.localScale = source.transform.localScale;
		foreach (var c in source.components) {
			var component = c.Copy();
			component.gameObject = copy;
			copy.components.Add(component);
		}
		copy.SetActive(source.activeSelf);
		return copy;
	}

	public static void DontDestroyOnLoad (Object target) {
		((GameObject)target).keep = true;
	}
}

public class GameObject : Object {
	// The loaded level's objects; what is taken out of it (a prefab, a bundle's asset) is an asset.
	public static List<GameObject> scene = new List<GameObject>();
	public string tag = "Untagged";
	public Transform transform = new Transform();
	public bool activeSelf = true;
	internal bool keep;
	internal List<Component> components = new List<Component>();

	public GameObject (string name) {
		this.name = name;
		scene.Add(this);
	}

	public void SetActive (bool value) {
		if (activeSelf == value)
			return;
		activeSelf = value;
		SendMessage(value ? "OnEnable" : "OnDisable");
	}

	public T AddComponent<T> () where T : Component {
		return (T)AddComponent(typeof(T));
	}

	public Component AddComponent (Type type) {
		foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			if (GetComponent(r.type) == null)
				AddComponent(r.type);
		var c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		components.Add(c);
		if (activeSelf)
			c.Call("OnEnable");
		return c;
	}

	public Component GetComponent (Type type) {
		return components.FirstOrDefault(type.IsInstanceOfType);
	}

	public T GetComponent<T> () where T : Component {
		return (T)GetComponent(typeof(T));
	}

	public T[] GetComponents<T> () where T : Component {
		return components.OfType<T>().ToArray();
	}

	public void SendMessage (string methodName, object value = null) {
		foreach (var c in components.ToArray())
			c.Call(methodName, value);
	}

	public static GameObject Find (string name) {
		return scene.FirstOrDefault(g => g.activeSelf && g.name == name);
	}

	public static GameObject[] FindGameObjectsWithTag (string tag) {
		return scene.Where(g => g.activeSelf && g.tag == tag).ToArray();
	}
}

public class Component : Object {
	public GameObject gameObject;
	internal bool started;
	internal List<IEnumerator> routines = new List<IEnumerator>();

	public Transform transform { get { return gameObject.transform; } }

	// Calls a script's message method, private ones too; an exception is logged, as Unity does.
	internal object Call (string method, object value = null) {
		var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		try {
			return m == null ? null : m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		} catch (TargetInvocationException e) {
			Debug.LogError(e.InnerException);
			return null;
		}
	}

	internal Component Copy () {
		var c = (Component)MemberwiseClone();
		c.started = false;
		c.routines = new List<IEnumerator>();
		return c;
	}
}

public class MonoBehaviour : Component {
	public void StartCoroutine (string methodName) {
		StartCoroutine((IEnumerator)Call(methodName));
	}

	// Runs to its first yield at once; Application.Frame resumes it.
	public void StartCoroutine (IEnumerator routine) {
		if (Step(routine))
			routines.Add(routine);
	}

	static bool Step (IEnumerator routine) {
		try {
			return routine.MoveNext();
		} catch (Exception e) {
			Debug.LogError(e);
			return false;
		}
	}

	internal void Resume () {
		foreach (var r in routines.ToArray()) {
			var wait = r.Current as WaitForSeconds;
			var www = r.Current as WWW;
			if ((wait == null || Time.time >= wait.until) && (www == null || www.isDone) && !Step(r))
				routines.Remove(r);
		}
	}
}

public class WaitForSeconds {
	internal float until;

	public WaitForSeconds (float seconds) {
		until = Time.time + seconds;
	}
}

public static class Time {
	public static float time;
}

public enum RuntimePlatform { Android, IPhonePlayer }

public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

public static class Application {
	public static int loadedLevel;
	public static bool isPlaying = true;
	public static RuntimePlatform platform;
	public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	public static Action<int> levelBuilder;
	static int pending = -1;

	// Done at the start of the next frame.
	public static void LoadLevel (int index) {
		pending = index;
	}

	public static void Quit () {
		isPlaying = false;
	}

	// The host's frame loop: a level load, the pointer's messages, Start, Update, then the coroutines.
	public static void Frame (float deltaTime) {
		if (pending >= 0) {
			foreach (var g in GameObject.scene.Where(g => !g.keep).ToArray()) {
				g.SetActive(false);
				GameObject.scene.Remove(g);
			}
			loadedLevel = pending;
			pending = -1;
			levelBuilder(loadedLevel);
		}
		Time.time += deltaTime;
		if (Input.target != null && Input.touchCount > 0)
			Input.target.SendMessage(Input.fingers == 0 ? "OnMouseDown" : "OnMouseDrag");
		Input.fingers = Input.touchCount;
		var behaviours = GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();
		foreach (var b in behaviours.Where(b => !b.started)) {
			b.started = true;
			b.Call("Start");
		}
		foreach (var b in behaviours.Where(b => b.gameObject.activeSelf))
			b.Call("Update");
		foreach (var b in behaviours.Where(b => b.gameObject.activeSelf))
			b.Resume();
		Input.keyDown = KeyCode.None;
	}
}

public enum KeyCode { None, Escape }

public static class Input {
	public static Vector3 mousePosition;
	public static int touchCount;
	// The object under the pointer: there is no raycaster, the host names it.
	public static GameObject target;
	// Set by the host for one frame.
	public static KeyCode keyDown;
	internal static int fingers;

	public static bool GetKeyDown (KeyCode key) {
		return key == keyDown;
	}
}

public static class PlayerPrefs {
	static Dictionary<string, int> ints = new Dictionary<string, int>();

	public static int GetInt (string key) {
		int value;
		ints.TryGetValue(key, out value);
		return value;
	}

	public static void SetInt (string key, int value) {
		ints[key] = value;
	}

	public static void DeleteAll () {
		ints.Clear();
	}
}

public static class Debug {
	public static void Log (object message) {
		Console.WriteLine(message);
	}

	public static void LogError (object message) {
		Console.WriteLine("Error: " + message);
	}
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute {
	public Type type;

	public RequireComponent (Type type) {
		this.type = type;
	}
}

public class MeshCollider : Component { }

// Looks straight down from its position: a screen point is an offset in x and z.
public class Camera : Component {
	public static Camera main {
		get { return GameObject.scene.Where(g => g.activeSelf).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
	}

	public Ray ScreenPointToRay (Vector3 position) {
		return new Ray(transform.position + new Vector3(position.x, 0, position.y), new Vector3(0, -1, 0));
	}
}
