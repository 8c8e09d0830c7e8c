/*
 * Trigger on a forearm collider that deals damage when it touches an object with one of three
 * tags. With ps set, a player swing damages an EnemyAI or NPCScript while its canBeHit is true.
 * With eai set, an enemy swing damages a PlayerScript once and clears hitting.
 */
using UnityEngine;

public class HitCheck : MonoBehaviour {

	public PlayerScript ps;
	public EnemyAI eai;
	public string HitObjectTag = "Enemy";
	public string HitObjectTag2 = "OtherPlayer";
	public string HitObjectTag3 = "NPC";
	public int damage = 50;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag(HitObjectTag) || col.gameObject.CompareTag(HitObjectTag2) || col.gameObject.CompareTag(HitObjectTag3)) {
			Debug.Log (col.gameObject.name + " " + gameObject.name);
			// Only the object with this exact name deals damage.
			if (gameObject.name == "mixamorig:RightForeArm") { //right forearm
				if (ps) {
					Debug.Log ("ps");
					if (ps.hitting) {
						if(col.GetComponent<EnemyAI>())
						{
							if (col.GetComponent<EnemyAI> ().canBeHit) {
								// Closing canBeHit before GetHit means one swing that re-enters
								// the trigger lands once.
								col.GetComponent<EnemyAI> ().SetCanBeHit ();
								col.gameObject.GetComponent<EnemyAI> ().GetHit (damage);
								Debug.Log ("Player hit");
							}
						}
						else if(col.GetComponent<NPCScript>())
						{
							if (col.GetComponent<NPCScript> ().canBeHit) {
								col.GetComponent<NPCScript> ().SetCanBeHit ();
								col.gameObject.GetComponent<NPCScript> ().GetHit (damage);
								Debug.Log ("Player hit NPC");
							}
						}
						else
						{

						}
					}
				} else if (eai) {
					Debug.Log ("eai");
					if (eai.hitting && col.GetComponent<PlayerScript> ()) {
						Debug.Log ("enemyhitting");
						col.gameObject.GetComponent<PlayerScript> ().GetHit (damage);
						// Clearing hitting limits each SetHittingTrue window to a single hit.
						eai.hitting = false;
					}
				}
			}
		}
	}
}
