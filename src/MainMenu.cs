/*
 * Runs the main menu. Awake sets up the banner and loads two interstitials, and Start shows the
 * banner and plays looping music. Start also shows an interstitial once isBack is set. On each
 * click, Mybutton hit checks handle the play, more and feedback buttons, and a second raycast
 * handles the exit dialog buttons by collider name. Escape alternates through the static ads flag:
 * one press shows the exit interstitial, and the next opens the exit dialog.
 */
using UnityEngine;




public class MainMenu : MonoBehaviour {



	AndroidJavaClass exitClass;

	AndroidJavaObject exitClassObject;



	public AudioClip sound_touch;

	public AudioSource mainmenuSource;

	public AudioClip Menubackground;



	public GameObject Buttons;

	public GameObject PlayButton;

	public GameObject FeedbackButton;

	public GameObject MoreButton;



	public GameObject Dialog_exit;



	private Ray ray;

	private RaycastHit hit;

	/// <summary>
	/// isBack is static, so it survives scene loads. Play sets it, so a later return to this menu
	/// in the same session shows the interstitial in Start.
	/// </summary>
	public static bool isBack;



	static bool ads = true;



	// Use this for initialization

	void Awake()

	{

		MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);

		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);

		MoPubAds.loadAd(MoPubAds._interstitialOnExit);



	}



	void Start () {

		MoPubAds.showBanner();

		if(isBack)

			MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);

		mainmenuSource = gameObject.AddComponent<AudioSource>();

		mainmenuSource.clip = Menubackground;

		mainmenuSource.loop = true;

		mainmenuSource.playOnAwake = false;

		mainmenuSource.rolloffMode = AudioRolloffMode.Linear;

		mainmenuSource.Play();

		if(Application.platform == RuntimePlatform.Android)

		{

			exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");

			exitClassObject = exitClass.CallStatic<AndroidJavaObject> ("instance");

			exitClassObject.Call("CreateExitDialog");

		}

		

	}



	// Update is called once per frame

	void Update () {

		

		if(Input.GetMouseButtonDown(0))

		{

			if(Mybutton.HitChecker(PlayButton, Camera.main))

			{

				audio.PlayOneShot(sound_touch);

				mainmenuSource.PlayDelayed(5f);

				isBack = true;

				Application.LoadLevel(1);

			}

			// The one-argument HitChecker casts from Camera.main, as the call above does. It needs
			// a Mybutton whose Start has run in this scene.
			if(Mybutton.HitChecker(MoreButton))

			{

				audio.PlayOneShot(sound_touch);

				Application.OpenURL("market://search?q=Allaro+-+3D+Games+Master");

			}



			if(Mybutton.HitChecker(FeedbackButton))

			{

				audio.PlayOneShot(sound_touch);

				AGameUtils.SendFeedbackMail();

			}

			



		}

		if(Input.GetKeyDown(KeyCode.Escape))

		{

			if(ads){

				MoPubAds.showAd(MoPubAds._interstitialOnExit);

				ads = false;

			}

			else{

				Dialog_exit.SetActive(true);

				Buttons.SetActive(false);

				ads = true;

			}

		}



		if(Input.GetMouseButtonDown(0))

		{

			

			ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			

			if(Physics.Raycast(ray,out hit))

			{

				

				if(hit.collider.name == "Exit_Yes"){

					Application.Quit();

				}

				if(hit.collider.name == "Exit_No"){

					Buttons.SetActive (true);

					Application.LoadLevel(Application.loadedLevel);

					Dialog_exit.SetActive(false);

				}

			}

		}

		

	}

}
