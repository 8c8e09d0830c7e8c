/*
 * Runs the main menu. It unlocks level buttons from saved prefs and shows ads and the remove-ads
 * button by the ShowAds pref. It also plays panel tweens, loads levels and opens store pages.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour {

	public GameObject loading;
	public GameObject[] MMPanel;
	public GameObject[] LSPanel;
	public int maxLevelsUnlocked;
	public GameObject[] levelsButt;
	public GameObject fireParticle;
	public CanvasScaler cs;
	public GameObject removeAdsButton;
	public GoogleAnalyticsV4 gv;

	void OnEnable ()
	{
		// ShowAds defaults to 1, so ads show unless 0 has been saved.
		if (PlayerPrefs.GetInt ("ShowAds", 1) == 1) {
			AlternateAdCall.CallInterstitialAd ("MainMenu");
		}
	}

	// Use this for initialization
	void Start () {
		gv = GameObject.Find ("GAv4").GetComponent<GoogleAnalyticsV4> ();
		gv.LogScreen (Application.loadedLevelName);
		// LevelsUnlocked defaults to 1 and must not exceed levelsButt.Length. The first N buttons
		// become interactable.
		maxLevelsUnlocked = PlayerPrefs.GetInt ("LevelsUnlocked", 1);
		for (int i = 0; i < maxLevelsUnlocked; i++) {
			levelsButt [i].GetComponent<Button> ().interactable = true;
		}
		if (PlayerPrefs.GetInt ("ShowAds", 1) == 1) {
			removeAdsButton.SetActive (true);
		} else if (PlayerPrefs.GetInt ("ShowAds", 1) == 0) {
			removeAdsButton.SetActive (false);
		}
	}	

	public void LSAnimation()
	{
		foreach (GameObject i in LSPanel) {
			i.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
		}
	}

	public void MMAnimation()
	{
		foreach (GameObject i in MMPanel) {
			i.GetComponent<ActivateOnEnable>().StartCoroutine ("PlayTween");
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void PlayButton()
	{
		this.gameObject.GetComponent<AudioSource>().Play();
		if (PlayerPrefs.GetInt ("ShowAds", 1) == 1) {
			AlternateAdCall.CallInterstitialAd ("LevelSelection");
		}
	}

	public void BackToMM()
	{
		this.gameObject.GetComponent<AudioSource>().Play();
		LSAnimation ();
	}

	public void LoadLevel()
	{
		this.loading.SetActive (true);
		// The level index comes from the static Swipe1.levelno. The call returns, so NextLevel is
		// still reset to 0 afterward.
		Application.LoadLevel (Swipe1.levelno);
		PlayerPrefs.SetInt ("NextLevel", 0);
	}

	public void LoadSpecificLevel(int n)
	{
		this.loading.SetActive (true);
		Application.LoadLevel (n);
		PlayerPrefs.SetInt ("NextLevel", 0);
	}

	public void More()
	{
		this.gameObject.GetComponent<AudioSource>().Play();
		// More and Rate play the click sound and open external store pages.
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

    public void Rate()
	{
		this.gameObject.GetComponent<AudioSource>().Play();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.mental.hospital.escape");
	}

}
