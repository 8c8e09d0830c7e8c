// Stand-in for the UI tween asset (EasyTween): opening and closing an object here activates or
// deactivates it, with no animation.
using System.Collections;
using UnityEngine;

public class EasyTween : MonoBehaviour {

	/// <summary>
	/// Opens the object if closed and closes it if open.
	/// </summary>
	public void OpenCloseObjectAnimation () {
		gameObject.SetActive (!gameObject.activeSelf);
	}
}

public class ActivateOnEnable : MonoBehaviour {
	public EasyTween EasyTweenStart;

	IEnumerator PlayTween () {
		if (!EasyTweenStart.gameObject.activeSelf) EasyTweenStart.OpenCloseObjectAnimation ();
		yield break;
	}
}
