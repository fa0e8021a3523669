using UnityEngine;


/// <summary>
/// Input.GetMouseButtonDown also reports the first touch on mobile because Unity simulates mouse
/// input from touches.
/// </summary>
public class GunSelectionScript : MonoBehaviour {

	public Camera hudCamera;
	public GameObject changeGunButton;
	private int index;

	public GunType currentGun;
	public GameObject Sniper;
	public GameObject AK47;
	GunType[] guns = { GunType.Sniper, GunType.AK47};
	
	
	private Ray ray;
	private RaycastHit hit;
		
	// Use this for initialization
	void Start () {
		// Starts on the sniper to match guns[0] and index 0.
		currentGun = GunType.Sniper;
		Sniper.SetActive (true);
		AK47.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		//if left mouse button is clicked
		if(Input.GetMouseButtonDown(0))	
		{
			ray = hudCamera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit)) 
			{  
				//if change gun button is pressed
				if(hit.collider.transform.tag == "GunChangeButton"){
					ChangeGun();
				}
			}
			
		}
	}

	/// <summary>
	/// Wraps index to -1 before the pre-increment, so with two guns the selection goes 0, 1, 0.
	/// </summary>
	void ChangeGun(){
		if (index == guns.Length - 1) {
						index = -1;
				} 
				currentGun = guns[++index];
		if (currentGun == GunType.AK47) {
						AK47.SetActive (true);
						Sniper.SetActive (false);
				} else if (currentGun == GunType.Sniper) {
						AK47.SetActive (false);
						Sniper.SetActive (true);
				}
	}
}
