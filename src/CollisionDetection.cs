using UnityEngine;




public class CollisionDetection : MonoBehaviour {



	public GameObject Dialog_TaskFialed;

	public GameObject Dialog_TaskComplete;

	public GameObject Buttons;



	private Ray ray;

	private RaycastHit hit;

	/// <summary>
	/// Static so the alternation survives scene reloads: an interstitial shows only on every other
	/// restart.
	/// </summary>
	static bool ads = true;

	// Use this for initialization



	void Awake()

	{

		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);

		MoPubAds.hideBanner();

	}

	void Start () {

		

	}

	

	// Update is called once per frame

	void Update () {



		if(Input.GetMouseButtonDown(0))

		{



			ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			

			if(Physics.Raycast(ray,out hit))

			{



				// Dialog buttons are matched by collider name, so renaming these objects in the
				// scene breaks the menu.
				if(hit.collider.name == "TaskFailed_Restart"){

					if (ads) {

						MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);

						ads = false;

					}

					else{

						ads = true;

					}

					// LoadLevel takes effect after this frame ends, so the SetActive calls below
					// still run on the old scene.
					Application.LoadLevel(Application.loadedLevel);

					Buttons.SetActive (true);

					Dialog_TaskFialed.SetActive(false);

				}



				if(hit.collider.name == "TaskFailed_Main"){

					Application.LoadLevel(0);

					Dialog_TaskFialed.SetActive(false);

				}



				if(hit.collider.name == "TaskComplete_Restart"){

					if (ads) {

						MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);

						ads = false;

					}

					else{

						ads = true;

					}

					Application.LoadLevel(Application.loadedLevel);

					Buttons.SetActive (true);

					Dialog_TaskComplete.SetActive(false);

				}



				if(hit.collider.name == "TaskComplete_Main"){

					Application.LoadLevel(0);

					Dialog_TaskComplete.SetActive(false);

				}



				if(hit.collider.name == "TaskComplete_Next"){

					// Assumes the next level sits at the following build index; on the last level
					// this goes past the level list.
					Application.LoadLevel(Application.loadedLevel + 1);

					Dialog_TaskComplete.SetActive(false);

				}

			}

		}



		



	}



	void OnTriggerEnter(Collider stop)

	{



		// Reaching the trigger named "stop" counts as a completed task; finishing the last open level
		// unlocks the next one.
		if(stop.collider.name == "stop")

		{

			if(Application.platform == RuntimePlatform.Android)

			{

				Debug.Log("*** Chartboost Interstitial() Called  ");

			}

			MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);

			

			Dialog_TaskComplete.SetActive(true);

			// Build index 9 is the scene ModeSelection opens for free drive, so finishing it
			// unlocks nothing. Level n sits at build index n + 3; a replay unlocks nothing.
			if(Application.loadedLevel != 9 && PlayerPrefs.GetInt("LevelOpen") == Application.loadedLevel - 3)

				PlayerPrefs.SetInt("LevelOpen", PlayerPrefs.GetInt("LevelOpen") + 1);

			Buttons.SetActive (false);

			Debug.Log("Task Complete");

			

		}

	}

	void OnCollisionEnter(Collision barrier)

	{

		// Only the collider named "polySurface1" counts as a barrier hit; other collisions do not
		// fail the task.
		if(barrier.collider.name == "polySurface1")

		{

			MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);

			Dialog_TaskFialed.SetActive(true);

			Buttons.SetActive(false);

			Debug.Log("Task Failed");

		}

	}

}
