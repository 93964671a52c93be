using UnityEngine;




/// <summary>
/// Runs the mode-select screen. Start shows the selection interstitial and starts looping music. On
/// each click, Update tests three buttons through Mybutton and loads build index 3 for career, 9
/// for free drive and 0 for back. On Android, Escape also returns to index 0.
/// </summary>
public class ModeSelection : MonoBehaviour {



	AndroidJavaClass exitClass;

	AndroidJavaObject exitClassObject;

	public GameObject freeDriveMode;

	public GameObject careerMode;

	public GameObject back;

	public AudioSource mainmenuSource;

	public AudioClip Menubackground;

	// Use this for initialization

	void Awake()

	{

		MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);

	}



	void Start () {



		MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);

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

				// The three tests are separate ifs, and each casts its own ray from the mouse
				// position.
				if(Mybutton.HitChecker(careerMode, Camera.main))

				{

					Application.LoadLevel(3);

				}

			

				if(Mybutton.HitChecker(freeDriveMode))

				{

					Application.LoadLevel(9);

				}



				if(Mybutton.HitChecker(back))

				{

					Application.LoadLevel(0);

				}

		}

		if(Input.GetKeyUp(KeyCode.Escape)){

			if(Application.platform == RuntimePlatform.Android){

				Application.LoadLevel(0);

			}

			

		}

	}

}
