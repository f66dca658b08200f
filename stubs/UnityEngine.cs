// Stand-in for the Unity engine, which is not on these machines: only the API that the scripts
// call, with Unity's names and meaning, and EngineLoop, the host's frame loop. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class HideInInspector : Attribute {}
public class SerializeField : Attribute {}

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
	public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
	public static Vector3 MoveTowards (Vector3 current, Vector3 target, float max_delta) {
		float left = Distance(current, target);
		return left <= max_delta ? target : current + (target - current) * (max_delta / left);
	}
	public override string ToString () => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
}

public struct Quaternion {
	public Vector3 eulerAngles;
	public static Quaternion identity => new Quaternion();
}

public struct Ray {
	public Vector3 direction;
}

public static class Time {
	// deltaTime is the frame's seconds times timeScale; time adds up deltaTime.
	public static float deltaTime, time, timeScale = 1f;
}

public static class Random {
	static System.Random dice = new System.Random(0);
	public static void InitState (int seed) { dice = new System.Random(seed); }
	public static int Range (int min, int max) => max > min ? min + dice.Next(max - min) : min;
	public static float Range (float min, float max) => min + (float)dice.NextDouble() * (max - min);
	public static float RandomRange (float min, float max) => Range(min, max);
}

public class Object {
	public string name;
	internal bool destroyed;
	public static implicit operator bool (Object o) => (object)o != null && !o.destroyed;
	public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) => original.copy(position, rotation);
	public static void Destroy (Object obj, float t = 0f) {
		// Without a delay this stub destroys at once, so the object tests as false right after the
		// call; Unity waits until the current Update loop ends.
		if (t > 0f) EngineLoop.later(t, obj, () => obj.destroy());
		else obj.destroy();
	}
	internal virtual void destroy () { destroyed = true; }
}

public class GameObject : Object {
	public string tag = "Untagged";
	public readonly Transform transform;
	internal readonly List<Component> components = new List<Component>();
	public bool activeSelf { get; private set; } = true;

	public GameObject (string name = "GameObject") {
		this.name = name;
		transform = new Transform { gameObject = this };
		components.Add(transform);
		EngineLoop.objects.Add(this);
	}

	public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
	/// <summary>
	/// Only sets the flag; Unity also sends OnEnable or OnDisable to the components, and Awake on
	/// first activation.
	/// </summary>
	public void SetActive (bool value) { activeSelf = value; }

	public T AddComponent<T> () where T : Component, new() {
		T c = new T { gameObject = this };
		components.Add(c);
		// Awake runs at once even on an inactive object and no OnEnable follows, unlike Unity,
		// which defers Awake until the object is active and then sends OnEnable.
		c.send("Awake", null);
		return c;
	}

	public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();
	public T GetComponentInChildren<T> () => GetComponentsInChildren<T>().FirstOrDefault();
	public T[] GetComponentsInChildren<T> () {
		List<T> found = components.OfType<T>().ToList();
		foreach (Transform child in transform.children)
			if (child.gameObject.activeSelf) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
		return found.ToArray();
	}

	/// <summary>
	/// Messages are sent even to inactive objects, which Unity skips; a missing receiver is printed
	/// to standard error rather than logged as a Unity error.
	/// </summary>
	public void SendMessage (string method_name, object value = null) {
		bool received = false;
		foreach (Component c in components.ToList())
			received |= c.send(method_name, value);
		if (!received) Console.Error.WriteLine("SendMessage " + method_name + " has no receiver!");
	}

