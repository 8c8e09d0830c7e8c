using UnityEngine;

/// <summary>
/// Screen arrow that turns about z to point the way from the player to its current target; up on
/// the screen is the player's facing. IncrementTarget moves on to the next target.
/// </summary>
public class LookAt2D : MonoBehaviour {

	public Transform player;
	public Transform[] targets;
	public int currentTarget;

	void Update () {
		if (currentTarget < targets.Length) {
			Vector3 way = targets [currentTarget].position - player.position;
			// A positive turn about z points the arrow to the left, so a target on the right is negative.
			transform.localEulerAngles = new Vector3 (0, 0, player.eulerAngles.y - Mathf.Atan2 (way.x, way.z) * Mathf.Rad2Deg);
		}
	}

	public void IncrementTarget()
	{
		currentTarget++;
	}
}
