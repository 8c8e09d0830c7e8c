/*
 * Runs a hack terminal. While the player stands in its trigger an interact button shows. After
 * SetStartFilling(true), the splash image fills while the player's animator is in the Grounded
 * state and resets otherwise. At full, HackComplete toggles the listed objects, plays the hacked
 * sound, advances the arrow, may end the level and deactivates the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class HackingPanelScript : MonoBehaviour {

	public GameManager gameManager;
	public GameObject interactButton;
	public Image hackingSplash;
	public LookAt arrow;
	public GameObject[] activateObjects;
	public GameObject[] deactivateObjects;
	public bool startFilling;
	public bool hacked;
	public AudioClip hackedAudio;
	public bool endLevel;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (startFilling) {
			if(gameManager.player.GetComponent<Animator>().GetCurrentAnimatorStateInfo (0).IsName("Grounded"))
			{
				// At 0.5 per second, a full hack takes 2 s of unbroken Grounded state.
				// Image.fillAmount clamps to 1, so the exact check below can match.
				hackingSplash.fillAmount += 0.5f*Time.deltaTime;
			}
			else
			{
				// Leaving Grounded for any state throws away all progress.
				hackingSplash.fillAmount=0;
			}
		}

		if (!hacked) {
			if (hackingSplash.fillAmount == 1) {
				hacked = true;
				HackComplete ();
			}
		}
	}

	void OnTriggerStay(Collider col)
	{
		if (col.gameObject.CompareTag ("Player")) {
			interactButton.SetActive (true);
		}
	}

	/// <summary>
	/// Walking out stops filling, clears progress and silences the splash audio.
	/// </summary>
	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.CompareTag ("Player")) {
			interactButton.SetActive (false);
			SetStartFilling (false);
			hackingSplash.fillAmount = 0;
			hackingSplash.gameObject.GetComponent<AudioSource> ().Stop ();
		}
	}

	public void HackComplete()
	{
		interactButton.SetActive (false);
		foreach (GameObject a in activateObjects) {
			a.SetActive (true);
		}

		foreach (GameObject a in deactivateObjects) {
			a.SetActive (false);
		}

		hackingSplash.gameObject.GetComponent<AudioSource> ().Stop ();
		hackingSplash.gameObject.GetComponent<AudioSource> ().PlayOneShot (hackedAudio);
		hackingSplash.fillAmount = 0;
		SetStartFilling (false);
		arrow.gameObject.SetActive (true);
		arrow.IncrementTarget ();
		if (endLevel) {
			gameManager.StartCoroutine ("LevelComplete",2f);
		}
		// Deactivating its own object stops Update and the triggers, so the hack cannot finish
		// twice.
		this.gameObject.SetActive (false);
	}

	public void SetStartFilling(bool value)
	{
		startFilling = value;
	}
}
