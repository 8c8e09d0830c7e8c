using UnityEngine;

/// <summary>
/// The level selection; levelno is the scene that the main menu's LoadLevel opens.
/// </summary>
public class Swipe1 : MonoBehaviour {

	public static int levelno = 1;
}
