// Stand-in for the Unity engine, not Unity's code: a plain scene with its frames, coroutines and
// messages, audio and animation bookkeeping and the math types, only the members that the scripts,
// the example and the tests call. Engine, the stand-in's own class, plays the engine's frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public string name;
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public AudioSource audio { get { return gameObject.audio; } }
	public Animation animation { get { return gameObject.animation; } }
	public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
}

public class Behaviour : Component {
	bool on = true;
	public bool enabled {
		get { return on; }
		set {
			if (on == value) return;
			on = value;
			if (gameObject.active) Engine.Toggle(this, value);
		}
	}
}

public class MonoBehaviour : Behaviour {
	internal bool awake, started;

	public void StartCoroutine(IEnumerator routine) { Engine.Start(this, routine, null); }
	public void StartCoroutine(string methodName) {
		Engine.Start(this, (IEnumerator)Engine.Method(this, methodName).Invoke(this, null), methodName);
	}
	public void StopCoroutine(string methodName) {
		foreach (Routine r in Engine.routines)
			if (r.owner == this && r.name == methodName) r.done = true;
	}
}

public class AddComponentMenu : Attribute {
	public AddComponentMenu(string menuName) {}
}

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public class GameObject : Object {
	public string tag = "Untagged";
	public Transform transform;
	internal List<Component> components = new List<Component>();
	bool on = true;

	public GameObject(string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.objects.Add(this);
	}

	public T AddComponent<T>() where T : Component, new() {
		T component = new T();
		component.gameObject = this;
		components.Add(component);
		// Awake and OnEnable wait for the next Engine.Frame here; Unity's AddComponent runs them
		// at once on an active object.
		if (component is MonoBehaviour) Engine.pending.Add(component as MonoBehaviour);
		return component;
	}

	public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	public Animation animation { get { return GetComponent<Animation>(); } }

	// Only this object's own state: a child runs by its own flag.
	public bool active {
		get { return on; }
		set {
			if (on == value) return;
			on = value;
			foreach (Behaviour b in components.OfType<Behaviour>().ToList())
				if (b.enabled) Engine.Toggle(b, value);
			if (!value)
				foreach (Routine r in Engine.routines)
					if (r.owner.gameObject == this) r.done = true;
		}
	}

	public void SetActiveRecursively(bool state) {
		active = state;
		foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
	}

	public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
	/// <summary>
	/// With RequireReceiver and no receiver this throws MissingMethodException; Unity only logs an
	/// error.
	/// </summary>
	public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
		bool received = false;
		foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
			received |= Engine.Call(m, methodName, value);
		if (!received && options == SendMessageOptions.RequireReceiver)
			throw new MissingMethodException(name, methodName);
	}

	public void BroadcastMessage(string methodName, SendMessageOptions options) {
		SendMessage(methodName, options);
		foreach (Transform child in transform.children) child.gameObject.BroadcastMessage(methodName, options);
	}

	/// <summary>
	/// A tag that is not defined gives null here, unlike Unity, which throws.
	/// </summary>
	public static GameObject FindWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.active && o.tag == tag); }
	public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
}

// Positions and rotations are the object's own: they don't follow the parent.
public class Transform : Component {
	public Vector3 position;
	public Vector3 localEulerAngles;
	internal List<Transform> children = new List<Transform>();
	Transform up;

	public Quaternion rotation { get { return Quaternion.Euler(localEulerAngles); } }
	public Transform parent {
		get { return up; }
		// Setting null throws here, while Unity detaches the transform; a former parent also keeps
		// this one in its children.
		set { up = value; value.children.Add(this); }
	}
}

public class Camera : Behaviour {
	public static Camera mainCamera { get { return GameObject.FindWithTag("MainCamera").GetComponent<Camera>(); } }
}

public class AudioClip : Object {
	public float length;
	public AudioClip(string name, float length) { this.name = name; this.length = length; }
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public bool loop;
	public List<AudioClip> oneShots = new List<AudioClip>();	// the stand-in's own: what PlayOneShot played
	float end;

