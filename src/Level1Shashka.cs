/*
 * Scripted takedown. It strips the player's gravity and collider, faces the two characters at each
 * other and plays Takedown and Grabbed. It stops the police AI and navigation and makes its
 * rigidbody kinematic. After 0.1 s Guuu restores physics, and the level completes after 5 s.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class Level1Shashka : MonoBehaviour {

	public GameManager gameManager;
	public GameObject player;
	public GameObject police;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void PlayerAttackGuardShashka(){
		player.GetComponent<Rigidbody> ().useGravity = false;
		player.GetComponent<CapsuleCollider> ().enabled = false;
		player.transform.LookAt (police.transform);
		player.GetComponent<Animator> ().CrossFade ("Takedown", 0.1f);
		police.transform.LookAt (player.transform);
		police.GetComponent<EnemyAI> ().playerDetected = false;
		police.GetComponent<AICharacterControl> ().target = null;
		police.GetComponent<Rigidbody> ().isKinematic = true;
		police.GetComponent<Rigidbody> ().useGravity = false;
		police.GetComponent<CapsuleCollider> ().enabled = false;
		police.GetComponent<NavMeshAgent> ().enabled = false;
		police.GetComponent<Animator> ().Play ("Grabbed");
		// Guuu runs 0.1 s later and only clears isKinematic; gravity and the collider stay off.
		Invoke ("Guuu", 0.1f);
		gameManager.StartCoroutine ("LevelComplete", 5);
	}

	public void Guuu()
	{
		police.GetComponent<Rigidbody> ().isKinematic = false;
	}
}
