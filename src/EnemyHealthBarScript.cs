/*
 * Scales this bar's x axis to the current/max health of the HealthManager two parents up and turns
 * it toward the main camera each physics step. Once health reaches zero it destroys itself.
 */
using UnityEngine;

public class EnemyHealthBarScript : MonoBehaviour {

	public GameObject mainCam;
	public int maxHealth;
	public int health;
    public Transform myTransform;
	public HealthManager hm;
	public Vector3 guu;


	// Use this for initialization
	void Start () {
		myTransform = GetComponent<Transform>();
		hm = transform.parent.transform.parent.GetComponent<HealthManager>();
		// Max is captured at Start. With 200 at start and 50 now, the x scale is 0.25.
		maxHealth = hm.health;
		health = hm.health;
	}
	
	void FixedUpdate () {
		// Tests the value cached on the previous step, so destruction comes one step after health
		// reaches zero.
		if(health > 0){

			if (!mainCam) {
				mainCam = GameObject.FindGameObjectWithTag ("MainCamera");
			}

			    health = hm.health;
		    	guu = new Vector3 ((float)health / maxHealth, 1, 1);
				
			    myTransform.localScale = guu;
			    myTransform.LookAt(mainCam.transform);
			

		}else{
			Destroy (gameObject); //When health is less than or equal to zero, destroy itself.
		}
	}
}
