using UnityEngine;

public class Fading : MonoBehaviour
{
	// This is the object which contains the animation prefab
	public EasyTween EasyTweenStart;

	void Start()
	{
		// This function will fade the image onto the screen
		FadeInOut ();
	}

	void Update()
	{

	}

	/// <summary>
	/// Plays the configured tween on this object; EasyTweenStart must be set in the inspector or
	/// this throws.
	/// </summary>
	public void FadeInOut ()
	{
		// Using the EasyTween call OpenCloseObjectAnimation. We then pass in the in variable of the EasyTween Object
		//  So EasyTweenStart refers to the object which contains the prefab for the image fade
		// So EasyTweenStart is the in variable of in the inspector below there is an OpenCloseObjectAnimation script
		// pass this into the function OpenCloseObjectAnimation so it knows how what to do and how to define the transition
		EasyTweenStart.OpenCloseObjectAnimation ();
	}

}
