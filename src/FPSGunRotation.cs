/*
 * Tilts the gun about its local Y axis from the first touch's vertical drag, with a smaller
 * sensitivity while the sniper view is active. The angle accumulates and is clamped to
 * minimumY..maximumY, but it is applied only when GameController's player state is not Hide.
 */
using UnityEngine;

public class FPSGunRotation : MonoBehaviour {
	
	private float sensitivity;
	public float sensitivityY = 0.3f;		//default sensitivity
	public float sniperViewSensitivityY = 0.08f;
	public float minimumY = -60.0f;
	public float maximumY = 60.0f;

	private float rotationY;
	
	void Start () 
	{
		sensitivity = sensitivityY;
	}
	
	void Update () 
	{
		if (Constants.isSniperViewActive)
						sensitivity = sniperViewSensitivityY;
				else
						sensitivity = sensitivityY;

		if (Input.touchCount > 0)
		{
			rotationY += Input.GetTouch(0).deltaPosition.y * sensitivity;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);

			//avoid gun rotation when player is in hide mode
			if(GameObject.Find("GameController").GetComponent<GameController>().playerState != GameController.PlayerState.Hide){
				
				transform.localEulerAngles = new Vector3(0, -rotationY, 0);
			}
		}
	}
}