	public bool isPlaying { get { return Time.time < end; } }
	public void Play() { end = loop ? float.MaxValue : Time.time + clip.length; }
	public void Stop() { end = 0; }
	public void PlayOneShot(AudioClip clip) {
		oneShots.Add(clip);
		end = Mathf.Max(end, Time.time + clip.length);
	}
}

public enum WrapMode { Loop, PingPong }

public class AnimationState {
	public int layer;
	public WrapMode wrapMode;
	internal bool playing;
}

// Clips don't end by themselves: a clip plays until another of its layer or a Stop replaces it.
public class Animation : Behaviour {
	public WrapMode wrapMode;
	Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

	public AnimationState this[string name] {
		get {
			// An unknown name makes a new state here; Unity's indexer gives null for a clip the
			// component lacks.
			if (!states.ContainsKey(name)) states[name] = new AnimationState();
			return states[name];
		}
	}
	public void Play(string name) {
		AnimationState state = this[name];
		foreach (AnimationState s in states.Values)
			if (s.layer == state.layer) s.playing = false;
		state.playing = true;
	}
	/// <summary>
	/// Switches at once, ignoring fadeLength; Unity blends over fadeLength seconds.
	/// </summary>
	public void CrossFade(string name, float fadeLength) { Play(name); }
	public void Stop(string name = null) {
		foreach (KeyValuePair<string, AnimationState> s in states)
			if (name == null || s.Key == name) s.Value.playing = false;
	}
	public bool IsPlaying(string name) { return this[name].playing; }
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class WaitForEndOfFrame {}

public static class Time {
	/// <summary>
	/// Writable fields here; in Unity both are read-only and advanced by the engine.
	/// </summary>
	public static float deltaTime, time;
}

public static class Input {
	public static bool multiTouchEnabled;
}

public static class Random {
	static System.Random generator = new System.Random(0);
	public static int seed { set { generator = new System.Random(value); } }
	public static int Range(int min, int max) { return generator.Next(min, max); }
	public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
}

public static class PlayerPrefs {
	/// <summary>
	/// Only ints, kept in memory and emptied by Engine.Clear; Unity's PlayerPrefs also hold floats
	/// and strings and persist between runs.
	/// </summary>
	internal static Dictionary<string, int> ints = new Dictionary<string, int>();
	public static int GetInt(string key, int defaultValue = 0) {
		int value;
		return ints.TryGetValue(key, out value) ? value : defaultValue;
	}
	public static void SetInt(string key, int value) { ints[key] = value; }
}

public static class Debug {
	public static void Log(object message) { Console.WriteLine(message); }
}

public static class Mathf {
	public static float Min(float a, float b) { return Math.Min(a, b); }
	public static float Max(float a, float b) { return Math.Max(a, b); }
	public static float Abs(float f) { return Math.Abs(f); }
	public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
	public static int Clamp(int value, int min, int max) { return Math.Clamp(value, min, max); }
	/// <summary>
	/// Math.Clamp throws when min exceeds max; Unity's Mathf.Clamp never throws.
	/// </summary>
	public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
	public static float Clamp01(float value) { return Math.Clamp(value, 0, 1); }
	public static int FloorToInt(float f) { return (int)Math.Floor(f); }
}

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero { get { return new Vector2(0, 0); } }
	public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public float sqrMagnitude { get { return x * x + y * y + z * z; } }
	public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	/// <summary>
	/// Exact comparison; Unity's == counts vectors a tiny distance apart as equal.
	/// </summary>
	public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
	public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
	public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
}

public struct Quaternion {
	public float x, y, z, w;

	// Degrees, turned about z, then x, then y.
	public static Quaternion Euler(Vector3 euler) {
		double d = Math.PI / 360;
		float cx = (float)Math.Cos(euler.x * d), sx = (float)Math.Sin(euler.x * d);
		float cy = (float)Math.Cos(euler.y * d), sy = (float)Math.Sin(euler.y * d);
		float cz = (float)Math.Cos(euler.z * d), sz = (float)Math.Sin(euler.z * d);
		return new Quaternion {
			x = sx * cy * cz + cx * sy * sz, y = cx * sy * cz - sx * cy * sz,
			z = cx * cy * sz - sx * sy * cz, w = cx * cy * cz + sx * sy * sz };
	}

