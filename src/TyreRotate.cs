using UnityEngine;




public class TyreRotate : MonoBehaviour {



	// Use this for initialization

	void Start () {

	

	}

	

	// Update is called once per frame

	void Update () {

		// Like the wheels in MoveForward, the tyre spins about its z axis only.
		transform.Rotate (0f, 0f, 20 * Time.deltaTime);

	}

}
