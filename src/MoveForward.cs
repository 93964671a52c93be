using UnityEngine;




/// <summary>
/// Drives the player vehicle along world z and handles its on-screen controls. Each click is
/// raycast twice per frame. The first pass handles the pause, gear, camera, brake, horn and light
/// buttons, and the second handles the pause dialog buttons by collider name. While isStart is set,
/// speed rises 0.1 per frame up to 30 and the car and eight wheels move. isBreak clears isStart and
/// lowers speed 0.2 per frame until it goes negative. A collision stops both modes, and pause saves
/// them in wasStart and wasBreak so that resume can restore them.
/// </summary>
public class MoveForward : MonoBehaviour {





	AndroidJavaClass exitClass;

	AndroidJavaObject exitClassObject;



	public float speed;

	public GameObject Buttons;

	public GameObject paused;

	public GameObject gar;

	public GameObject Break;

	public GameObject horn;

	public GameObject camra;

	public GameObject diper;

	public GameObject light;



	public GameObject wheel1;

	public GameObject wheel2;

	public GameObject wheel3;

	public GameObject wheel4;

	public GameObject wheel5;

	public GameObject wheel6;

	public GameObject wheel7;

	public GameObject wheel8;

	public GameObject camra_rotate;

	/// <summary>
	/// A brake press sets isBreak without clearing isStart. The isStart block therefore runs once
	/// more, and the isBreak block clears isStart later in the same frame.
	/// </summary>
	private bool isStart;

	private bool isBreak;

	// What the car was doing when paused, so that resume carries on with it.
	private bool wasStart;

	private bool wasBreak;

	public GameObject Dialog_paused;



	public AudioClip hornSound;

	public AudioSource soundSource;



	Sprite gar1;

	Sprite gar2;

	Sprite horn1;

	Sprite horn2;

	Sprite camera1;

	Sprite camera2;



	private RaycastHit hit;

	private Ray ray;



	bool isLight = true;

	bool checkSprite = true;



	private int sp;



	/// <summary>
	/// Together, these two flags pick one of three camera positions, which the camera button cycles
	/// through.
	/// </summary>
	private bool isCameraView = true;

	private bool isCameraView2;



	static bool ads = true;



	// Use this for initialization

	void Awake()

	{

		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);

