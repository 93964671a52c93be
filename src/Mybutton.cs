/*
 * Reports whether a click ray hits a given GameObject. The static HitChecker calls go through an
 * instance that Start stores, so they work only after some Mybutton's Start has run.
 */
using UnityEngine;

public class Mybutton : MonoBehaviour {
	RaycastHit hit;
	Ray ray;

	public static Mybutton mybutton;
	// Use this for initialization
	void Start () {
		mybutton = this;
	}

   public static bool HitChecker(GameObject button){

		return mybutton.Basichit(button);

	}

	public static bool HitChecker(GameObject button, Camera hcamera){
		
		return mybutton.Basichit(button, hcamera);
		
	}
	public bool Basichit(GameObject button){
		
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		// Only the nearest collider along the ray counts, so a button behind another collider
		// returns false.
		if(Physics.Raycast(ray,out hit))
		{
			if(hit.collider.gameObject == button)
			{
				return true;
			}else{
				return false;
			}
		}else{
			return false;
		}
	}

	public bool Basichit(GameObject button, Camera camera){

		ray = camera.ScreenPointToRay(Input.mousePosition);
		
		if(Physics.Raycast(ray,out hit))
		{
			if(hit.collider.gameObject == button)
			{
				return true;
			}else{
				return false;
			}
		}else{
			return false;
		}
	}

}
