/*
 * Handles the sniper zoom each frame. It reads the current gun from GunSelectionScript on the same
 * object, shows the zoom button only for the sniper, and eases the main camera's field of view
 * toward the zoomed or normal value. It writes the zoom state into Constants.isSniperViewActive
 * for other scripts. A touch released over a collider named SniperViewButton, found by a ray from
 * HudCamera, toggles the zoom.
 */
using UnityEngine;

public class SniperView : MonoBehaviour {
	
	Ray ray; 
	RaycastHit hit;
	
	public Camera HudCamera;
	
	public float cameraNormalFieldOfView = 35.0f;
	public float cameraSniperFieldOfView = 4f;
	public float smooth = 10.0f;
	
	public GameObject sniperViewButton;
	public GameObject SniperViewOverlay;
	public GameObject changeGunButton;
	
	private bool sniperview = false;
	
	GunType currentGun;

	// Use this for initialization
	void Start () {
		
		Camera.main.fieldOfView = cameraNormalFieldOfView;
	}
	
	// Update is called once per frame
	void Update () {

		// GunSelectionScript must be on this same GameObject, or this line throws on every frame.
		currentGun = this.gameObject.GetComponent<GunSelectionScript>().currentGun;
		
		if(currentGun == GunType.Sniper)
		{
			sniperViewButton.SetActive(true);
		}
		else
		{
			sniperViewButton.SetActive(false);
		}
		
		if(sniperview)
		{
			changeGunButton.SetActive(false);
			// Lerp with t = deltaTime * smooth closes a fraction of the gap each frame: at 60 fps
			// and smooth 10, t is about 0.167, so the first step from 35 goes to about 29.8.
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, cameraSniperFieldOfView, Time.deltaTime * smooth);
		}
		else
		{
			changeGunButton.SetActive(true);
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, cameraNormalFieldOfView, Time.deltaTime * smooth);
		}
		
		// A headshot clears the shared flag every frame but leaves the local sniperview and the
		// zoom as they are, so the flag comes back once the headshot ends.
		if(Constants.isHeadshot)
		{
			Constants.isSniperViewActive = false;
		}
		else
		{
			if(sniperview)
			{
				Constants.isSniperViewActive = true;
			}
		}
		
		if (Input.touchCount > 0)
        {
            for(int i=0;i<Input.touchCount;i++)
            {
                ray = HudCamera.ScreenPointToRay(Input.GetTouch(i).position);

                // Only touches ending this frame count, so a tap toggles once, on release.
                if(Input.GetTouch(i).phase == TouchPhase.Ended && Physics.Raycast(ray,out hit))
                {
                	if(hit.transform.name == "SniperViewButton")
                	{
                		ManageSniperView();
                	}
                }
            }
        }
		
		
		
	}
	
	/// <summary>
	/// Tells the EventBroadcaster object first, then flips the local state, the overlay and the
	/// shared flag together. Update does the field-of-view easing.
	/// </summary>
	void ManageSniperView()
	{
		
		GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().SniperViewClicked();
		
		if(sniperview)
		{
			sniperview = false;
			SniperViewOverlay.SetActive(false);
			Constants.isSniperViewActive = false;
		}
		else
		{
			sniperview = true;
			SniperViewOverlay.SetActive(true);
			Constants.isSniperViewActive = true;
		}
		
	}
	
}
