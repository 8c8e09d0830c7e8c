// The engine's part, which Unity plays in the real game: builds in code the objects that a level's
// scene and the main menu's would hold, with the values the inspector gives them, runs frames and
// delivers the physics messages and animation events.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

Level level = new Level ();
HealthManager playerHealth = level.player.GetComponent<HealthManager> ();
HealthManager enemyHealth = level.enemy.GetComponent<HealthManager> ();
while (!level.enemy.GetComponent<Animator> ().GetBool ("Punch")) Engine.Step (0.02f);
Debug.Log ("Enemy punches at " + Time.time.ToString ("F1") + " s from " + level.enemy.transform.position);
// The punch animation's event sets the enemy hitting, and its forearm touches the player.
level.enemyAI.SetHittingTrue ();
level.enemyArm.SendMessage ("OnTriggerEnter", level.player.GetComponent<Collider> ());
Debug.Log ("Player health " + playerHealth.health + ", enemy health " + enemyHealth.health);
while (enemyHealth.health > 0) {
	level.playerScript.hitting = true;
	level.playerArm.SendMessage ("OnTriggerEnter", level.enemy.GetComponent<Collider> ());
	level.playerScript.hitting = false;
	Debug.Log ("Player health " + playerHealth.health + ", enemy health " + enemyHealth.health);
	Engine.Run (0.5f);
}
Engine.Run (2.5f);
Debug.Log ("Timer " + level.gameManager.timerText.text + ", level complete panel shown: " + level.ui.levelCompletePanel.activeSelf);
Debug.Log ("LevelsUnlocked " + PlayerPrefs.GetInt ("LevelsUnlocked", 1));

MainMenu menu = new MainMenu ();
foreach (GameObject button in menu.controller.levelsButt) {
	Debug.Log (button.name + " open: " + button.GetComponent<Button> ().interactable);
}

/// <summary>
/// A level's scene: a GameManager with its UIController and a running timer, the player, and one
/// enemy a few units away that walks up to the player and punches.
/// </summary>
public class Level {
	public GameManager gameManager;
	public UIController ui;
	public GameObject player, enemy, playerArm, enemyArm;
	public PlayerScript playerScript;
	public EnemyAI enemyAI;

	public static GameObject Make (string name, string tag = "Untagged", Transform parent = null, bool active = true) {
		GameObject go = new GameObject (name);
		go.tag = tag;
		go.transform.parent = parent;
		go.SetActive (active);
		return go;
	}

	public Level () {
		Engine.Reset ();
		Application.loadedLevel = 1;
		ui = Make ("UIController").AddComponent<UIController> ();
		ui.levelCompletePanel = Make ("LevelCompletePanel", active: false);
		ui.levelFailedPanel = Make ("LevelFailedPanel", active: false);

		player = Make ("Player", "Player");
		player.AddComponent<HealthManager> ().health = 100;
		playerScript = player.AddComponent<PlayerScript> ();
		player.AddComponent<Animator> ().Play ("Grounded");
		player.AddComponent<ThirdPersonUserControl> ();
		player.AddComponent<Rigidbody> ();
		player.AddComponent<CapsuleCollider> ();
		playerArm = Make ("mixamorig:RightForeArm", parent: player.transform);
		playerArm.AddComponent<BoxCollider> ();
		playerArm.AddComponent<HitCheck> ().ps = playerScript;

		gameManager = Make ("GameManager").AddComponent<GameManager> ();
		gameManager.UIController = ui.gameObject;
		gameManager.player = player;
		gameManager.levelEnemies = 1;
		gameManager.completeIfEnemiesDefeated = true;
		gameManager.allowTimer = true;
		gameManager.Level_clockTime = 90;
		gameManager.timerText = Make ("TimerText").AddComponent<Text> ();
		gameManager.timerTickSound = Make ("TimerTickSound", active: false);
		playerScript.gameManager = gameManager;

		enemy = Make ("Enemy", "Enemy");
		enemy.transform.position = new Vector3 (0, 0, 6);
		enemy.AddComponent<HealthManager> ().health = 100;
		enemyAI = enemy.AddComponent<EnemyAI> ();
		enemyAI.gameManager = gameManager;
		enemyAI.bloodParticle = Make ("BloodParticle", active: false);
		enemyAI.getHitAudio = new AudioClip[] { new AudioClip () };
		NavMeshAgent agent = enemy.AddComponent<NavMeshAgent> ();
		agent.speed = 2;
		agent.stoppingDistance = 1.5f;
		enemy.AddComponent<AICharacterControl> ().target = player.transform;
		enemy.AddComponent<Animator> ();
		gameManager.audioToDisable = new AudioSource[] { enemy.AddComponent<AudioSource> () };
		enemy.AddComponent<CapsuleCollider> ();
		enemy.AddComponent<Rigidbody> ();
		enemyArm = Make ("mixamorig:RightForeArm", parent: enemy.transform);
		enemyArm.AddComponent<BoxCollider> ();
		HitCheck enemyHit = enemyArm.AddComponent<HitCheck> ();
		enemyHit.eai = enemyAI;
		enemyHit.HitObjectTag = "Player";
		enemyAI.forearm = enemyArm;
	}
}

/// <summary>
/// The main menu's scene: the analytics object GAv4, and the menu with three level buttons, its
/// level-selection panel and main-menu panel.
/// </summary>
public class MainMenu {
	public MainMenuController controller;

	public MainMenu () {
		Engine.Reset ();
		Application.loadedLevel = 0;
		Level.Make ("GAv4").AddComponent<GoogleAnalyticsV4> ();
		GameObject menu = Level.Make ("MainMenuController", active: false);
		controller = menu.AddComponent<MainMenuController> ();
		menu.AddComponent<AudioSource> ();
		controller.loading = Level.Make ("Loading", active: false);
		controller.removeAdsButton = Level.Make ("RemoveAdsButton", active: false);
		controller.levelsButt = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			controller.levelsButt [i] = Level.Make ("Level" + (i + 1) + "Button");
			controller.levelsButt [i].AddComponent<Button> ().interactable = false;
		}
		controller.LSPanel = new GameObject[] { Level.Make ("LevelSelectionPanel", active: false) };
		controller.LSPanel [0].AddComponent<EasyTween> ();
		controller.MMPanel = new GameObject[] { Level.Make ("MainMenuPanel") };
		controller.MMPanel [0].AddComponent<ActivateOnEnable> ().EasyTweenStart = Level.Make ("MainMenuButtons", active: false).AddComponent<EasyTween> ();
		menu.SetActive (true);
		Engine.Step (0.02f);
	}
}
