/*
 * Pans this object along x with the first touch. Drag deltas accumulate into x and y, clamped to
 * [-50, 130] and [-5, 20]. SmoothDamp then eases xSmooth toward x over roughly smoothTime seconds,
 * and the position's x becomes xSmooth * speed. For example, x at 130 with speed 0.5 settles at
 * 65.
 */
using UnityEngine;

public class SmoothTouchMovement : MonoBehaviour 
{
	 float x = 0.0f;
	 float y = 0.0f;
	
	 float xSmooth = 0.0f;
	 float ySmooth = 0.0f;
	
	 float xVelocity = 0.0f;
	 float yVelocity = 0.0f;
	 
	 public float speed_editor = 0.5f;
	 public float speed = 0.5f;
	 
	 public float smoothTime = 0.3f;
	
	
	void Start()
	{
		Debug.Log(transform.name);
	}
	void Update ()
	{
		
		if (Input.touchCount > 0 )
		{
			 x += Input.GetTouch(0).deltaPosition.x;
			 y += Input.GetTouch(0).deltaPosition.y;
			
			 x = Mathf.Clamp(x, -50, 130);
			 y = Mathf.Clamp(y, -5, 20);
		}
		
		// Note this line allows you to change your ranges without changes in sensitivity
		 xSmooth = Mathf.SmoothDamp (xSmooth, x, ref xVelocity, smoothTime);
		 ySmooth = Mathf.SmoothDamp (ySmooth, y, ref yVelocity, smoothTime);
		
		transform.position = new Vector3(xSmooth * speed, transform.position.y, transform.position.z);
	}
	
}
