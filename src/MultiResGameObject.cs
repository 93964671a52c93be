/*
 * Rescales the object's local x scale and x position once, in Start, by the factor 480 / 800 times
 * screen width over height. MultiresScale and MultiresPosition switch each change on or off.
 */
using UnityEngine;




public class MultiResGameObject : MonoBehaviour {





	public bool MultiresPosition = true;

	public bool MultiresScale = true;

	// Use this for initialization

	void Start () {



		float currentWidth  = Screen.width;

		float currentHeight = Screen.height;

		float currentScaleX;

		float currentScaleY;

		float newScaleX;

		float newScaleY;



		//Scale

		currentScaleX = this.transform.localScale.x;

		currentScaleY = this.transform.localScale.y;

		// On a 1280 by 720 screen, an x scale of 1 becomes 1 * 480 / 800 * 1280 / 720 ≈ 1.067.
		// Only the x value is applied below.
		newScaleX = currentScaleX * 480 / 800 * currentWidth / currentHeight;

		newScaleY = currentScaleY * 800 / 480 * currentWidth / currentHeight;



		if(MultiresScale)

		{

			this.transform.localScale = new Vector3(newScaleX, this.transform.localScale.y, this.transform.localScale.z);



		}



		//Position



		if(MultiresPosition)

		{

			// Position uses the same factor on x and keeps y and z.
			float currentPosX = this.transform.localPosition.x; //grab the current position



		

			//Recalculate position and apply

			float posX = currentPosX * 480 / 800 * currentWidth / currentHeight; 

			this.transform.localPosition = new Vector3(posX, this.transform.localPosition.y, this.transform.localPosition.z);



		}

	}

}
