using UnityEngine;

/// <summary>
/// A gun: lookingAtEnemy is true while its target is in range and nearly straight ahead, and a shot
/// hits the target only then.
/// </summary>
public class WeaponManagerScript : MonoBehaviour {

	public string targetTag = "Player";
	public float range = 30;
	public float aimAngle = 5;
	public int damage = 10;
	public AudioClip fireSound;
	public bool lookingAtEnemy;
	GameObject target;

	void Start () {
		target = GameObject.FindGameObjectWithTag (targetTag);
	}

	void Update () {
		Vector3 way = target.transform.position - transform.position;
		lookingAtEnemy = way.magnitude <= range && Vector3.Angle (transform.forward, way) < aimAngle;
	}

	public void FireButton()
	{
		GetComponent<AudioSource> ().PlayOneShot (fireSound);
		if (lookingAtEnemy) {
			if (target.GetComponent<PlayerScript> ()) {
				target.GetComponent<PlayerScript> ().GetHit (damage);
			} else if (target.GetComponent<EnemyAI> ()) {
				target.GetComponent<EnemyAI> ().GetHit (damage);
			}
		}
	}
}
