/*
 * Runs the level-select screen. Awake reads the saved LevelOpen count, sets it to 1 when it is
 * zero and caps it at 5. Each frame, Update enables the collider and hides the sprite of the first
 * levelOpen entries in levels. A click that hits a collider loads the scene named after it, or the
 * previous build index when it hits backBtn. Escape on Android also goes back.
 */
using UnityEngine;




public class LevelSelection : MonoBehaviour {



	AndroidJavaClass exitClass;

	AndroidJavaObject exitClassObject;

	public AudioClip click_sound;

	public AudioSource mainmenuSource;



	public bool check;



	public GameObject backBtn;

	private RaycastHit hit;



	public GameObject[] levels;

	[Range (0, 5)]

	public int  levelOpen ;



	// Use this for initialization



	void Awake()

	{

		MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);

		Debug.Log(PlayerPrefs.GetInt("LevelOpen"));

		if( PlayerPrefs.GetInt("LevelOpen") == 0)

			PlayerPrefs.SetInt("LevelOpen", 1);



		// Finishing the last of the five levels leaves LevelOpen at 6, so it is clamped back to 5
		// from 6 up, keeping levelOpen within the levels array used in Update.
		if( PlayerPrefs.GetInt("LevelOpen") >= 6)

			PlayerPrefs.SetInt("LevelOpen", 5);

		

		levelOpen = PlayerPrefs.GetInt("LevelOpen");

	}

	void Start () {

		MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);

		mainmenuSource = gameObject.AddComponent<AudioSource>();



		if(Application.platform == RuntimePlatform.Android)

		{

			exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");

			exitClassObject = exitClass.CallStatic<AndroidJavaObject> ("instance");

			exitClassObject.Call("CreateExitDialog");

		}



	}



	// Update is called once per frame

	void Update () {

		// This runs every frame, and levels must hold at least levelOpen entries; for example, a
		// levelOpen of 3 unlocks levels[0] to levels[2].
		for (int i=0; i< (levelOpen); i++)

		{

			levels[i].GetComponent<BoxCollider>().enabled = true;

			levels[i].GetComponent<SpriteRenderer>().enabled = false;

		}



		check = Physics.Raycast( Camera.main.ScreenPointToRay(Input.mousePosition),out hit);



		if(check && (Input.GetMouseButtonDown (0)))

		{

			audio.PlayOneShot(click_sound);

			if(hit.collider != null && hit.collider.gameObject != backBtn)

			{



				// The collider's name must match a scene name in the build, because LoadLevel
				// receives it as a scene name.
				Application.LoadLevel(hit.collider.name);

			}else{

				Application.LoadLevel(Application.loadedLevel - 1);

			}



		}

		if(Input.GetKeyUp(KeyCode.Escape)){

			if(Application.platform == RuntimePlatform.Android)

			{

				Application.LoadLevel(Application.loadedLevel-1);

			}

			

		}

	}

}
