using UnityEngine;

/// <summary>
/// maxHealth is taken from the inspector health value at start.
/// </summary>
public class HealthManager : MonoBehaviour {

	public int maxHealth;
	public int health;
	// Use this for initialization
	void Start () {
		maxHealth = health;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
