using UnityEngine;




public class TyreRotate : MonoBehaviour {



	// Use this for initialization

	void Start () {

	

	}

	

	// Update is called once per frame

	void Update () {

		// Like the wheels in MoveForward, the tyre's position values are passed as x and y
		// rotation angles, not just the z spin.
		transform.Rotate (transform.position.x, transform.position.y, 20 * Time.deltaTime);

	}

}