		MoPubAds.hideBanner();

	}

	void Start () {



		soundSource = gameObject.AddComponent<AudioSource>();



		gar1 = Resources.Load<Sprite>("Controls/btns1");

		gar2= Resources.Load<Sprite>("Controls/btns");

		horn1= Resources.Load<Sprite>("btns/horn");

		horn2= Resources.Load<Sprite>("btns/press/hornp");

		camera1= Resources.Load<Sprite>("btns/camra");

		camera2= Resources.Load<Sprite>("btns/press/camra");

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



			ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			

			if(Physics.Raycast(ray,out hit))

			{

				if(hit.collider.gameObject == paused)

				{	

					// Pause mutes this object's audio source, saves both modes and stops the car.
					// The banner stays visible while paused.
					audio.volume = 0;

					wasStart = isStart;

					wasBreak = isBreak;

					isStart = false;

					isBreak = false;

					MoPubAds.showBanner();

					Dialog_paused.SetActive(true);

					Buttons.SetActive(false);

				}



				if(hit.collider.gameObject == gar)

				{



					isBreak = false;

					isStart = true;



					gar.GetComponent<SpriteRenderer>().sprite= gar2;



				}



				if(hit.collider.gameObject == camra)

				{

					camra.GetComponent<SpriteRenderer>().sprite= camera2;

					if(isCameraView)

					{

						// Three presses rotate camra_rotate about y by 314, -274 and -40 degrees.
						// These sum to 0, so the view returns to where it started.
						camra_rotate.transform.Rotate(0f, 314f, 0f);

						isCameraView = false;

						isCameraView2 = true;	

					}else if(isCameraView2){

						camra_rotate.transform.Rotate(0f, -274f, 0f);

						isCameraView2 = false;

					}

					else

					{

						camra_rotate.transform.Rotate(0f, -40f, 0f);

						isCameraView = true;	

					}

					

					// Restores the unpressed camera sprite after 2 seconds. The string must match
					// the method name cameraSpriteChange.
					Invoke("cameraSpriteChange",2f);

				}

				

				if(hit.collider.gameObject == Break)

				{

					// Braking is ignored while the vehicle is stopped, even with speed left from a
					// collision.
					if(isStart && speed > 0f)

					{

						isBreak = true;

					}



				}



				if(hit.collider.gameObject == horn)

				{

					horn.GetComponent<SpriteRenderer>().sprite=horn2;

					audio.PlayOneShot(hornSound);

					Invoke("hornSpriteChange",2f);

				}



				if(hit.collider.gameObject == diper)

				{

					if(isLight)

					{

						light.SetActive(true);

						isLight = false;

					}

					else

					{

						light.SetActive(false);

						isLight = true;

					}

					

				}



			}

		}





		if(isStart)

		{

			transform.position = new Vector3(transform.position.x , transform.position.y , transform.position.z + Time.deltaTime * speed);

			// Each wheel spins about its z axis by the distance of this frame.
			wheel1.transform.Rotate(0f, 0f, speed * Time.deltaTime);

			wheel2.transform.Rotate(0f, 0f, speed * Time.deltaTime);



			wheel3.transform.Rotate(0f, 0f, speed * Time.deltaTime);

			wheel4.transform.Rotate(0f, 0f, speed * Time.deltaTime);



			wheel5.transform.Rotate(0f, 0f, speed * Time.deltaTime);

			wheel6.transform.Rotate(0f, 0f, speed * Time.deltaTime);



			wheel7.transform.Rotate(0f, 0f, speed * Time.deltaTime);

			wheel8.transform.Rotate(0f, 0f, speed * Time.deltaTime);

			// The step is per frame and is not scaled by time. From 0, about 300 frames bring
			// speed to 30, where it stops growing.
			if(speed < 30f)

			{

				speed = speed + 0.1f ;

			}

		}



		if(isBreak)

		{

			isStart = false;

			transform.position = new Vector3(transform.position.x , transform.position.y, transform.position.z + Time.deltaTime * speed);



			gar.GetComponent<SpriteRenderer>().sprite= gar1;



			// From 30, the 0.2 steps take about 150 frames. The car keeps moving at the falling
			// speed until speed drops below zero, which ends braking.
			if(speed > 0f)

				speed = speed - 0.2f ;

			if(speed <0f)

				isBreak =false;

		}



		// This second pass over the same click checks the pause dialog. It runs after the movement
		// blocks, so a resume takes effect from the next frame.
		if(Input.GetMouseButtonDown(0))

		{

			ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			

			if(Physics.Raycast(ray,out hit))

			{



				if(hit.collider.name == "Pause_Resume"){

					audio.volume = 1;

					isStart = wasStart;

					isBreak = wasBreak;

					MoPubAds.hideBanner();

					Dialog_paused.SetActive(false);

					Buttons.SetActive(true);

				}



				if(hit.collider.name == "Pause_Restart"){

					// ads is static, so successive restarts alternate between showing the
					// interstitial and skipping it, even across scene reloads.
					if (ads) {

						MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);

						ads = false;

					}

					else{

						ads = true;

					}

					audio.volume = 0;

					Application.LoadLevel(Application.loadedLevel);

					Dialog_paused.SetActive(false);

					Buttons.SetActive(true);

				}



				if(hit.collider.name == "Pause_Main"){

					Application.LoadLevel(0);

					Dialog_paused.SetActive(false);

				}

			}

		}



	}



	/// <summary>
	/// A collision stops both modes but keeps speed, so a later gear press resumes from that speed.
	/// </summary>
	void OnCollisionEnter()

	{

		isStart = false;

		isBreak = false;



	}



	void hornSpriteChange(){

		horn.GetComponent<SpriteRenderer>().sprite=horn1;

	}



	void cameraSpriteChange(){

		camra.GetComponent<SpriteRenderer>().sprite=camera1;

	}



}
