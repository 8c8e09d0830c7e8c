/*
 * Decides a hovercraft level. Touching water fails it with an explosion, a splash, camera shake
 * and vibration. Resting inside Destination below speed 3 completes it. Any collision above speed
 * 3 before the level has ended fails it.
 */
using UnityEngine;

public class HovercraftCollision : MonoBehaviour {

	public GameManager gameManager;
	public SU_CameraFollow cam;
	public GameObject explosion;
	public GameObject waterSplash;
	public bool phatGai;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		// phatGai latches, so the water sequence runs once.
		if (col.gameObject.CompareTag ("Water") && !phatGai) {
			this.phatGai = true;
			Debug.Log (this.gameObject.name + " " + col.gameObject.name);
			gameManager.StartCoroutine ("LevelFailed", 2.5f);
			cam.enabled = false;
			explosion.SetActive (true);
			Instantiate (waterSplash, transform.position, Quaternion.identity);
			GetComponent<AudioSource> ().enabled = false;
			cam.gameObject.GetComponent<CameraShake> ().enabled = true;
			Handheld.Vibrate();
		}
	}

	void OnTriggerStay(Collider col)
	{
		if (col.gameObject.CompareTag ("Destination")) {
			if (GetComponent<Rigidbody> ().velocity.magnitude < 3) {
				// Starts a coroutine every physics step while slow inside the area.
				// LevelComplete's ended guard makes the repeats exit.
				gameManager.StartCoroutine ("LevelComplete", 1f);
			}
		}
	}

	void OnCollisionEnter(Collision col)
	{
		// Checking ended stops crashes after the outcome from replaying the effects.
		if (GetComponent<Rigidbody> ().velocity.magnitude > 3 && !gameManager.ended) {
			Debug.Log (this.gameObject.name + " " + col.gameObject.name);
			gameManager.StartCoroutine ("LevelFailed", 2f);
			explosion.SetActive (true);
			cam.enabled = false;
			cam.gameObject.GetComponent<CameraShake> ().enabled = true;
			Handheld.Vibrate();
		}
	}

}
