using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

// The engine stand-in is one static scene, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {

	// Runs frames for the given time and counts the frames in which the trigger was set.
	static int Count (Animator animator, string trigger, float seconds) {
		int count = 0;
		// Stopping a thousandth short of the given time keeps float drift in t from adding a
		// frame, so 3 s is exactly 150 frames.
		for (float t = 0; t < seconds - 0.001f; t += 0.02f) {
			Engine.Step (0.02f);
			if (animator.GetBool (trigger)) {
				count++;
				// In the stub a trigger stays true until reset, so clearing it after counting
				// makes each SetTrigger count once rather than once per frame.
				animator.ResetTrigger (trigger);
			}
		}
		return count;
	}

	// The panel shows once the delay has passed, and not a tenth of a second before.
	static void ShownAfter (float delay, GameObject panel) {
		// For a delay of 2 the panel must still be hidden after 95 frames (1.9 s) and shown after
		// 10 more (2.1 s), measured from this call, not from the level's start.
		Engine.Run (delay - 0.1f);
		Assert.False (panel.activeSelf);
		Engine.Run (0.2f);
		Assert.True (panel.activeSelf);
	}

	/// <summary>
	/// The stubs' Debug.Log, LoadLevel and OpenURL print to the console, so swapping Console.Out
	/// captures them; the finally restores the writer even when the action throws, so later output
	/// doesn't go to a discarded StringWriter.
	/// </summary>
	static string Output (Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	[Fact]
	public void MeleeEnemyWalksUpTakesItsStanceAndPunchesUntilThePlayerIsDead () {
		Level level = new Level ();
		Animator enemy = level.enemy.GetComponent<Animator> ();
		// The enemy starts 6 units from the player; with speed 2 and stopping distance 1.5 it must
		// cover 4.5 units at 0.04 a frame. On frame 1 the agent's Update runs before
		// AICharacterControl gives it a destination, so movement starts on frame 2 and ends on
		// frame 114, at 2.28 s, inside the 2.5 s run.
		Engine.Run (2.5f);
		Assert.True (enemy.GetBool ("FightStance"));
		Assert.Equal (1.5f, (level.enemy.transform.position - level.player.transform.position).magnitude, 3);
		Assert.Equal (1, Count (enemy, "Punch", 3));
		Assert.Equal (1, Count (enemy, "HitStick", 3));
		// Health is written straight to zero, bypassing PlayerScript.GetHit, so neither the Dead
		// parameter nor the LevelFailed coroutine is started here.
		level.player.GetComponent<HealthManager> ().health = 0;
		Assert.Equal (1, Count (enemy, "Punch", 12));
		level.player.transform.position = new Vector3 (0, 0, -20);
		Engine.Run (0.06f);
		Assert.False (enemy.GetBool ("FightStance"));
	}

	[Fact]
	public void PunchLoopStopsWhenThePlayerWalksOffOrTheEnemyDiesAndStartsOnceOnReturn () {
		Level level = new Level ();
		Animator enemy = level.enemy.GetComponent<Animator> ();
		Engine.Run (2.5f);
		// Moved back 10 units, the player is 11.5 from the enemy. The enemy needs 10 units at 0.04
		// a frame, 250 frames or 5 s, to be within stopping distance again, so the first 6 s can
		// end in the stance with no punch yet.
		level.player.transform.position = new Vector3 (0, 0, -10);
		Assert.Equal (0, Count (enemy, "Punch", 6));
		Assert.True (enemy.GetBool ("FightStance"));
		Assert.Equal (1, Count (enemy, "Punch", 6));
		level.enemyAI.GetHit (1000);
		Assert.Equal (0, Count (enemy, "Punch", 12));
	}

	[Fact]
	public void EnemyPunchHurtsThePlayerOnceAndThePlayersDeathFailsTheLevel () {
		Level level = new Level ();
		Collider player = level.player.GetComponent<Collider> ();
		HealthManager health = level.player.GetComponent<HealthManager> ();
		// With damage 60 against 100 health, the first touch leaves 40 and the second, in the same
		// swing, takes nothing. After the next SetHittingTrue, 40 less 60 is clamped by
		// PlayerScript.GetHit to 0, which sets Dead and starts LevelFailed with 2 s.
		level.enemyArm.GetComponent<HitCheck> ().damage = 60;
		level.enemyAI.SetHittingTrue ();
		level.enemyArm.SendMessage ("OnTriggerEnter", player);
		level.enemyArm.SendMessage ("OnTriggerEnter", player);
		Assert.Equal (40, health.health);
		Assert.False (level.player.GetComponent<Animator> ().GetBool ("Dead"));
		level.enemyAI.SetHittingTrue ();
		level.enemyArm.SendMessage ("OnTriggerEnter", player);
		Assert.Equal (0, health.health);
		Assert.True (level.player.GetComponent<Animator> ().GetBool ("Dead"));
		ShownAfter (2, level.ui.levelFailedPanel);
	}

	[Fact]
	public void ArmedEnemyFiresThreeShotsPausesFiveSecondsThenFiresTwoAndHitsOnlyWhenLooking () {
		Level level = new Level ();
		// The gun's Start, on the first frame, finds the player by its default targetTag, and each
		// hit removes its default damage of 10: 70 after 3 s means three hits, and 50 after 7.5 s
		// means two more.
		WeaponManagerScript gun = level.enemy.AddComponent<WeaponManagerScript> ();
		HealthManager health = level.player.GetComponent<HealthManager> ();
		Engine.Run (3);
		Assert.Equal (70, health.health);
		Engine.Run (4);
		Assert.Equal (70, health.health);
		Engine.Run (0.5f);
		Assert.Equal (50, health.health);
		level.enemyAI.playerDetected = false;
		level.enemy.transform.Rotate (0, 90, 0);
		// This frame makes the gun's Update recompute lookingAtEnemy after the turn; without it
		// the shot would use the value from before.
		Engine.Step (0.02f);
		gun.FireButton ();
		Assert.Equal (50, health.health);
	}

	[Fact]
	public void PlayerPunchHurtsEnemiesAndNPCsOncePerSwingFromTheForearmOnly () {
		Level level = new Level ();
		// One frame runs the scripts' Start, then the enemy is left unalerted (not detected, no
		// chase target, talking), so the hit's effect on all three can be seen.
		Engine.Step (0.02f);
		level.enemyAI.playerDetected = false;
		AICharacterControl chase = level.enemy.GetComponent<AICharacterControl> ();
		chase.target = null;
		Animator animator = level.enemy.GetComponent<Animator> ();
		animator.SetBool ("Talking", true);
		Collider enemy = level.enemy.GetComponent<Collider> ();
		HealthManager health = level.enemy.GetComponent<HealthManager> ();
		// The arm hurts nothing while playerScript.hitting is false, so this touch leaves 100; of
		// the next two touches in one swing, only the first takes 50.
		level.playerArm.SendMessage ("OnTriggerEnter", enemy);
		Assert.Equal (100, health.health);
		level.playerScript.hitting = true;
		level.playerArm.SendMessage ("OnTriggerEnter", enemy);
		level.playerArm.SendMessage ("OnTriggerEnter", enemy);
		Assert.Equal (50, health.health);
		Assert.True (level.enemyAI.playerDetected);
		Assert.Same (level.player.transform, chase.target);
		Assert.False (animator.GetBool ("Talking"));
		// Twenty-one frames make 0.42 s, just past the 0.4 s in which a hit target can't be hit
		// again, so the next touch lands.
		Engine.Run (0.42f);
		level.playerArm.SendMessage ("OnTriggerEnter", enemy);
		Assert.Equal (0, health.health);

		GameObject npc = Level.Make ("NPC", "NPC");
		HealthManager npcHealth = npc.AddComponent<HealthManager> ();
		npcHealth.health = 100;
		npc.AddComponent<NPCScript> ();
		npc.AddComponent<Animator> ();
		Collider npcCollider = npc.AddComponent<CapsuleCollider> ();
		// Under another name the forearm does nothing to the NPC; hitting is still true from
		// above. NPCScript.GetHit then clamps 50 less 50 to 0 and sets Dead.
		level.playerArm.name = "Arm";
		level.playerArm.SendMessage ("OnTriggerEnter", npcCollider);
		Assert.Equal (100, npcHealth.health);
		level.playerArm.name = "mixamorig:RightForeArm";
		level.playerArm.SendMessage ("OnTriggerEnter", npcCollider);
		level.playerArm.SendMessage ("OnTriggerEnter", npcCollider);
		Assert.Equal (50, npcHealth.health);
		Engine.Run (0.42f);
		level.playerArm.SendMessage ("OnTriggerEnter", npcCollider);
		Assert.Equal (0, npcHealth.health);
		Assert.True (npc.GetComponent<Animator> ().GetBool ("Dead"));
	}

	// Kills the enemy twice in a level of two enemies, after the given number of other kills.
	static EnemyAI Kill (int defeatedBefore) {
		// Presetting enemiesDefeated lets one helper play either the first or the last kill of a
		// two-enemy level, and the second GetHit checks that a death counts once. The arrow's
		// targets array, left null, is filled with an empty one by the stub's AddComponent, so its
		// Update does nothing.
		Level level = new Level ();
		level.gameManager.levelEnemies = 2;
		level.gameManager.enemiesDefeated = defeatedBefore;
		level.gameManager.arrow = Level.Make ("Arrow").AddComponent<LookAt> ();
		EnemyAI ai = level.enemyAI;
		ai.instantiateObject = new GameObject[] { Level.Make ("AllKilled", active: false), Level.Make ("ThisKilled", active: false) };
		ai.instantiateAfter = new EnemyAI.EnableAfter[] { EnemyAI.EnableAfter.AllEnemiesKilled, EnemyAI.EnableAfter.ThisEnemyKilled };
		ai.enableObject = new GameObject[] { Level.Make ("OneKilled", active: false) };
		ai.enableAfter = new EnemyAI.EnableAfter[] { EnemyAI.EnableAfter.NumberOfEnemies };
		ai.numberOfEnemies2 = new int[] { 1 };
		ai.disableobject = new GameObject[] { Level.Make ("TwoKilled") };
		ai.disableAfter = new EnemyAI.DisableAfter[] { EnemyAI.DisableAfter.NumberOfEnemiesDisableAfter };
		ai.numberOfEnemies4 = new int[] { 2 };
		ai.updateArrow = true;
		ai.updateAfter = EnemyAI.EnableAfter.AllEnemiesKilled;
		Engine.Step (0.02f);
		ai.GetHit (1000);
		ai.GetHit (1000);
		return ai;
	}

	[Fact]
	public void EnemyDeathCountsOnceDisarmsItAndFiresItsListsByTheirAfterRule () {
		// At one defeat of two, ThisKilled and OneKilled switch on, AllKilled stays off, TwoKilled
		// (disabled at two) stays on, and the arrow keeps target 0, since updateAfter waits for
		// all.
		EnemyAI first = Kill (0);
		Assert.Equal (1, first.gameManager.enemiesDefeated);
		Assert.Equal ("Untagged", first.gameObject.tag);
		Assert.False (first.forearm.GetComponent<BoxCollider> ().enabled);
		Assert.False (first.forearm.GetComponent<HitCheck> ().enabled);
		Assert.False (first.enabled);
		Assert.False (first.GetComponent<AICharacterControl> ().enabled);
		Assert.False (first.GetComponent<CapsuleCollider> ().enabled);
		Assert.Equal (new[] { false, true, true, true }, new[] { first.instantiateObject [0].activeSelf, first.instantiateObject [1].activeSelf, first.enableObject [0].activeSelf, first.disableobject [0].activeSelf });
		Assert.Equal (0, first.gameManager.arrow.currentTarget);

		// At two defeats, AllKilled is on, TwoKilled off and the arrow on target 1, while
		// OneKilled, whose number is 1, stays off at a count of 2.
		EnemyAI last = Kill (1);
		Assert.Equal (2, last.gameManager.enemiesDefeated);
		Assert.Equal (new[] { true, true, false, false }, new[] { last.instantiateObject [0].activeSelf, last.instantiateObject [1].activeSelf, last.enableObject [0].activeSelf, last.disableobject [0].activeSelf });
		Assert.Equal (1, last.gameManager.arrow.currentTarget);
	}

	[Fact]
	public void PlayerCarKillsAnEnemyOnlyFasterThanTwo () {
		Level level = new Level ();
		Engine.Step (0.02f);
		GameObject car = Level.Make ("Car", "PlayerCar");
		Rigidbody body = car.AddComponent<Rigidbody> ();
		// A speed of exactly 2 leaves the enemy alive and 2.5 kills it, so the car must go faster
		// than 2, not merely reach it.
		body.velocity = new Vector3 (0, 0, 2);
		level.enemy.SendMessage ("OnCollisionEnter", new Collision (car));
		Assert.False (level.enemyAI.isDead);
		body.velocity = new Vector3 (0, 0, 2.5f);
		level.enemy.SendMessage ("OnCollisionEnter", new Collision (car));
		Assert.True (level.enemyAI.isDead);
	}

	[Fact]
	public void HealthBarsFollowHealth () {
		Level level = new Level ();
		// After a first frame for Start, health of 25 and 75 out of 100 shows on the next frame as
		// a bar scale of 0.25 and a fill of 0.75.
		Level.Make ("Camera", "MainCamera");
		GameObject bar = Level.Make ("Bar", parent: Level.Make ("Canvas", parent: level.enemy.transform).transform);
		bar.AddComponent<EnemyHealthBarScript> ();
		GameObject screenBar = Level.Make ("HealthBar");
		screenBar.AddComponent<Image> ();
		screenBar.AddComponent<HealthbarScript> ().player = level.player;
		Engine.Step (0.02f);
		level.enemy.GetComponent<HealthManager> ().health = 25;
		level.player.GetComponent<HealthManager> ().health = 75;
		Engine.Step (0.02f);
		Assert.Equal (0.25f, bar.transform.localScale.x);
		Assert.Equal (0.75f, screenBar.GetComponent<Image> ().fillAmount);
		level.enemy.GetComponent<HealthManager> ().health = 0;
		Engine.Run (0.04f);
		// This relies on the stub Object's bool conversion, which turns false once Destroy has
		// marked the bar.
		Assert.False (bar);
	}

	[Fact]
	public void LevelCompletesOnceAfterItsDelayWhenEnemiesAreDefeatedOrItemsCollected () {
		Level level = new Level ();
		// One defeat reaches levelEnemies 1: control stops at once, the panel appears between 1.9
		// and 2.1 s, and a LevelFailed run afterwards, passed as an enumerator, shows no failed
		// panel.
		level.gameManager.enemiesDefeated = 1;
		Engine.Run (1.9f);
		Assert.False (level.ui.levelCompletePanel.activeSelf);
		Assert.False (level.player.GetComponent<ThirdPersonUserControl> ().ismove);
		Engine.Run (0.2f);
		Assert.True (level.ui.levelCompletePanel.activeSelf);
		Assert.Equal (0, level.gameManager.audioToDisable [0].volume);
		level.gameManager.StartCoroutine (level.gameManager.LevelFailed (0));
		Engine.Step (0.02f);
		Assert.False (level.ui.levelFailedPanel.activeSelf);

		level = new Level ();
		// With one item of two the panel stays hidden for 3 s; the second item completes the level
		// within 2.1 s.
		level.gameManager.itemCollectionLevel = true;
		level.gameManager.totalItemsToCollect = 2;
		level.gameManager.itemsCollected = 1;
		Engine.Run (3);
		Assert.False (level.ui.levelCompletePanel.activeSelf);
		level.gameManager.itemsCollected = 2;
		Engine.Run (2.1f);
		Assert.True (level.ui.levelCompletePanel.activeSelf);
	}

	[Fact]
	public void TimerShowsMinutesAndSecondsTicksFrom22AndFailsTheLevelUnderOneSecond () {
		Level level = new Level ();
		GameManager manager = level.gameManager;
		manager.explode = true;
		manager.explosion = Level.Make ("Explosion", active: false);
		manager.Level_clockTime = 83.8f;
		Engine.Step (0.1f);
		// 83.8 s after one 0.1 s frame still has 83 whole seconds, shown as 1 minute 23; at 22.5
		// the text is 00:22 and the tick sound is on.
		Assert.Equal ("01:23", manager.timerText.text);
		Assert.False (manager.timerTickSound.activeSelf);
		manager.Level_clockTime = 22.5f;
		Engine.Step (0.1f);
		Assert.Equal ("00:22", manager.timerText.text);
		Assert.True (manager.timerTickSound.activeSelf);
		// 1.05 s leaves under one second after this frame, which sets off the explosion, stops the
		// tick and fails the level 2 s later.
		manager.Level_clockTime = 1.05f;
		Engine.Step (0.1f);
		Assert.True (manager.explosion.activeSelf);
		Assert.False (manager.timerTickSound.activeSelf);
		ShownAfter (2, level.ui.levelFailedPanel);
		Assert.Equal ("00:00", manager.timerText.text);
	}

	[Fact]
	public void HackingPanelFillsWhileGroundedStartsOverWhenLeftAndCompletesAfterTwoSeconds () {
		Level level = new Level ();
		GameObject panel = Level.Make ("HackingPanel");
		HackingPanelScript hack = panel.AddComponent<HackingPanelScript> ();
		hack.gameManager = level.gameManager;
		hack.interactButton = Level.Make ("InteractButton", active: false);
		hack.hackingSplash = Level.Make ("HackingSplash").AddComponent<Image> ();
		hack.hackingSplash.fillAmount = 0;
		hack.hackingSplash.gameObject.AddComponent<AudioSource> ();
		hack.arrow = Level.Make ("Arrow", active: false).AddComponent<LookAt> ();
		hack.activateObjects = new GameObject[] { Level.Make ("Door", active: false) };
		hack.deactivateObjects = new GameObject[] { Level.Make ("Laser") };
		hack.endLevel = true;
		Collider player = level.player.GetComponent<Collider> ();
		Animator animator = level.player.GetComponent<Animator> ();

		// Standing in the trigger only shows the button, and filling waits for SetStartFilling.
		// After 1 s the fill is 0.5, so a full fill takes 2 s; one frame in the Jump state drops
		// it to 0.
		panel.SendMessage ("OnTriggerStay", player);
		Assert.True (hack.interactButton.activeSelf);
		Engine.Run (1);
		Assert.Equal (0, hack.hackingSplash.fillAmount);
		hack.SetStartFilling (true);
		Engine.Run (1);
		Assert.Equal (0.5f, hack.hackingSplash.fillAmount, 2);
		animator.Play ("Jump");
		Engine.Step (0.02f);
		Assert.Equal (0, hack.hackingSplash.fillAmount);
		animator.Play ("Grounded");
		Engine.Run (1);
		panel.SendMessage ("OnTriggerExit", player);
		Assert.False (hack.interactButton.activeSelf);
		Assert.Equal (0, hack.hackingSplash.fillAmount);
		Assert.False (hack.startFilling);

		// On the second try the hack is unfinished at 1.9 s and done by 2.1 s, and with endLevel
		// the level completes within another 2.1 s.
		panel.SendMessage ("OnTriggerStay", player);
		hack.SetStartFilling (true);
		Engine.Run (1.9f);
		Assert.True (panel.activeSelf);
		Engine.Run (0.2f);
		Assert.False (panel.activeSelf);
		Assert.True (hack.activateObjects [0].activeSelf);
		Assert.False (hack.deactivateObjects [0].activeSelf);
		Assert.True (hack.arrow.gameObject.activeSelf);
		Assert.Equal (1, hack.arrow.currentTarget);
		Engine.Run (2.1f);
		Assert.True (level.ui.levelCompletePanel.activeSelf);
	}

	// A hovercraft moving at the given speed in a level with its camera and effects.
	static HovercraftCollision Hovercraft (float speed) {
		Level level = new Level ();
		HovercraftCollision hover = Level.Make ("Hovercraft").AddComponent<HovercraftCollision> ();
		hover.gameManager = level.gameManager;
		hover.cam = Level.Make ("Camera").AddComponent<SU_CameraFollow> ();
		// Shake starts disabled so that the water crash can be seen to switch it on.
		hover.cam.gameObject.AddComponent<CameraShake> ().enabled = false;
		hover.explosion = Level.Make ("Explosion", active: false);
		hover.waterSplash = Level.Make ("WaterSplash");
		hover.gameObject.AddComponent<Rigidbody> ().velocity = new Vector3 (0, 0, speed);
		hover.gameObject.AddComponent<AudioSource> ();
		return hover;
	}

	static bool Shown (HovercraftCollision hover, bool complete) {
		UIController ui = hover.gameManager.UIController.GetComponent<UIController> ();
		return (complete ? ui.levelCompletePanel : ui.levelFailedPanel).activeSelf;
	}

	[Fact]
	public void HovercraftFailsInWaterOrAFastCrashAndCompletesWhenSlowAtTheDestination () {
		HovercraftCollision hover = Hovercraft (1);
		hover.gameObject.SendMessage ("OnTriggerEnter", Level.Make ("Sea", "Water").AddComponent<BoxCollider> ());
		Assert.True (hover.explosion.activeSelf);
		Assert.False (hover.cam.enabled);
		Assert.True (hover.cam.GetComponent<CameraShake> ().enabled);
		Engine.Run (2.6f);
		Assert.True (Shown (hover, false));

		Collider destination = Level.Make ("Destination", "Destination").AddComponent<BoxCollider> ();
		// At speed 4, reaching the destination and then crashing fails the level instead of
		// completing it; at speed 2 the crash doesn't fail, and the destination completes the
		// level within 1.1 s.
		hover = Hovercraft (4);
		hover.gameObject.SendMessage ("OnTriggerStay", destination);
		hover.gameObject.SendMessage ("OnCollisionEnter", new Collision (Level.Make ("Wall")));
		Engine.Run (2.1f);
		Assert.False (Shown (hover, true));
		Assert.True (Shown (hover, false));

		destination = Level.Make ("Destination", "Destination").AddComponent<BoxCollider> ();
		hover = Hovercraft (2);
		hover.gameObject.SendMessage ("OnCollisionEnter", new Collision (Level.Make ("Wall")));
		hover.gameObject.SendMessage ("OnTriggerStay", destination);
		Engine.Run (1.1f);
		Assert.False (Shown (hover, false));
		Assert.True (Shown (hover, true));
	}

	[Fact]
	public void LaserIsOnForOnTimeAndOffForOffTimeOverAndOver () {
		Engine.Reset ();
		GameObject laser = Level.Make ("Laser");
		BoxCollider box = laser.AddComponent<BoxCollider> ();
		MeshRenderer mesh = laser.AddComponent<MeshRenderer> ();
		laser.AddComponent<LaserEnableDisable> ();
		// The checks fall at 2.9, 3.1, 5.1 and 8.1 s of total time.
		foreach ((float seconds, bool on) in new[] { (2.9f, true), (0.2f, false), (2f, true), (3f, false) }) {
			Engine.Run (seconds);
			Assert.Equal (on, box.enabled);
			Assert.Equal (on, mesh.enabled);
		}
	}

	[Fact]
	public void TakedownTakesTheGuardOutOfTheFightAndCompletesTheLevelAfterFiveSeconds () {
		Level level = new Level ();
		Engine.Step (0.02f);
		Level1Shashka takedown = Level.Make ("Takedown").AddComponent<Level1Shashka> ();
		takedown.gameManager = level.gameManager;
		takedown.player = level.player;
		takedown.police = level.enemy;
		takedown.PlayerAttackGuardShashka ();
		Assert.False (level.enemyAI.playerDetected);
		Assert.Null (level.enemy.GetComponent<AICharacterControl> ().target);
		Assert.False (level.enemy.GetComponent<NavMeshAgent> ().enabled);
		Assert.True (level.enemy.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("Grabbed"));
		Assert.True (level.player.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("Takedown"));
		Assert.True (level.enemy.GetComponent<Rigidbody> ().isKinematic);
		// Six frames (0.12 s) free the rigidbody; ShownAfter then puts completion between 4.92 and
		// 5.12 s after the takedown.
		Engine.Run (0.12f);
		Assert.False (level.enemy.GetComponent<Rigidbody> ().isKinematic);
		ShownAfter (4.9f, level.ui.levelCompletePanel);
	}

	[Fact]
	public void MainMenuShowsAdsOnlyWhileOnOpensUnlockedLevelsAndLoadsTheChosenOne () {
		// Starts from a known store: two levels unlocked and NextLevel 4, with no ShowAds key,
		// under which ads are called and the remove-ads button shows.
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("LevelsUnlocked", 2);
		PlayerPrefs.SetInt ("NextLevel", 4);
		MainMenu menu = null;
		string opened = Output (() => menu = new MainMenu ());
		MainMenuController controller = menu.controller;
		Assert.Contains ("Interstitial ad call: MainMenu", opened);
		Assert.Contains ("Analytics screen: MainMenu", opened);
		Assert.Equal (new[] { true, true, false }, controller.levelsButt.Select (b => b.GetComponent<Button> ().interactable));
		Assert.True (controller.removeAdsButton.activeSelf);
		Assert.Contains ("Interstitial ad call: LevelSelection", Output (controller.PlayButton));
		controller.LoadLevel ();
		Assert.Equal (Swipe1.levelno, Application.loadedLevel);
		Assert.True (controller.loading.activeSelf);
		// Reading 0 rather than the default 4 shows that LoadLevel stored 0 instead of deleting
		// the key.
		Assert.Equal (0, PlayerPrefs.GetInt ("NextLevel", 4));
		controller.LoadSpecificLevel (3);
		Assert.Equal (3, Application.loadedLevel);
		Assert.Contains ("OpenURL https://play.google.com/store/apps/developer", Output (controller.More));
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details", Output (controller.Rate));
		controller.LSAnimation ();
		Assert.True (controller.LSPanel [0].activeSelf);
		controller.MMAnimation ();
		Assert.True (controller.MMPanel [0].GetComponent<ActivateOnEnable> ().EasyTweenStart.gameObject.activeSelf);

		PlayerPrefs.SetInt ("ShowAds", 0);
		opened = Output (() => menu = new MainMenu ());
		Assert.DoesNotContain ("Interstitial", opened + Output (menu.controller.PlayButton));
		Assert.False (menu.controller.removeAdsButton.activeSelf);
		// Cleared so that later tests start with no stored keys.
		PlayerPrefs.DeleteAll ();
	}

	[Fact]
	public void MoveMeMovesAndTurnsOnlyAtNormalTimeScale () {
		Engine.Reset ();
		MoveMe mover = Level.Make ("Mover").AddComponent<MoveMe> ();
		mover.translate = mover.rotate = true;
		mover.translation = new Vector3 (0, 0, 2);
		mover.rotation = new Vector3 (0, 90, 0);
		foreach (float scale in new[] { 1f, 0f }) {
			Time.timeScale = scale;
			// A translation of 2 and a rotation of 90 over a 0.5 s frame give z 1 and yaw 45, so
			// both are per second. At timeScale 0 the stub's Step still sets deltaTime to 0.5, so
			// the unchanged values show MoveMe stops by itself; Engine.Reset later restores the
			// scale.
			Engine.Step (0.5f);
			Assert.Equal (1, mover.transform.position.z, 3);
			Assert.Equal (45, mover.transform.eulerAngles.y, 3);
		}
	}

	[Fact]
	public void FadingPlaysItsTweenAtStart () {
		Engine.Reset ();
		Fading fading = Level.Make ("Fading").AddComponent<Fading> ();
		fading.EasyTweenStart = Level.Make ("FadeImage", active: false).AddComponent<EasyTween> ();
		Engine.Step (0.02f);
		Assert.True (fading.EasyTweenStart.gameObject.activeSelf);
	}

	[Fact]
	public void ArrowsPointAtTheirCurrentTargetAndMoveOn () {
		Engine.Reset ();
		Transform east = Level.Make ("East").transform, north = Level.Make ("North").transform;
		east.position = new Vector3 (10, 0, 0);
		north.position = new Vector3 (0, 0, 10);
		LookAt arrow = Level.Make ("Arrow").AddComponent<LookAt> ();
		LookAt2D arrow2D = Level.Make ("Arrow2D").AddComponent<LookAt2D> ();
		// Seen from the origin, the east target gives LookAt a yaw of 90 (atan2 of 10 and 0), and
		// LookAt2D, with a player facing yaw 0, gives z of 0 less 90; the north target gives 0 for
		// both.
		arrow.targets = arrow2D.targets = new Transform[] { east, north };
		arrow2D.player = Level.Make ("Player").transform;
		foreach (float yaw in new[] { 90f, 0f }) {
			Engine.Step (0.02f);
			Assert.Equal (yaw, arrow.transform.eulerAngles.y, 3);
			Assert.Equal (-yaw, arrow2D.transform.localEulerAngles.z, 3);
			arrow.IncrementTarget ();
			arrow2D.IncrementTarget ();
		}
	}

	[Fact]
	public void CompletedLevelOpensTheNextWithoutLoweringAndFailedLevelShowsItsPanel () {
		Level level = new Level ();
		// Cleared after the Level is built, so no earlier unlock counts; completing scene 2 stores
		// 3, and completing scene 1 then would store 2, which is lower, so 3 stays.
		PlayerPrefs.DeleteAll ();
		Application.loadedLevel = 2;
		level.ui.LevelComplete ();
		Assert.True (level.ui.levelCompletePanel.activeSelf);
		Assert.Equal (3, PlayerPrefs.GetInt ("LevelsUnlocked", 1));
		Application.loadedLevel = 1;
		level.ui.LevelComplete ();
		Assert.Equal (3, PlayerPrefs.GetInt ("LevelsUnlocked", 1));
		Assert.False (level.ui.levelFailedPanel.activeSelf);
		level.ui.LevelFailed ();
		Assert.True (level.ui.levelFailedPanel.activeSelf);
	}
}
