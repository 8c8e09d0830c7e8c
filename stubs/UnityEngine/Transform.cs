// Stand-in for Unity's Transform and math types: Unity can't run here. A position is its parent's
// position plus the local one, and euler angles add up the same way.
using System;

namespace UnityEngine {

	/// <summary>
	/// Keeps local position, angles and scale and derives world values from the parent; unlike
	/// Unity, a child's world position here ignores the parent's rotation and scale.
	/// </summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Transform parent;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 eulerAngles {
			get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
		}

		public Vector3 forward { get { return Turn (new Vector3 (0, 0, 1)); } }

		public void LookAt (Transform target) {
			Vector3 way = target.position - position;
			eulerAngles = new Vector3 (-Mathf.Asin (way.y / way.magnitude) * Mathf.Rad2Deg, Mathf.Atan2 (way.x, way.z) * Mathf.Rad2Deg, 0);
		}

		public void Translate (float x, float y, float z) { position += Turn (new Vector3 (x, y, z)); }

		public void Rotate (float x, float y, float z) { localEulerAngles += new Vector3 (x, y, z); }

		// Turns a local direction into the world, by z, then x, then y, as Unity orders the angles.
		Vector3 Turn (Vector3 v) {
			Vector3 a = eulerAngles * Mathf.Deg2Rad;
			float x = v.x * Mathf.Cos (a.z) - v.y * Mathf.Sin (a.z), y = v.x * Mathf.Sin (a.z) + v.y * Mathf.Cos (a.z), z = v.z;
			float y2 = y * Mathf.Cos (a.x) - z * Mathf.Sin (a.x);
			z = y * Mathf.Sin (a.x) + z * Mathf.Cos (a.x);
			return new Vector3 (x * Mathf.Cos (a.y) + z * Mathf.Sin (a.y), y2, z * Mathf.Cos (a.y) - x * Mathf.Sin (a.y));
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return Mathf.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		/// <summary>
		/// A zero-length vector gives NaN here, whereas Unity returns 0 when either vector is
		/// nearly zero.
		/// </summary>
		public static float Angle (Vector3 from, Vector3 to) {
			float cos = (from.x * to.x + from.y * to.y + from.z * to.z) / (from.magnitude * to.magnitude);
			return (float) Math.Acos (Math.Clamp (cos, -1f, 1f)) * Mathf.Rad2Deg;
		}

		public override string ToString () { return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public static class Mathf {
		public const float Rad2Deg = (float) (180 / Math.PI);
		public const float Deg2Rad = (float) (Math.PI / 180);
		public static float Sqrt (float f) { return (float) Math.Sqrt (f); }
		public static float Sin (float f) { return (float) Math.Sin (f); }
		public static float Cos (float f) { return (float) Math.Cos (f); }
		public static float Asin (float f) { return (float) Math.Asin (f); }
		public static float Atan2 (float y, float x) { return (float) Math.Atan2 (y, x); }
		public static float Min (float a, float b) { return Math.Min (a, b); }
		public static int Max (int a, int b) { return Math.Max (a, b); }
		public static float Clamp01 (float f) { return Math.Clamp (f, 0, 1); }
	}
}
