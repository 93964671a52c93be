/*
 * Swings the object about its z axis in two phases: forward by a frame-dependent step until r
 * falls to -0.22 or below, then back 0.1 degrees per frame for about 45 degrees.
 */
using UnityEngine;

public class BarrierMove : MonoBehaviour {

	public float rotateSpeed;
	public float r;
	public float back;
	bool isWait = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isWait)
		{
			if(r > -0.22f)
			{
				rotateSpeed = 0.02f + Time.deltaTime;
				transform.Rotate(0f,0f,rotateSpeed);
			}
			else
			{
				isWait = false;
				back = 0f;
			}
		}
		else
		{
			back -= 0.1f;
			transform.Rotate(0f,0f,-0.1f);
			
			if(back < -45f)
			{
				isWait=true;
			}
			
		}		
		
		// r is the z component of the rotation quaternion, not an angle, and the test above reads
		// it one frame late.
		r = transform.rotation.z;
	}
}
