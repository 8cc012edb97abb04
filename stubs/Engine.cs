// Stand-in for the game engine (UnityEngine): not the engine, but a plain rewrite of the members that
// the game's scripts and the example host call, doing the simple real thing. Objects, components and
// their lifecycle live here; Engine holds the hooks a host needs (scenes, frames, reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }

		public static void Destroy (Object obj) { Destroy(obj, 0); }
		public static void Destroy (Object obj, float t) { Engine.destroyAt.Add(Tuple.Create(obj, Time.time + t)); }
		public static void DestroyImmediate (Object obj) { Engine.Kill(obj); }
		public static void DontDestroyOnLoad (Object obj) { Engine.kept.Add(obj is Component ? ((Component)obj).gameObject : (GameObject)obj); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// The cast allows only a GameObject here. Unity also accepts a component, clones its
			// object and returns the copy of that component. The clone keeps the original name,
			// where Unity adds "(Clone)".
			GameObject go = Engine.Clone((GameObject)original, null);
			go.transform.position = position;
			go.transform.rotation = rotation;
			Engine.Awaken();
			return go;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject (string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Engine.objects.Add(this);
		}

		/// <summary>
		/// The name is matched whole against the scene list. Unity reads a name with slashes as a
		/// hierarchy path.
		/// </summary>
		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault(o => o.name == name); }

		public Component AddComponent (string className)
		{
			Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className) ?? a.GetType("UnityEngine." + className)).FirstOrDefault(x => x != null && x.IsSubclassOf(typeof(Component)));
			return t == null ? null : AddComponent(t);
		}

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			// Outside a frame, as while a scene is built or between host commands, Awake waits for
			// the next Awaken. Unity calls Awake inside AddComponent.
			if (Engine.inFrame) Engine.Awaken();
			return c;
		}

		public Component GetComponent (Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent (string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }
		public Component[] GetComponents (Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }
		public Component[] GetComponentsInChildren (Type type)
		{
			return GetComponents(type).Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren(type))).ToArray();
		}
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		// Delivers a message to every component that has the method; an exception in one is logged.
		public void SendMessage (string methodName, object value)
		{
			// A message that no component handles is ignored silently. By default, Unity logs an
			// error that the message has no receiver.
			foreach (Component c in components.ToArray())
				Engine.Call(c, methodName, value);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		// As in the engine, a destroyed component can't be used any more.
		public GameObject gameObject
		{
			// Unity throws a MissingReferenceException here, not a NullReferenceException.
			get { if (destroyed) throw new NullReferenceException("The " + GetType().Name + " has been destroyed"); return owner; }
			internal set { owner = value; }
		}
		internal bool awoken, started;
		public bool enabled { get; set; } = true;

		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Component GetComponent (Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent (string type) { return gameObject.GetComponent(type); }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public Component[] GetComponentsInChildren (Type type) { return gameObject.GetComponentsInChildren(type); }
		internal Component Copy () { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component
	{
		Transform up_;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return up_; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (up_ != null) up_.children.Remove(this);
				up_ = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		/// <summary>
		/// This Transform has no scale, so positions ignore it. Unity's world position includes the
		/// parents' scale.
		/// </summary>
		public Vector3 position
		{
			get { return up_ == null ? localPosition : up_.position + up_.rotation * localPosition; }
			set { localPosition = up_ == null ? value : Quaternion.Inverse(up_.rotation) * (value - up_.position); }
		}

		public Quaternion rotation
		{
			get { return up_ == null ? localRotation : up_.rotation * localRotation; }
			set { localRotation = up_ == null ? value : Quaternion.Inverse(up_.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }
		public Vector3 InverseTransformPoint (Vector3 point) { return Quaternion.Inverse(rotation) * (point - position); }
		public void Rotate (float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void Translate (float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
		public void LookAt (Transform target) { LookAt(target.position); }
		public void LookAt (Vector3 point) { rotation = Quaternion.LookRotation(point - position); }
		/// <summary>
		/// Only direct children are matched, by whole name. Unity's Transform.Find also follows
		/// paths with slashes.
		/// </summary>
		public Transform Find (string name) { return children.FirstOrDefault(t => t.gameObject.name == name); }
	}

	public class MonoBehaviour : Component
	{
		public void Invoke (string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		// Runs to the first yield now; the rest resumes after Update, next frame or after a WaitForSeconds.
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Routine r = new Engine.Routine { owner = this, body = routine };
			if (Engine.Resume(r)) Engine.routines.Add(r);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent (Type type) { this.type = type; }
	}
	public class ExecuteInEditMode : Attribute {}
	public class HideInInspector : Attribute {}

	/// <summary>
	/// The host's side: scene builders by level index, one frame at a time, a reset between runs.
	/// </summary>
	public static class Engine
	{
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static int frame;
		internal static bool inFrame;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static List<Tuple<Object, float>> destroyAt = new List<Tuple<Object, float>>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Routine> routines = new List<Routine>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal class Invocation { public MonoBehaviour owner; public string method; public float due, rate; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float wake; public int frame; }

		public static void Reset ()
		{
			foreach (GameObject o in objects.ToArray()) Kill(o);
			kept.Clear(); destroyAt.Clear(); invokes.Clear(); routines.Clear(); Physics.touching.Clear();
			Application.levelToLoad = -1;
			Application.quit = false;
			Application.evals.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Random.seed = 1;
			frame = 0;
			Input.Clear();
		}

		// Destroys all but the kept objects and builds the scene; Awake follows once it is all there.
		public static void Load (int level)
		{
			foreach (GameObject o in objects.ToArray())
				if (o.transform.parent == null && !kept.Contains(o)) Kill(o);
			Application.levelToLoad = -1;
			bool was = inFrame;
			inFrame = false;
			scenes[level]();
			Awaken();
			inFrame = was;
		}

		// A prefab: an object out of the scene, woken and run only as a clone.
		public static GameObject Prefab (GameObject go)
		{
			foreach (Transform t in go.GetComponentsInChildren(typeof(Transform))) objects.Remove(t.gameObject);
			return go;
		}

		public static void Step ()
		{
			inFrame = true;
			frame++;
			Awaken();
			// Every frame lasts a fixed sixtieth of a second times timeScale. In Unity, deltaTime
			// is the measured frame time.
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			foreach (Component c in Live())
				if (!c.started && c.enabled) { c.started = true; Call(c, "Start"); }
			Physics.Step(Time.deltaTime);
			foreach (Component c in Live()) if (c.enabled) Call(c, "Update");
			foreach (Invocation i in invokes.ToArray())
			{
				if (!i.owner) { invokes.Remove(i); continue; }
				if (Time.time < i.due) continue;
				if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
				Call(i.owner, i.method);
			}
			foreach (Routine r in routines.ToArray())
				if (!r.owner || r.frame < frame && Time.time >= r.wake && !Resume(r)) routines.Remove(r);
			foreach (Component c in Live()) if (c.enabled) Call(c, "LateUpdate");
			GUI.drawn.Clear();
			foreach (Component c in Live()) if (c.enabled) Call(c, "OnGUI");
			foreach (Tuple<Object, float> d in destroyAt.ToArray())
				if (Time.time >= d.Item2) { destroyAt.Remove(d); Kill(d.Item1); }
			Input.EndFrame();
			inFrame = false;
			if (Application.levelToLoad >= 0) Load(Application.levelToLoad);
		}

		internal static bool Resume (Routine r)
		{
			r.frame = frame;
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Log(r.owner, e); return false; }
			WaitForSeconds w = r.body.Current as WaitForSeconds;
			r.wake = Time.time + (w == null ? 0 : w.seconds);
			return more;
		}

		internal static Component[] Live () { return objects.ToArray().SelectMany(o => o.components.ToArray()).ToArray(); }

		internal static void Awaken ()
		{
			Component c;
			while ((c = objects.SelectMany(o => o.components).FirstOrDefault(x => !x.awoken)) != null)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
		}

		internal static void Call (Component c, string method, params object[] args)
		{
			if (c.destroyed) return;
			string key = c.GetType().FullName + "." + method + args.Length;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if (m == null) return;
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Log(c, e.InnerException); }
		}

		static void Log (Component c, Exception e) { Debug.Log(e.GetType().Name + " in " + c.GetType().Name + ": " + e.Message); }

		internal static void Kill (Object obj)
		{
			if (obj == null || obj.destroyed) return;
			obj.destroyed = true;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				c.owner.components.Remove(c);
				return;
			}
			foreach (Transform t in go.transform.children.ToArray()) Kill(t.gameObject);
			foreach (Component c in go.components) c.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
			kept.Remove(go);
		}

		internal static GameObject Clone (GameObject original, Transform parent)
		{
			GameObject go = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components.Where(x => !(x is Transform)))
			{
				// Copy is a memberwise clone, so fields that point at objects inside the original
				// still point there. Unity's Instantiate remaps such references to the clone's own
				// parts.
				Component copy = c.Copy();
				copy.gameObject = go;
				copy.awoken = copy.started = false;
				go.components.Add(copy);
			}
			foreach (Transform t in original.transform.children) Clone(t.gameObject, go.transform);
			return go;
		}
	}
}
