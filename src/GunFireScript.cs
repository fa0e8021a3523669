/*
 * Fires the weapon from touches on the Striker button. Each frame it picks the fire interval for
 * the selected gun and, while play runs, raycasts each touch through the HUD camera. A Striker hit
 * after the cooldown casts a second ray from the raycaster or its sniper-view variant. That ray
 * kills enemies, sets off barrels or spawns impact effects. StartFire then plays muzzle effects,
 * starts the cooldown, raises the fire event and spawns a bullet.
 */
using UnityEngine;

public class GunFireScript : MonoBehaviour {

	public Camera HudCamera;
	public GameObject striker;
	internal float gun_nextFire;

	public float gun_fireRate = 0.9f;
	public float sniper_fireRate = 0.9f;
	public float ak47_fireRate = 0.2f;

	public GameObject gun; 	
	public GameObject sniperBullet;
	public GameObject sniperBulletHeadShot;
	private GameObject spawn;
	
	public Camera mainCamera;
	
	public GameObject raycaster;
	public GameObject raycasterSniperView;
	
	private Ray ray;
	private RaycastHit hit;
	
	public ParticleSystem dustParticle;
	public GameObject concereteImpactParticleSystem;
	public GameObject metalImpactParticleSystem;
	public GameObject blast;
	public ParticleEmitter blood;
	
	public ParticleSystem Sniper_muzzle;
	
	public ParticleSystem muzzle;

	GunType currentGun;

	private bool isStriker;

	void Start () 
	{
	
	}
	
	void Update () 
	{
		// Read every frame, so a gun change affects the very next shot's cooldown.
		currentGun = gameObject.GetComponent<GunSelectionScript>().currentGun;

		if (currentGun == GunType.Sniper) {
			gun_fireRate = sniper_fireRate;

				} else if (currentGun == GunType.AK47){
				gun_fireRate = ak47_fireRate;

				}

		if (Constants.gameOver == false && Constants.gamePaused == false && !Constants.levelCompleted) 
		{			
			
			// spawn must be chosen before any shot, since OnStikeButtonClick and StartFire aim and
			// spawn from it.
			if (Constants.isSniperViewActive == true) {
				spawn = raycasterSniperView;
			} else
				spawn = raycaster;
			
			{
				//Gun 1
				if(Input.touchCount > 0 && Time.time > gun_nextFire)
				{
						// gun_nextFire is checked again for each touch, so two touches on the
						// Striker in the same frame fire once.
						for(int i = 0;i < Input.touchCount;i++)
						{
							ray = HudCamera.ScreenPointToRay(Input.GetTouch(i).position);
							if(Physics.Raycast(ray, out hit)) 
							{ 
								if(hit.collider.transform.tag == "Striker" && Time.time > gun_nextFire)
								{
								OnStikeButtonClick(); 
								}
							}																
						}
				}	
				// The sniper's Striker is hidden after a shot and shown once the cooldown passes;
				// e.g. a shot at 10.0 s with rate 0.9 brings it back after 10.9 s.
				if(Time.time > gun_nextFire){
					striker.SetActive(true);
				}
			}			
		}
											
	}

	void OnStikeButtonClick(){
		// Aims along the spawn object's local negative X axis.
		if (Physics.Raycast(spawn.transform.position, spawn.transform.TransformDirection(Vector3.left), out hit))
		{
			// Sets the shared headshot flag that StartFire reads to choose the headshot bullet
			// prefab.
			if(hit.collider.transform.tag  == "Head")
			{	Constants.isHeadshot =true;
				}
			
			//Show bullet hit for enemy
			if(hit.collider.transform.tag  == "Head" || hit.collider.transform.tag == "Enemy")
			{	
				Constants.bulletHitPoint = hit.point;
				// The enemy's root carries the CivilFighterHandler; the Head collider sits below it.
				hit.collider.transform.root.GetComponent<CivilFighterHandler>().EnemyKilled();
				// Blood is emitted at the stored hit point, using the shooter's rotation.
				ParticleEmitter clone = Instantiate(blood,Constants.bulletHitPoint,gameObject.transform.rotation) as ParticleEmitter;
				clone.emit = true;
				
			}
			//Launch barrel and destroy it after 2 seconds
			else if(hit.collider.transform.tag == "Barrel")
			{	
				Instantiate(blast, hit.point, transform.rotation);	
				Debug.Log(hit.transform.name);
				// Barrel1 and Barrel2 each get a push, light their own fire once, trigger the
				// explosion handler and are destroyed two seconds later; on level 1 their
				// indicator is also hidden.
				if(hit.transform.name == "Barrel1"){
					hit.transform.constantForce.relativeForce = new Vector3(-5,0,0);
					GameObject.Find("Fires").GetComponent<FiresScript>().InitializeFire1();			
					gameObject.GetComponent<ManageExplosionScript>().ManageExplosion(hit.transform.position);
					Destroy(hit.transform.gameObject,2);
					if(Constants.selectedLevel == 1){
						GameObject.Find ("Indicator1").SetActive(false);
					}
				}else if(hit.transform.name == "Barrel2") {
					hit.transform.constantForce.relativeForce = new Vector3(-5,0,0);
					GameObject.Find("Fires").GetComponent<FiresScript>().InitializeFire2();
					gameObject.GetComponent<ManageExplosionScript>().ManageExplosion(hit.transform.position);
					Destroy(hit.transform.gameObject,2);
					if(Constants.selectedLevel == 1){
					GameObject.Find ("Indicator2").SetActive(false);
					}
				}

			}else if(hit.collider.transform.tag == "Car"){
				Instantiate(metalImpactParticleSystem, hit.point, transform.rotation);										
			}			
			else
			{
				// Any other surface gets the concrete impact effect.
				Instantiate(concereteImpactParticleSystem, hit.point, transform.rotation);		
			}
		}	
		// Runs whether or not the ray hit anything, so a miss still spends a bullet through the
		// fire event.
		StartFire();
	}

	/// <summary>
	/// gun_nextFire is set before the fire event is raised; that event reaches GameController's
	/// bullet count, GunAnimationScript and GameTimeScript.
	/// </summary>
	void StartFire(){
		dustParticle.Play();
		
		if(currentGun == GunType.Sniper){
			Sniper_muzzle.Play();						
		}else {
			muzzle.Play();						
		}
		Constants.IsFiringStarted = true;
		gun_nextFire = Time.time + gun_fireRate;

		if(currentGun == GunType.Sniper){
			striker.SetActive (false);
		}

		GameObject.Find ("EventBroadcaster").GetComponent<EventBroadcaster>().FireButtonClicked ();
		
		if(Constants.isHeadshot)
		{ 			
			Instantiate(sniperBulletHeadShot, spawn.transform.position, spawn.transform.rotation);
		}
		else
		{ 			
			Instantiate(sniperBullet, spawn.transform.position, spawn.transform.rotation);
		}
	}

	/// <summary>
	/// Nudges the gun 0.3 units along negative X at speed 15.
	/// </summary>
	public void GunMoveForward(){
		iTween.MoveBy(gun,iTween.Hash("x",-.3f,"easeType", "linear", "loopType", "none", "speed", 15f));
	}
}
