using System.Collections;
using UnityEngine;

/// <summary>
/// A bystander the player can punch; it takes damage like an enemy but does not fight back.
/// </summary>
public class NPCScript : MonoBehaviour {

	public bool canBeHit = true;

	/// <summary>
	/// Blocks repeat hits for 0.4 seconds, as EnemyAI does.
	/// </summary>
	public void SetCanBeHit(){
		canBeHit = false;
		StartCoroutine ("CanBeHit");
	}

	IEnumerator CanBeHit(){
		yield return new WaitForSeconds (0.4f);
		canBeHit = true;
	}

	public void GetHit(int damage)
	{
		HealthManager hm = GetComponent<HealthManager> ();
		hm.health = Mathf.Max (hm.health - damage, 0);
		GetComponent<Animator> ().SetTrigger ("GetHit");
		if (hm.health == 0) {
			GetComponent<Animator> ().SetBool ("Dead", true);
		}
	}
}
