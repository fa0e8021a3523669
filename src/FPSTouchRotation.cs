/*
 * Turns this transform from the first touch's drag. Horizontal movement yaws and vertical movement
 * pitches, each scaled by a sensitivity that drops while the sniper view is active and clamped to
 * its own range.
 */
using UnityEngine;

public class FPSTouchRotation : MonoBehaviour {

	private float sensitivity;
	public float sensitivityX = 0.3f;		//default sensitivity
	public float sinperViewSensitivityX = 0.08f;

	public float minimumX = -90F;
	public float maximumX = 90F;
	public float minimumY = -60F;
	public float maximumY = 60F;

		
	private float rotationY;
	private float rotationX;
	
	private Transform currentPosition;
		
	void Start () 
	{
		sensitivity = sensitivityX;
	}
	
	void Update () 
	{
		if (Constants.isSniperViewActive) {
						sensitivity = sinperViewSensitivityX;
				} else {
						sensitivity = sensitivityX;
				}

		if (Input.touchCount > 0)
		{
			// Only Moved phases count, so a touch that is just placed or held still does not turn
			// the view.
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				rotationX += Input.GetTouch(0).deltaPosition.x * sensitivity;
				rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);
				
				rotationY += Input.GetTouch(0).deltaPosition.y * sensitivity;
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
				
				// Pitch is negated so an upward drag looks up; e.g. a 10-pixel upward drag at 0.3
				// gives rotationY 3 and an X angle of -3.
				transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
			}
		}
	}
}
