using UnityEngine;

/// <summary>
/// Crosshair. Handles Crosshair manipulations. Handles Crosshair appearance on aiming enemy and change to red when on aim.
/// </summary>
public class Crosshair : MonoBehaviour {
	
	public GameObject crosshair;
	/// <summary>
	/// The Crosshair on target prefab.
	/// </summary>
	public GameObject onTargetCrosshair;
	private GameObject spawn;
	private Ray ray;
	private RaycastHit hit;
	
	/// <summary>
	/// The raycaster which casts ray towards target for target detection.
	/// </summary>
	public GameObject targetRaycaster;
	/// <summary>
	/// The target raycaster for sniper view.
	/// </summary>
	public GameObject targetRaycasterSniperView;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Hidden at the start of every frame and shown again only if this frame's ray finds an
		// enemy, so it never shows a stale state.
		onTargetCrosshair.SetActive(false);
		if(Constants.isSniperViewActive)
		{
		// Sniper view casts from its own raycaster object.
		spawn = targetRaycasterSniperView;
		}
		
		else
		{
		spawn = targetRaycaster;
		}
		// Casts along the raycaster's local -X with no length limit. Only the first collider
		// counts, so cover in front keeps the on-target crosshair hidden.
		if( Physics.Raycast( spawn.transform.position, spawn.transform.TransformDirection(Vector3.left), out hit )){
			if(hit.collider.transform.tag == "Enemy" || hit.collider.transform.tag == "Head")
			{
				onTargetCrosshair.SetActive(true);
			}
		}
	}
}
