using UnityEngine;

/// <summary>
/// The player's fight state: hitting is set by the punch animation and read by the forearm
/// HitCheck; a hit from an enemy takes health and, at zero, fails the level.
/// </summary>
public class PlayerScript : MonoBehaviour {

	public GameManager gameManager;
	public bool hitting;

	public void GetHit(int damage)
	{
		HealthManager hm = GetComponent<HealthManager> ();
		// Clamped to zero, as EnemyAI clamps, so health bars never see a negative ratio.
		hm.health = Mathf.Max (hm.health - damage, 0);
		GetComponent<Animator> ().SetTrigger ("GetHit");
		if (hm.health == 0) {
			GetComponent<Animator> ().SetBool ("Dead", true);
			gameManager.StartCoroutine ("LevelFailed", 2f);
		}
	}
}
