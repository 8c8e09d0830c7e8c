// Stand-in for Unity's Standard Assets third-person characters: only what the game's scripts call.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson {

	/// <summary>
	/// The player's control; the game sets ismove false to stop it when a level ends.
	/// </summary>
	public class ThirdPersonUserControl : MonoBehaviour {
		public bool ismove = true;
	}

	/// <summary>
	/// Each frame, while it has a target, sends its NavMeshAgent to the target's position.
	/// </summary>
	public class AICharacterControl : MonoBehaviour {
		public Transform target;

		void Update () {
			if (target) GetComponent<NavMeshAgent> ().SetDestination (target.position);
		}
	}
}
