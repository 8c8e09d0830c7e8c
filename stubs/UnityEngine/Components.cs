// Stand-in for Unity's built-in components and static services: Unity can't run here. Each does
// the plain part of its work that the game's scripts rely on; nothing is drawn, played or loaded.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> parameters = new Dictionary<string, bool> ();
		string state = "";

		public void SetBool (string name, bool value) { parameters [name] = value; }
		public bool GetBool (string name) { bool value; return parameters.TryGetValue (name, out value) && value; }

		/// <summary>
		/// A trigger reads true through GetBool until ResetTrigger.
		/// </summary>
		public void SetTrigger (string name) { parameters [name] = true; }
		public void ResetTrigger (string name) { parameters [name] = false; }

		public void Play (string stateName) { state = stateName; }
		public void CrossFade (string stateName, float transitionDuration) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) { return new AnimatorStateInfo (state); }
	}

	public struct AnimatorStateInfo {
		readonly string state;
		public AnimatorStateInfo (string state) { this.state = state; }
		public bool IsName (string name) { return state == name; }
	}

	/// <summary>
	/// With no navmesh, each frame it moves its object straight toward the destination at its speed
	/// and halts at stoppingDistance.
	/// </summary>
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public float stoppingDistance;
		public float remainingDistance;
		Vector3 target;
		bool hasTarget;

		public Vector3 destination {
			get { return target; }
			set { target = value; hasTarget = true; }
		}

		public bool SetDestination (Vector3 target) {
			destination = target;
			return true;
		}

		void Update () {
			if (!hasTarget) return;
			Vector3 way = target - transform.position;
			float d = way.magnitude, step = speed * Time.deltaTime;
			bool arrives = d - step <= stoppingDistance;
			if (arrives) step = d - stoppingDistance;
			if (step > 0) transform.position += way * (step / d);
			remainingDistance = arrives ? Mathf.Min (d, stoppingDistance) : d - step;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class CapsuleCollider : Collider { }

	public class MeshRenderer : Component {
		public bool enabled = true;
	}

	public class Collision {
		public readonly GameObject gameObject;
		public Collision (GameObject gameObject) { this.gameObject = gameObject; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		public void PlayOneShot (AudioClip clip) { isPlaying = true; }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		/// <summary>
		/// max is excluded; an empty range gives min.
		/// </summary>
		public static int Range (int min, int max) { return max <= min ? min : random.Next (min, max); }
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key, int defaultValue) { int value; return ints.TryGetValue (key, out value) ? value : defaultValue; }
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	/// <summary>
	/// Scene 0 is the main menu and scene n is level n; loading a scene only records it, and no
	/// address is opened.
	/// </summary>
	public static class Application {
		public static int loadedLevel;
		public static string loadedLevelName { get { return loadedLevel == 0 ? "MainMenu" : "Level" + loadedLevel; } }

		public static void LoadLevel (int index) {
			loadedLevel = index;
			Console.WriteLine ("LoadLevel " + index);
		}

		public static void OpenURL (string url) { Console.WriteLine ("OpenURL " + url); }
	}

	public static class Handheld {
		public static void Vibrate () { Console.WriteLine ("Vibrate"); }
	}
}
