/*
 * Moves and rotates the object each frame by per-second vectors scaled by deltaTime, only while
 * timeScale is exactly 1.
 */
using UnityEngine;

public class MoveMe : MonoBehaviour {

	public bool translate;
	public Vector3 translation;
	public bool rotate;
	public Vector3 rotation;
	public float direction=1;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (translate) {
			if (Time.timeScale == 1) {
				// direction scales only the z translation. For example, z 2 with direction -1
				// moves 2 units per second along negative local z.
				transform.Translate (translation.x * Time.deltaTime, translation.y * Time.deltaTime, translation.z * direction * Time.deltaTime);
			}
		}
		if (rotate) {
			if (Time.timeScale == 1) {
				transform.Rotate (rotation.x * Time.deltaTime, rotation.y * Time.deltaTime, rotation.z * Time.deltaTime);
			}
		}
	}
}
