/*
 * Drives one enemy that either brawls or shoots. Each physics step it checks whether its
 * NavMeshAgent has reached the player. A plain enemy then takes a fight stance and runs a
 * self-restarting punch loop. An enemy with a WeaponManagerScript instead faces the player and
 * fires short bursts. Damage arrives through GetHit and is taken from the HealthManager on the
 * same object. The first lethal hit raises the GameManager's defeated count and then walks the
 * parallel instantiate, enable, arrow and disable settings before shutting the body down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyAI : MonoBehaviour {

	/// <summary>
	/// Tells when a listed object reacts. AllEnemiesKilled fires when enemiesDefeated equals
	/// levelEnemies. NumberOfEnemies fires when it equals the entry's own count. ThisEnemyKilled
	/// fires on this enemy's death with no count check.
	/// </summary>
	public enum EnableAfter
	{
		AllEnemiesKilled = -1,
		ThisEnemyKilled = 0,
		NumberOfEnemies = 1
	};

	/// <summary>
	/// Same three rules as EnableAfter, used only by the disable list.
	/// </summary>
	public enum DisableAfter
	{
		AllEnemiesKilledDisableAfter = -1,
		ThisEnemyKilledDisableAfter = 0,
		NumberOfEnemiesDisableAfter = 1
	};

	public GameManager gameManager;

	public bool hitting;
	public bool incrementDeadEnemiesCount = true;
	public GameObject bloodParticle;
	public GameObject forearm;

	NavMeshAgent nma;
	Animator animator;
	public bool isDead;
	HealthManager hm;
	WeaponManagerScript wms;
	/// <summary>
	/// These three arrays are read by the same index, so instantiateAfter must be at least as long
	/// as instantiateObject. numberOfEnemies1 needs an entry at each NumberOfEnemies index. Nothing
	/// is cloned: the listed objects are moved above this enemy and activated.
	/// </summary>
	public GameObject[] instantiateObject;
	public EnableAfter[] instantiateAfter;
	public int[] numberOfEnemies1;
	/// <summary>
	/// Parallel arrays indexed together, like the instantiate set. numberOfEnemies2 supplies the
	/// count for NumberOfEnemies entries.
	/// </summary>
	public GameObject[] enableObject;
	public EnableAfter[] enableAfter;
	public int[] numberOfEnemies2;
	public bool updateArrow;
	public EnableAfter updateAfter;
	public int numberOfEnemies3;
	/// <summary>
	/// Parallel arrays for objects to deactivate; numberOfEnemies4 supplies the counts.
	/// </summary>
	public GameObject[] disableobject;
	public DisableAfter[] disableAfter;
	public int[] numberOfEnemies4;
	public bool playerDetected = true;
	bool inFightingStance;
	/// <summary>
	/// Seconds before each Punch trigger and again before each HitStick trigger, so one punch cycle
	/// lasts twice this value.
	/// </summary>
	public float reHitTime = 3;
	public bool canBeHit = true;
	public AudioClip[] getHitAudio;

	/// <summary>
	/// Shots left in the current burst. Only the very first burst starts from 3; ResetBurstLimit
	/// refills it to 2.
	/// </summary>
	private int bulletsPerBurst = 3;

	// Use this for initialization
	void Start () {
		nma = GetComponent<NavMeshAgent> ();
		animator = GetComponent<Animator> ();
		hm = GetComponent<HealthManager> ();

		// wms stays null when no WeaponManagerScript is attached, and FixedUpdate uses that to
		// choose melee over shooting.
		if (GetComponent<WeaponManagerScript> ()) {
			wms = GetComponent<WeaponManagerScript> ();
		}
	}
	
	// Update is called once per frame
	void Update () {
	}


	IEnumerator ResetBurstLimit(){
		yield return new WaitForSeconds (5f);
		this.bulletsPerBurst = 2;
	}

	void FixedUpdate()
	{
		// In range and detected. When playerDetected is false neither branch runs, so the stance
		// and punch loop stay as they were.
		if(nma.remainingDistance <= nma.stoppingDistance && playerDetected)
		{
			if (!wms) {
				animator.SetBool ("FightStance", true);
				// The flag makes the punching loop start once a stance; the loop restarts itself,
				// so starting it again would stack parallel loops.
				if (!inFightingStance) {
					StartCoroutine ("StartPunching");
					inFightingStance = true;
				}
			} else {
				// Turning toward the player each step is what lets the weapon's lookingAtEnemy
				// check become true.
				transform.LookAt (gameManager.player.transform);
				if (wms.lookingAtEnemy) {
					// One shot per physics step while aimed. Trace from 3: 3→2 fires, 2→1 fires
					// and starts the 5 s reset, 1→0 fires, then it waits. After the refill to 2:
					// 2→1 fires and starts the reset, 1→0 fires. So later bursts are two shots.
					if (bulletsPerBurst > 0) {
						bulletsPerBurst--;
						wms.FireButton();
						if (bulletsPerBurst == 1) {
							StartCoroutine (ResetBurstLimit());
						}
					}
				} else {

				}
			}
		}
		else if (nma.remainingDistance > nma.stoppingDistance && playerDetected)
		{
			animator.SetBool ("FightStance", false);
			// Stopped by name, which stops the loop however often it has restarted itself.
			StopCoroutine ("StartPunching");
			inFightingStance = false;
		}
	}

	/// <summary>
	/// Opens a 0.4 s window in which canBeHit is false. HitCheck calls this before GetHit, so one
	/// swing that touches the collider on several frames lands once.
	/// </summary>
	public void SetCanBeHit(){
		canBeHit = false;
		StartCoroutine ("CanBeHit");
	}

	IEnumerator CanBeHit(){
		yield return new WaitForSeconds (0.4f);
		canBeHit = true;
	}


	/// <summary>
	/// Player health is checked once per cycle; at zero or below the loop ends without restarting.
	/// With reHitTime 3, Punch fires at 3 s, HitStick at 6 s and the next Punch at 9 s.
	/// </summary>
	IEnumerator StartPunching()
	{
		if (gameManager.player.GetComponent<HealthManager> ().health > 0) {
			yield return new WaitForSeconds (reHitTime);
			animator.SetTrigger ("Punch");
			yield return new WaitForSeconds (reHitTime);
			animator.SetTrigger ("HitStick");
			StartCoroutine ("StartPunching");
		}
	}

	/// <summary>
	/// Every 4 s it triggers GetHit and removes 50 health while health is positive. It sets Dead
	/// once health is zero or below, then starts itself again.
	/// </summary>
	IEnumerator StartGettingHit()
	{
		yield return new WaitForSeconds (4);
		animator.SetTrigger ("GetHit");
		if (GetComponent<HealthManager> ().health > 0)
			GetComponent<HealthManager> ().health -= 50;
		
		if (GetComponent<HealthManager> ().health <= 0) {
			animator.SetBool ("Dead", true);
		}
		StartCoroutine (StartGettingHit ());
	}

	/// <summary>
	/// Keeps hitting true for 1.5 s. HitCheck on this enemy's forearm only damages the player
	/// during that window.
	/// </summary>
	public void SetHittingTrue(){
		this.hitting = true;
		Debug.Log ("SetHitting");
		StartCoroutine (SetHittingFalse ());
	}

	IEnumerator SetHittingFalse(){
		yield return new WaitForSeconds (1.5f);
		this.hitting = false;
	}


	/// <summary>
	/// Clearing hitting cancels any swing in progress. Retargeting AICharacterControl and setting
	/// playerDetected make an idle or talking enemy turn on the player.
	/// </summary>
	public void GetHit(int damage)
	{
		hitting = false;
		animator.SetTrigger ("GetHit");
		GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>().target = gameManager.player.gameObject.transform;
		playerDetected = true;
		animator.SetBool ("Talking", false);
		// Damage, blood and sound apply only while health is still positive. getHitAudio must not
		// be empty, because Random.Range with ints excludes its upper bound and picks from 0 to
		// Length-1.
		if (hm.health > 0) {
			Instantiate (bloodParticle, new Vector3 (transform.position.x+0.007f, transform.position.y+1.37f, transform.position.z-0.13f), Quaternion.identity);
            hm.health -= damage;
			GetComponent<AudioSource> ().PlayOneShot (getHitAudio [Random.Range (0, getHitAudio.Length)]);
		}

		// Health is clamped to 0. A car hit of 1000 on 100 health gives -900, stored as 0.
		if (hm.health <= 0) {
			StopCoroutine ("StartPunching");
			hitting = false;
			hm.health = 0;

			// isDead makes the counting and list handling run once. Later GetHit calls still
			// repeat the shutdown steps further down.
			if (!isDead) {

				isDead = true;

				// Dropping the tag stops tag checks, such as HitCheck's, from matching this body.
				gameObject.tag = "Untagged";


				// The count goes up before the lists are read so this death is included. The tests
				// use equality, so a NumberOfEnemies entry of 3 fires only on the death that
				// brings the total to exactly 3.
				if (incrementDeadEnemiesCount)
					gameManager.enemiesDefeated += 1;

				for (int i = 0; i < instantiateObject.Length; i++) {
					if (instantiateAfter [i] == EnableAfter.AllEnemiesKilled) {
						if (gameManager.enemiesDefeated == gameManager.levelEnemies) {
							// Copies this enemy's localPosition, raised by one unit, into the
							// object's localPosition.
							instantiateObject [i].transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + 1, transform.localPosition.z);
							instantiateObject [i].SetActive (true);
						}
					} else if (instantiateAfter [i] == EnableAfter.NumberOfEnemies) {
						if (gameManager.enemiesDefeated == numberOfEnemies1 [i]) {
							instantiateObject [i].transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + 1, transform.localPosition.z);
							instantiateObject [i].SetActive (true);
						}
					} else if (instantiateAfter [i] == EnableAfter.ThisEnemyKilled) {
						instantiateObject [i].transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + 1, transform.localPosition.z);
						instantiateObject [i].SetActive (true);
					}
				}

				for (int j = 0; j < enableObject.Length; j++) {
					if (enableAfter [j] == EnableAfter.AllEnemiesKilled) {
						if (gameManager.enemiesDefeated == gameManager.levelEnemies) {
							enableObject [j].SetActive (true);
						}
					} else if (enableAfter [j] == EnableAfter.NumberOfEnemies) {
						if (gameManager.enemiesDefeated == numberOfEnemies2 [j]) {
							enableObject [j].SetActive (true);
						}
					} else if (enableAfter [j] == EnableAfter.ThisEnemyKilled) {
						enableObject [j].SetActive (true);
					}
				}

				// Advances whichever of the 3D and 2D arrows exist, under the same rule set as the
				// lists.
				if (updateArrow) {
					if (updateAfter == EnableAfter.AllEnemiesKilled) {
						if (gameManager.enemiesDefeated == gameManager.levelEnemies) {
							if(gameManager.arrow)
								gameManager.arrow.IncrementTarget ();
							if(gameManager.arrow2D)
								gameManager.arrow2D.IncrementTarget();
						}
					} else if (updateAfter == EnableAfter.NumberOfEnemies) {
						if (gameManager.enemiesDefeated == numberOfEnemies3) {
							if(gameManager.arrow)
								gameManager.arrow.IncrementTarget ();
							if(gameManager.arrow2D)
								gameManager.arrow2D.IncrementTarget();
						}
					} else if (updateAfter == EnableAfter.ThisEnemyKilled) {
						if(gameManager.arrow)
							gameManager.arrow.IncrementTarget ();
						if(gameManager.arrow2D)
							gameManager.arrow2D.IncrementTarget();
					}
				}

				for (int i = 0; i < disableobject.Length; i++) {
					if (disableAfter [i] == DisableAfter.AllEnemiesKilledDisableAfter) {
						if (gameManager.enemiesDefeated == gameManager.levelEnemies) {
							disableobject [i].SetActive (false);
						}
					} else if (disableAfter [i] == DisableAfter.NumberOfEnemiesDisableAfter) {
						if (gameManager.enemiesDefeated == numberOfEnemies4 [i]) {
							disableobject [i].SetActive (false);
						}
					} else if (disableAfter [i] == DisableAfter.ThisEnemyKilledDisableAfter) {
						disableobject [i].SetActive (false);
					}
				}
			}

			// Turning off the forearm collider and HitCheck stops the body from hurting the
			// player. Disabling this component last stops FixedUpdate.
			forearm.GetComponent<BoxCollider> ().enabled = false;
			forearm.GetComponent<HitCheck> ().enabled = false;
			animator.SetBool ("Dead", true);
			GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>().enabled = false;
			GetComponent<NavMeshAgent> ().speed = 0;
			GetComponent<CapsuleCollider> ().enabled = false;
			GetComponent<EnemyAI> ().enabled = false;
		}
	}

	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.CompareTag ("PlayerCar")) {
			// Only a PlayerCar moving faster than 2 units per second counts. The 1000 damage kills
			// any enemy with 1000 health or less.
			if (col.gameObject.GetComponent<Rigidbody> ().velocity.magnitude > 2) {
				GetHit (1000);
			}
		}
	}

}
