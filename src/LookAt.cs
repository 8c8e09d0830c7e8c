using UnityEngine;

/// <summary>
/// 3D arrow that faces its current target each frame; IncrementTarget moves on to the next one.
/// </summary>
public class LookAt : MonoBehaviour {

	public Transform[] targets;
	public int currentTarget;

	void Update () {
		if (currentTarget < targets.Length) {
			transform.LookAt (targets [currentTarget]);
		}
	}

	public void IncrementTarget()
	{
		currentTarget++;
	}
}
