// Stand-in for the Unity engine (objects, scripts, coroutines and the frame loop): Unity can't run
// here, so this does the engine's part in plain C#, with only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) {
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = new GameObject (original.name + "(Clone)");
			copy.tag = original.tag;
			copy.transform.position = position;
			return copy;
		}

		public static void Destroy (Object o) {
			GameObject go = o as GameObject;
			if (go != null) {
				go.SetActive (false);
				foreach (Component c in go.components) c.destroyed = true;
			}
			o.destroyed = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Arrays the script leaves null start empty, as the inspector would give them.
		/// </summary>
		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			foreach (FieldInfo f in typeof (T).GetFields ())
				if (f.FieldType.IsArray && f.GetValue (c) == null) f.SetValue (c, Array.CreateInstance (f.FieldType.GetElementType (), 0));
			components.Add (c);
			Behaviour b = c as Behaviour;
			if (b != null) {
				Engine.behaviours.Add (b);
				if (activeInHierarchy) Engine.Call (b, "OnEnable");
			}
			return c;
		}

		public T GetComponent<T> () {
			foreach (Component c in components) if (c is T && !c.destroyed) return (T) (object) c;
			return default (T);
		}

		public bool CompareTag (string tag) { return this.tag == tag; }

		/// <summary>
		/// Activating runs the scripts' OnEnable; deactivating stops the coroutines of every script
		/// that is no longer active in the hierarchy.
		/// </summary>
		public void SetActive (bool value) {
			if (active == value) return;
			active = value;
			foreach (Behaviour b in Engine.behaviours.ToArray ()) {
				if (value && b.gameObject == this && b.enabled) Engine.Call (b, "OnEnable");
				MonoBehaviour mb = b as MonoBehaviour;
				if (!value && mb != null && !mb.gameObject.activeInHierarchy) mb.routines.Clear ();
			}
		}

		/// <summary>
		/// Calls the method, whatever its access, on each script of this object.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour) Engine.Call ((Behaviour) c, methodName, value);
		}

		public static GameObject Find (string name) {
			return Engine.objects.Find (o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.objects.Find (o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal readonly List<Coroutine> routines = new List<Coroutine> ();

		public Coroutine StartCoroutine (IEnumerator routine) { return Run (routine, null); }

		public Coroutine StartCoroutine (string methodName) { return StartCoroutine (methodName, null); }

		/// <summary>
		/// Finds the coroutine method by name and converts the value to its parameter's type.
		/// </summary>
		public Coroutine StartCoroutine (string methodName, object value) {
			MethodInfo m = Engine.Method (this, methodName);
			object[] args = m.GetParameters ().Select (p => Convert.ChangeType (value, p.ParameterType)).ToArray ();
			return Run ((IEnumerator) m.Invoke (this, args), methodName);
		}

		/// <summary>
		/// Stops that very enumerator only: a fresh one stops nothing.
		/// </summary>
		public void StopCoroutine (IEnumerator routine) { routines.RemoveAll (r => r.body == routine); }

		/// <summary>
		/// Stops the coroutines started by this name.
		/// </summary>
		public void StopCoroutine (string methodName) { routines.RemoveAll (r => r.name == methodName); }

		public void Invoke (string methodName, float time) { Run (Later (methodName, time), null); }

		IEnumerator Later (string methodName, float time) {
			yield return new WaitForSeconds (time);
			Engine.Call (this, methodName);
		}

		Coroutine Run (IEnumerator body, string name) {
			Coroutine r = new Coroutine { owner = this, body = body, name = name };
			routines.Add (r);
			r.Step ();
			return r;
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal string name;
		internal float wakeAt;
		internal int frame;

		internal void Step () {
			if (!body.MoveNext ()) {
				owner.routines.Remove (this);
				return;
			}
			WaitForSeconds wait = body.Current as WaitForSeconds;
			wakeAt = Time.time + (wait != null ? wait.seconds : 0);
			frame = Engine.frame;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// The engine's frame loop, called by the program that plays the engine's part.
	/// </summary>
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour> ();
		static readonly HashSet<Behaviour> started = new HashSet<Behaviour> ();
		internal static int frame;

		/// <summary>
		/// Empties the scene and restarts the clock, as loading a new scene does.
		/// </summary>
		public static void Reset () {
			objects.Clear ();
			behaviours.Clear ();
			started.Clear ();
			frame = 0;
			Time.time = 0;
			Time.timeScale = 1;
		}

		/// <summary>
		/// One frame: Start where due, FixedUpdate, Update, then the coroutines and Invokes due.
		/// </summary>
		public static void Step (float seconds) {
			frame++;
			Time.deltaTime = seconds;
			Time.time += seconds * Time.timeScale;
			foreach (Behaviour b in Live ()) if (started.Add (b)) Call (b, "Start");
			foreach (Behaviour b in Live ()) Call (b, "FixedUpdate");
			foreach (Behaviour b in Live ()) Call (b, "Update");
			foreach (MonoBehaviour mb in behaviours.OfType<MonoBehaviour> ().ToArray ())
				foreach (Coroutine r in mb.routines.ToArray ())
					if (mb.routines.Contains (r) && r.frame < frame && Time.time >= r.wakeAt) r.Step ();
		}

		/// <summary>
		/// Runs frames of a fiftieth of a second for the given time.
		/// </summary>
		public static void Run (float seconds) {
			for (float t = 0; t < seconds - 0.001f; t += 0.02f) Step (0.02f);
		}

		static IEnumerable<Behaviour> Live () {
			return behaviours.ToArray ().Where (b => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy);
		}

		internal static MethodInfo Method (object target, string name) {
			return target.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		internal static void Call (Behaviour b, string name, params object[] args) {
			MethodInfo m = Method (b, name);
			if (m != null) m.Invoke (b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}
}
