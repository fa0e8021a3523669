/*
 * Spawns the fire prefab at one of two fixed positions, each at most once, using this object's
 * rotation; GunFireScript requests them when the matching barrel is shot.
 */
using UnityEngine;

public class FiresScript : MonoBehaviour {


	public GameObject fire_prefab;
	private bool fire1Initialized;
	private bool fire2Initialized;
	public Transform fire1Position;
	public Transform fire2Position;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitializeFire1(){
		// The flag is set first, so repeated hits on the same barrel do not stack fires.
		if (!fire1Initialized) {
			fire1Initialized = true;
			Instantiate(fire_prefab, fire1Position.position, transform.rotation);
		}
	}

	public void InitializeFire2(){
		if (!fire2Initialized) {
			fire2Initialized = true;
			Instantiate(fire_prefab, fire2Position.position, transform.rotation);
		}
	}
}
