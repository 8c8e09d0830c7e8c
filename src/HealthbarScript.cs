/*
 * Fills the UI image to the player's current/max health each frame, with max read from
 * HealthManager at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthbarScript : MonoBehaviour {
	public  float maxHealth;
	public float currentHealth;
	public GameObject player;
	public Image healthbar;

	// Use this for initialization
	void Start () {
		Debug.Log (player.name);
		maxHealth = player.GetComponent<HealthManager>().health;
		currentHealth = player.GetComponent<HealthManager>().health;
		healthbar = GetComponent<Image> ();
	}
	
	// Update is called once per frame
	void Update () {
		currentHealth = player.GetComponent<HealthManager>().health;
        // Float fields avoid integer division. For example, 30 of 120 gives 0.25.
        healthbar.fillAmount = (currentHealth / maxHealth);
	}
}
