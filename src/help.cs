using UnityEngine;


/// <summary>
/// Splash screen: after 5 seconds it moves on to build index 2.
/// </summary>
public class help : MonoBehaviour {



	AndroidJavaClass exitClass;

	AndroidJavaObject exitClassObject;

	// Use this for initialization

	void Start () {

		// The method name is passed as a string, so renaming redirect silently breaks the
		// redirect.
		Invoke("redirect" , 5);

	}



	// Update is called once per frame

	void Update () {

	}





	void redirect(){

		Application.LoadLevel(2);

	}

}
