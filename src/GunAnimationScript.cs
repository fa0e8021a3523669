/*
 * Plays the gun's shot, reload and zoom-out animations in response to broadcaster events, and
 * hides the gun model while the sniper is zoomed in. Every Constants.reload shots, a reload
 * animation and sound follow half a second later, unless the sniper view is active. The local
 * sniper flag flips on each sniper-view event, separately from Constants.isSniperViewActive.
 */
using UnityEngine;
using System.Collections;

public class GunAnimationScript : MonoBehaviour {

	bool isSniperView;
	public GameObject gun;
	private int bulletsCount;
	private GunSelectionScript gunSelectionScript;

	public float animationSpeed = 1f;
	public bool isReloadingEnabled = true;

	// Use this for initialization
	void Start () {
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().PlayInitialReloadSound();
		gunSelectionScript = GameObject.Find ("GameController").GetComponent<GunSelectionScript>();
	}

	void OnEnable(){
		EventBroadcaster.SniperViewButtonClicked_Event += HandleSniperViewButtonClicked_Event;
		EventBroadcaster.Fire_Button_Click_Event += HandleFire_Button_Click_Event;
	}

	void OnDisable(){
		EventBroadcaster.SniperViewButtonClicked_Event -= HandleSniperViewButtonClicked_Event;
		EventBroadcaster.Fire_Button_Click_Event -= HandleFire_Button_Click_Event;
	}

	void OnDestroy(){
		EventBroadcaster.SniperViewButtonClicked_Event -= HandleSniperViewButtonClicked_Event;
		EventBroadcaster.Fire_Button_Click_Event -= HandleFire_Button_Click_Event;
	}

	void HandleFire_Button_Click_Event ()
	{
		animation["Single_Shot"].speed = animationSpeed;
		animation.Play("Single_Shot");
		if (isReloadingEnabled) {		
						bulletsCount++;	

						// The counter resets even when the reload is skipped in sniper view, so
						// that cycle's reload is dropped rather than delayed.
						if (bulletsCount >= Constants.reload) {
								bulletsCount = 0;
								//Reload gun
								if(!Constants.isSniperViewActive){
									StartCoroutine (ReloadGun ());
								}
						}
				}
	}

	IEnumerator ReloadGun ()
	{

			yield return new WaitForSeconds(0.5f);
			animation.Play ("Reload");
			animation["Reload"].speed = 1.25f;
			GameObject.Find ("SoundManager").GetComponent<SoundManager>().PlayReloadSound();
	}	

	void HandleSniperViewButtonClicked_Event ()
	{
		if (!isSniperView) {
			isSniperView = true;
		} else {
			animation.Play("Zoom_out");
			isSniperView = false;
		}
	}

	// Update is called once per frame
	void Update () {
						// Only the sniper is hidden; with the AK47 selected, the gun's active
						// state is left as it was.
						if (gunSelectionScript.currentGun == GunType.Sniper) {
							if (isSniperView) {
								gun.SetActive (false);
							} else {
								gun.SetActive (true);
							}
				}
	}
}