	public static Vector3 operator *(Quaternion q, Vector3 v) {
		float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
		return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
	}
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color red { get { return new Color(1, 0, 0); } }
	public override string ToString() { return string.Format("RGBA({0:F1}, {1:F1}, {2:F1}, {3:F1})", r, g, b, a); }
}

class Routine {
	public MonoBehaviour owner;
	public string name;
	public IEnumerator body;
	public int frame;
	public float until;
	public bool endOfFrame, done;
}

// The stand-in's own: plays the engine's frames over the scene built in code.
public static class Engine {
	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<MonoBehaviour> pending = new List<MonoBehaviour>();
	internal static List<Routine> routines = new List<Routine>();
	static int frame;

	// Empties the scene and its saved settings, and starts the clock and the dice again.
	public static void Clear() {
		objects.Clear();
		pending.Clear();
		routines.Clear();
		PlayerPrefs.ints.Clear();
		Time.time = frame = 0;
		Random.seed = 0;
		Input.multiTouchEnabled = false;
		MogaManager.isMogaConnected = false;
	}

	public static void Run(float seconds, float deltaTime) {
		for (int i = (int)Math.Round(seconds / deltaTime); i > 0; i--) Frame(deltaTime);
	}

	// Components added since the last frame wake first (Awake, then OnEnable), then Start comes
	// before each one's first Update, then the coroutines go on, those at the frame's end last.
	public static void Frame(float deltaTime) {
		frame++;
		Time.deltaTime = deltaTime;
		Time.time += deltaTime;
		List<MonoBehaviour> woken = pending.ToList();
		pending.Clear();
		foreach (MonoBehaviour m in woken) {
			m.awake = true;
			// Awake runs here even on an inactive object; Unity holds Awake back until the object
			// is first active.
			Call(m, "Awake");
			if (m.enabled && m.gameObject.active) Call(m, "OnEnable");
		}
		List<MonoBehaviour> scene = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(m => m.awake).ToList();
		foreach (MonoBehaviour m in scene)
			if (!m.started && m.enabled && m.gameObject.active) {
				m.started = true;
				Call(m, "Start");
			}
		// No FixedUpdate or LateUpdate is ever called here, unlike Unity.
		foreach (MonoBehaviour m in scene)
			if (m.started && m.enabled && m.gameObject.active) Call(m, "Update");
		Resume(false);
		Resume(true);
	}

	static void Resume(bool endOfFrame) {
		foreach (Routine r in routines.ToList())
			if (!r.done && r.endOfFrame == endOfFrame && (endOfFrame || r.frame < frame && Time.time >= r.until)) Step(r);
		routines.RemoveAll(r => r.done);
	}

	static void Step(Routine r) {
		if (!r.body.MoveNext()) {
			r.done = true;
			return;
		}
		// Any other yielded value, a nested coroutine included, waits one frame here; Unity waits
		// for a nested coroutine to finish.
		WaitForSeconds wait = r.body.Current as WaitForSeconds;
		r.frame = frame;
		r.until = Time.time + (wait == null ? 0 : wait.seconds);
		r.endOfFrame = r.body.Current is WaitForEndOfFrame;
	}

	internal static void Start(MonoBehaviour owner, IEnumerator body, string name) {
		Routine r = new Routine { owner = owner, body = body, name = name };
		routines.Add(r);
		Step(r);
	}

	internal static void Toggle(Behaviour b, bool on) {
		MonoBehaviour m = b as MonoBehaviour;
		if (m != null && m.awake) Call(m, on ? "OnEnable" : "OnDisable");
	}

	internal static MethodInfo Method(object target, string name) {
		return target.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
	}

	// Calls the method of that name whatever its access, and runs it as a coroutine where it is one;
	// false where there is none.
	internal static bool Call(MonoBehaviour m, string name, object value = null) {
		MethodInfo method = Method(m, name);
		if (method == null) return false;
		object result = method.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { value });
		if (result is IEnumerator) m.StartCoroutine((IEnumerator)result);
		return true;
	}
}

}
