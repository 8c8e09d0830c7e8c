/*
 * Holds one level's state: enemy and item counters, a countdown clock and the ended flag. Update
 * checks the win conditions and timer expiry, then starts the LevelComplete or LevelFailed
 * coroutine. Both coroutines set ended before their first wait, so only the first outcome plays.
 * That outcome freezes player movement, waits, calls the UIController and mutes the listed audio
 * sources.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public GameObject UIController;
	public GameObject Canvas;
	public GameObject player;
	public GameObject gameplayAmbience1;
	public GameObject gameplayAmbience2;
	public GameObject alarmSound;
	public GameObject alarmLights;
	public GameObject detectedSplash;
	bool timeLowSoundStarted;
	public GameObject timerTickSound;
	public bool explode;
	public GameObject explosion;
	bool exploded;

	public Text timerText;
	public float Level_clockTime;
	public bool allowTimer;

	public AudioSource[] audioToDisable;

	public bool ended;

	public int levelEnemies;
	public int enemiesDefeated;
	public bool completeIfEnemiesDefeated;
	public LookAt arrow;
	public LookAt2D arrow2D;
	/// <summary>
	/// Static, so the value is shared by every GameManager and survives scene loads.
	/// </summary>
	public static int character_number;
	public bool arrowupdated;
	public bool use2DArrow = true;

	public bool itemCollectionLevel;
	public int totalItemsToCollect;
	public int itemsCollected;

	// Use this for initialization
	void Start () {
		timeLowSoundStarted = false;
		ended = false;
	}

	void Update () {
		if (completeIfEnemiesDefeated) {
			if (levelEnemies == enemiesDefeated) {
				// A coroutine starts on every frame the counts match. All but the first return at
				// once because ended is already true.
				StartCoroutine ("LevelComplete", 2f);
			}
		}

		if (itemCollectionLevel) {
			if (!ended && totalItemsToCollect == itemsCollected) {
				StartCoroutine ("LevelComplete", 2f);
			}
		}

		//Timer Begin
		if(allowTimer == true)
		{
			LevelTimer();
			// Below 1 s counts as expired, which is when the display first reads 00:00.
			if (Level_clockTime < 1) {
				// exploded makes the explosion fire once, even though ended guards only the
				// failure.
				if (explode && !exploded) {
					explosion.SetActive (true);
					exploded = true;
				}

				if (!ended) {
					StartCoroutine(LevelFailed (2));
				}
				timerTickSound.SetActive (false);
				allowTimer = false;
			}
		}
	}

	IEnumerator DisableAllAudio(){
		yield return new WaitForSeconds (3);
		GameObject.FindGameObjectWithTag ("MainCamera").SetActive(false);
	}

	public IEnumerator LevelComplete(float delayTime)
	{
		if (!ended) {
			Debug.Log ("LevelCompleeeeete");
			ended = true;
			if (player && player.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl> ()) {
				player.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>().ismove = false;
			}
			allowTimer = false;
			yield return new WaitForSeconds (delayTime);
			UIController.GetComponent<UIController> ().LevelComplete ();
			DisableAudio ();
		}
	}

	public IEnumerator LevelFailed(float delayTime)
	{
		if (!ended) {
			ended = true;

			if (GameObject.FindGameObjectWithTag("Player").GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl> ()) {
				GameObject.FindGameObjectWithTag("Player").GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>().ismove = false;
			}

			allowTimer = false;
			yield return new WaitForSeconds (delayTime);
			UIController.GetComponent<UIController> ().LevelFailed ();
			DisableAudio ();
		}
	}

	/// <summary>
	/// Counts down while positive and redraws as mm:ss. For example, 83.7 s truncates to 83, giving
	/// 01:23.
	/// </summary>
	public void LevelTimer()
	{
		if(Level_clockTime > 0)
		{
			Level_clockTime -= Time.deltaTime;
		}

		int intSec = (int)Level_clockTime % 60;
		int intMin = (int)Level_clockTime / 60;

		// Starts the tick sound once, when the display first reads 00:22.
		if (intMin == 0 && intSec == 22 && !timeLowSoundStarted) {
			timeLowSoundStarted = true;
			timerTickSound.SetActive (true);
		}

		timerText.text = intMin.ToString("00") + ":" + intSec.ToString("00");
	}

	/// <summary>
	/// Sets volume to zero instead of stopping the sources.
	/// </summary>
	public void DisableAudio(){
		foreach (AudioSource audio in audioToDisable) {
			audio.volume = 0;
		}
	}

}
