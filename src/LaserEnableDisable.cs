/*
 * Toggles this object's collider and renderer together: on for onTime, off for offTime, forever.
 */
using UnityEngine;
using System.Collections;

public class LaserEnableDisable : MonoBehaviour {

	public float onTime=3;
	public float offTime=2;

	// Use this for initialization
	void Start () {
		StartCoroutine (Blink());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator Blink()
	{
		// With the defaults, it shows for 3 s and hides for 2 s, a 5 s period.
		yield return new WaitForSeconds (onTime);
		GetComponent<BoxCollider> ().enabled = false;
		GetComponent<MeshRenderer> ().enabled = false;

		yield return new WaitForSeconds (offTime);
		GetComponent<BoxCollider> ().enabled = true;
		GetComponent<MeshRenderer> ().enabled = true;

		StartCoroutine (Blink ());
	}
}
