using UnityEngine;

/// <summary>
/// Shows the level's end panels; a completed level also opens the next one in the main menu.
/// </summary>
public class UIController : MonoBehaviour {

	public GameObject levelCompletePanel;
	public GameObject levelFailedPanel;

	public void LevelComplete()
	{
		levelCompletePanel.SetActive (true);
		// The main menu is scene 0 and level n is scene n, so the next level is this scene plus one;
		// LevelsUnlocked is never lowered.
		if (PlayerPrefs.GetInt ("LevelsUnlocked", 1) < Application.loadedLevel + 1) {
			PlayerPrefs.SetInt ("LevelsUnlocked", Application.loadedLevel + 1);
		}
	}

	public void LevelFailed()
	{
		levelFailedPanel.SetActive (true);
	}
}