	public static GameObject FindGameObjectWithTag (string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
	public static GameObject[] FindGameObjectsWithTag (string tag) => EngineLoop.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

	internal GameObject copy (Vector3 position, Quaternion rotation) {
		GameObject made = new GameObject(name + "(Clone)") { tag = tag };
		made.transform.position = position;
		made.transform.rotation = rotation;
		// Children are not copied and component fields are copied shallowly, so references to the
		// original's own objects keep pointing at the original, unlike Unity's Instantiate.
		foreach (Component c in components.Where(c => !(c is Transform))) {
			Component k = c.copy();
			k.gameObject = made;
			made.components.Add(k);
		}
		foreach (Component c in made.components.ToList()) c.send("Awake", null);
		return made;
	}

	internal override void destroy () {
		if (destroyed) return;
		destroyed = true;
		EngineLoop.objects.Remove(this);
		EngineLoop.routines.RemoveAll(r => r.owner.gameObject == this);
		foreach (Component c in components) { c.destroyed = true; c.send("OnDestroy", null); }
		foreach (Transform child in transform.children.ToList()) child.gameObject.destroy();
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public string tag { get => gameObject.tag; set => gameObject.tag = value; }
	public T GetComponent<T> () => gameObject.GetComponent<T>();
	public T GetComponentInChildren<T> () => gameObject.GetComponentInChildren<T>();
	public T[] GetComponentsInChildren<T> () => gameObject.GetComponentsInChildren<T>();
	public bool CompareTag (string tag) => gameObject.tag == tag;
	public void SendMessage (string method_name, object value = null) => gameObject.SendMessage(method_name, value);

	internal Component copy () => (Component)MemberwiseClone();

	// Calls this component's method of that name, public or not, with the value or no parameter.
	internal bool send (string method_name, object value) {
		foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
			ParameterInfo[] p = m.GetParameters();
			if (m.Name != method_name || p.Length > 1 || (p.Length == 1 && !p[0].ParameterType.IsInstanceOfType(value))) continue;
			m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, p.Length == 0 ? null : new[] { value }, null);
			return true;
		}
		return false;
	}
}

public class Transform : Component {
	Vector3 local;
	Transform parent_is;
	internal readonly List<Transform> children = new List<Transform>();
	public Quaternion rotation;

	// Children follow their parent's position (rotation is not passed on).
	public Vector3 position {
		get => parent_is == null ? local : parent_is.position + local;
		set => local = parent_is == null ? value : value - parent_is.position;
	}
	public Transform parent {
		get => parent_is;
		set { Vector3 p = position; parent_is?.children.Remove(this); parent_is = value; value?.children.Add(this); position = p; }
	}
	public Transform root => parent_is == null ? this : parent_is.root;

	public void LookAt (Transform target) { LookAt(target.position); }
	public void LookAt (Vector3 point) {
		Vector3 d = point - position;
		float flat = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
		// Angles come from atan2 in the range -180 to 180, while Unity reports eulerAngles from 0
		// to 360.
		rotation.eulerAngles = new Vector3(-degrees(d.y, flat), degrees(d.x, d.z), 0f);
	}
	public void Rotate (float x, float y, float z) { rotation.eulerAngles += new Vector3(x, y, z); }
	static float degrees (float y, float x) => (float)(Math.Atan2(y, x) * 180.0 / Math.PI);
}

public class Behaviour : Component {
	bool enabled_is = true;
	public bool enabled {
		get => enabled_is;
		set {
			if (value == enabled_is) return;
			enabled_is = value;
			if (gameObject.activeInHierarchy) send(value ? "OnEnable" : "OnDisable", null);
		}
	}
	public bool isActiveAndEnabled => enabled_is && gameObject.activeInHierarchy;
}

