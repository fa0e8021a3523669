/*
 * Shrinks this object when a left click lands on it, tells the EventBroadcaster a button was
 * pressed, and restores its scale on release.
 */
using UnityEngine;

public class ButtonPressScript : MonoBehaviour
{
	
	private Ray ray;
	private RaycastHit hit;
	
	public Camera hudCamera;
	

	void Start () {
	// Without an assigned HUD camera, clicks are cast from the main camera.
	if(!hudCamera) {
		hudCamera = Camera.main;
	}
}
	
	void Update () {
		
	// On Mouse input
	if(Input.GetMouseButtonDown(0)){
		ray = hudCamera.ScreenPointToRay(Input.mousePosition);
		// Check if it is button instance
		if(Physics.Raycast(ray, out hit) && hit.transform.name == gameObject.transform.name){
			iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0.8f,0.8f,0.8f), "speed", 10.0F, 
		            "ignoretimescale", true));
			GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().ButtonPressed();
		}
	}
	
		// Any release restores full scale, wherever the pointer is, and ignoring time scale keeps
		// this at full speed during slowed time.
		if(Input.GetMouseButtonUp(0)){
			iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "speed", 10.0F, 
		            "ignoretimescale", true));
		}

	}
}
