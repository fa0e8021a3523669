/*
 * Swaps the health pack's default graphic for the used one when the health-pack event fires; in
 * the tutorial, the default graphic is hidden from the start.
 */
using UnityEngine;

public class HealthPack : MonoBehaviour {

	public GameObject healthPack_default;
	public GameObject healthPack_used;

	// Use this for initialization
	void Start () {
		if (Constants.playingFirstTime) {
						healthPack_default.SetActive (false);
				}
	}

	void OnEnable(){
		EventBroadcaster.HealthPackButtonClicked_Event += HandleHealthPackButtonClicked_Event;
	}

	void OnDisable(){
		EventBroadcaster.HealthPackButtonClicked_Event -= HandleHealthPackButtonClicked_Event;
	}

	void HandleHealthPackButtonClicked_Event ()
	{
		healthPack_default.SetActive (false);
		healthPack_used.SetActive (true);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