public class MonoBehaviour : Behaviour {
	internal bool started;
	public void StartCoroutine (IEnumerator routine) { EngineLoop.start(this, routine); }
	public void StartCoroutine (string method_name) {
		StartCoroutine((IEnumerator)GetType().GetMethod(method_name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
	}
	public void StopAllCoroutines () { EngineLoop.routines.RemoveAll(r => r.owner == this); }
	public void Invoke (string method_name, float time) { EngineLoop.later(time, this, () => send(method_name, null)); }
}

public class WaitForSeconds {
	internal readonly float seconds;
	public WaitForSeconds (float seconds) { this.seconds = seconds; }
}

public class Camera : Behaviour {
	public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
}

public class Rigidbody : Component {
	public bool useGravity;
}

public class Collider : Component {}

public class Collision {
	public Collider collider;
}

public class Animation : Behaviour {
	public bool isPlaying;
	/// <summary>
	/// isPlaying stays true once set, while Unity clears it when the clip ends.
	/// </summary>
	public bool Play () => isPlaying = true;
}

public class AudioClip : Object {}

public class AudioSource : Behaviour {
	public readonly List<AudioClip> played = new List<AudioClip>();
	public void PlayOneShot (AudioClip clip) { played.Add(clip); }
}

// The controller asset is not written: the host moves the animator into a state with Play.
public class Animator : Behaviour {
	readonly Dictionary<string, float> values = new Dictionary<string, float>();
	string state = "";
	public void SetBool (string name, bool value) { values[name] = value ? 1f : 0f; }
	public bool GetBool (string name) => GetFloat(name) != 0f;
	public void SetFloat (string name, float value) { values[name] = value; }
	public float GetFloat (string name) => values.TryGetValue(name, out float v) ? v : 0f;
	public void Play (string state_name) { state = state_name; }
	public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer) => new AnimatorStateInfo(state);
}

public struct AnimatorStateInfo {
	readonly string state;
	internal AnimatorStateInfo (string state) { this.state = state; }
	public bool IsName (string name) => state == name;
}

// The engine's part, not Unity API: Frame runs one frame, Clear empties the scene.
public static class EngineLoop {
	internal class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float wake; }
	internal static readonly List<GameObject> objects = new List<GameObject>();
	internal static readonly List<Routine> routines = new List<Routine>();
	static readonly List<(float time, Object owner, Action act)> timers = new List<(float, Object, Action)>();
	static int frame_count;

	// A prefab is an asset: it is copied by Instantiate but is not in the scene.
	public static GameObject Prefab (string name) {
		GameObject prefab = new GameObject(name);
		objects.Remove(prefab);
		return prefab;
	}

	public static void Clear () {
		objects.Clear(); routines.Clear(); timers.Clear();
		Time.time = 0f; Time.timeScale = 1f; frame_count = 0;
	}

	public static void Frame (float seconds) {
		frame_count++;
		Time.deltaTime = seconds * Time.timeScale;
		Time.time += Time.deltaTime;
		List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		foreach (MonoBehaviour b in live.Where(b => !b.started && b.isActiveAndEnabled)) { b.started = true; b.send("Start", null); }
		foreach (MonoBehaviour b in live.Where(b => b.started && b.isActiveAndEnabled)) b.send("Update", null);
		foreach (Routine r in routines.ToList())
			if (routines.Contains(r) && r.owner.gameObject.activeInHierarchy && r.frame < frame_count && Time.time >= r.wake) step(r);
		foreach (var t in timers.Where(t => Time.time >= t.time).ToList()) {
			timers.Remove(t);
			if (t.owner) t.act();
		}
	}

	internal static void later (float seconds, Object owner, Action act) { timers.Add((Time.time + seconds, owner, act)); }

	internal static void start (MonoBehaviour owner, IEnumerator body) {
		Routine r = new Routine { owner = owner, body = body };
		routines.Add(r);
		step(r);
	}

	static void step (Routine r) {
		if (!r.body.MoveNext()) { routines.Remove(r); return; }
		r.frame = frame_count;
		// Any yielded value other than WaitForSeconds waits one frame; a yielded nested routine is
		// not run, whereas Unity waits for it to finish.
		r.wake = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
	}
}

}

namespace UnityEngine.AI {
public class NavMeshAgent : Behaviour {
	public bool isStopped;
}
}

namespace UnityEngine.UI {
public class Text : Behaviour {
	public string text;
}
}
