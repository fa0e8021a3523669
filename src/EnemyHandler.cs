using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The class resposible for Enemy Manipulation.
/// </summary>
public class EnemyHandler : MonoBehaviour
{	
	// Enemy Firing current Time
	internal float nextFire;
	// Enemy Positions Array Index
	public int positionIndex;
	/// <summary>
	/// The enemy walking time rate and enemy next rotation time.
	/// </summary>
	public float enemyWalkingTimeRate = 2f;
	/// <summary>
	/// Starts at zero, so the first walking rotation happens on the first frame it is allowed.
	/// </summary>
	internal float enemyNextRotationTime;

	// A flag to manage Enemy is walking Opration for Rotation during walk
	bool isWalking;

	// Dictionary containing alll Initialized positions of Enemy
	private Dictionary<int, bool> enemyPositionsDictionary = new Dictionary<int,bool>();
	
	// Available Positions list of Enemy either they are already killed or present in scene and not killed
	private List<int> enemyPositionsAvailableIndexes = new List<int>();
	
	// Array of positions for Walking type Enemies
	private Transform[] walkingPositions;
	
	// Array holding the Enemy Positoins transforms
	private Transform[] positionsTransforms;
	/// <summary>
	/// The enemy firing rate.
	/// </summary>
	public float fireRate = 2f;
	
	// Blood Particle prefab to generate on Bullet Enemy Collider intersections
	public ParticleEmitter blood;

	// Caching object only once
	bool isDead;
	private Ray ray;
	private RaycastHit hit;
	
	// Controls the Rifle shot visual
	public Renderer muzzleFlash;
	
	
	/// <summary>
	/// Initialization
	/// </summary>
	void Start ()
	{
		// Checking in 1st time game play
		if(Constants.playingFirstTime)
		{
			// Enemy position to setup at 1st time game play
			GameObject enemyPositionTutorial = GameObject.Find("EnemyPositionTutorial");
			// In first-time play the enemy takes the tutorial spot and claims no position slot, so
			// positionIndex stays 0.
			gameObject.transform.position = enemyPositionTutorial.transform.position;
			}
		
		// Checking in Game play not 1st time
		else
		{
		// Getting Enemy positions referenece
		positionsTransforms = GameObject.Find("EnemyPositions").GetComponent<EnemyPositions>().enemyPositions;
		
		// Getting positions dictionary reference
		enemyPositionsDictionary = GameObject.Find("EnemyPositions").GetComponent<EnemyPositions>().enemyPositionsDictionary;	
		
		// Temporary List containing indexes of available Enemy positions 
		List<int> enemyPositionsAvailableIndexes = new List<int>();
		enemyPositionsAvailableIndexes.Clear();
		// Needs a dictionary key for every index, added by EnemyPositions.Start; a missing key
		// throws.
		for(int i = 0; i < positionsTransforms.Length; i++)
		{
			// Dictionary value true refers to the enemy positoin is available either waiting or killed, false refers it is on Scene.
			if(enemyPositionsDictionary[i])
				{
					enemyPositionsAvailableIndexes.Add(i);
				}
		}
		
		// Selecting a Random index from available indexes lists
		int index = Random.Range(0,enemyPositionsAvailableIndexes.Count);
		// With no free position the list is empty and this read throws.
		positionIndex = enemyPositionsAvailableIndexes[index];
		
		// Getting a random Position transform from available positions indexes list
		Transform initialPosition = positionsTransforms[positionIndex].transform;
			// Setting Initial position as Enemy new position
			gameObject.transform.position = initialPosition.position;
			
			// Updating Position as Enemy on Scene
			enemyPositionsDictionary[positionIndex] = false;
		
		// Updating Position dictionary for Enemy in Scene
		GameObject.Find("EnemyPositions").GetComponent<EnemyPositions>().enemyPositionsDictionary[positionIndex] = false;
		
			// Setting Initial Face Direction for the Enemy
		EnemyInitialFaceDirection();
			
			// Controls walking type enemies
		if(positionsTransforms[positionIndex].transform.tag == "WalkingPosition")
		{ 
				// Walking enemies are driven by EnemySoldierScript, which must be on the same
				// object.
				gameObject.GetComponent<EnemySoldierScript>().enemyCurrentState = EnemySoldierScript.EnemyState.Walking;
				gameObject.GetComponent<EnemySoldierScript>().StartWalkingCoroutine ();
				gameObject.GetComponent<EnemySoldierScript>().isWalkingEnemy = true;

			// Enables the periodic rotation in Update.
			isWalking = true;
		}
	}
}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		// Checking if firing Enemy
		if(!Constants.playingFirstTime)
		{
		// Fires only while this soldier is in Firing and the player is exposed.
		if(gameObject.GetComponent<EnemySoldierScript>().enemyCurrentState == EnemySoldierScript.EnemyState.Firing && GameObject.Find("GameController").GetComponent<GameController>().playerState == GameController.PlayerState.Firing)
	    { 	StartCoroutine(MuzzleFlashShow());
				// Firing stops the walking rotation for good.
				isWalking = false; 
		// With fireRate 2 the player takes at most one hit every 2 seconds. Game over and pause
		// stop the hit, but the flash still shows.
		if (Time.time > nextFire && !Constants.gameOver && !Constants.gamePaused)
		{
				// Sending message to Game Contoller that player is getting shot
				GameObject.Find("GameController").GetComponent<GameController>().EnemyBulletHitPlayer();
            nextFire = Time.time + fireRate;
		}

				// Turning muzzle flash visuals on when firing
		StartCoroutine(MuzzleFlashShow());			
		    }
		
		// Do not allow walking enemy to go off building or walk area
		if(gameObject.GetComponent<EnemySoldierScript>().enemyCurrentState == EnemySoldierScript.EnemyState.Walking)
		if( Physics.Raycast( transform.position, transform.TransformDirection( Vector3.forward ), out hit ) )
		{
			// Within 2 units of whatever is ahead, the walker turns over 2 seconds toward the
			// other movement point. Any hit other than point 2 sends it toward point 2.
			if(hit.distance < 2.0f)
			{
				GameObject movementPosition;
				if(hit.transform.name == "EnemyMovementPosition2")
				{
					movementPosition = GameObject.Find("EnemyMovementPosition1");
				}
				
				else
				{
				movementPosition = GameObject.Find("EnemyMovementPosition2");
					}
			 	iTween.LookTo(gameObject, iTween.Hash("looktarget", movementPosition.transform, "time", 2.0f ));
			}
		}
		
		// Controlling Physical Bottom movement of the the Walking type Enemies. So that the Walking type look like a real walk
		if (Time.time > enemyNextRotationTime && isWalking)
		{
	        // iTween RotateBy counts in full turns, so 0.25 is a 90-degree turn over 1 second,
	        // repeated every enemyWalkingTimeRate seconds.
	        iTween.RotateBy(gameObject, iTween.Hash("y", 0.25f, "easetype", "linear", "time", 1));
	        enemyNextRotationTime = Time.time + enemyWalkingTimeRate; 
		}
	}
	}
	
	/// <summary>
	/// Handles colloisions with other objects.
	/// </summary>
	/// <param name='other'>
	/// Collider of the object in collision.
	/// </param>
	void OnTriggerEnter(Collider other)
	{
		// If Collision of Enemy with Sniper bullet than kill the Enemy
		if(other.gameObject.transform.tag == "SniperBullet")
		{
			// KillEnemy ignores repeat calls, so a head hit and a body trigger from one bullet
			// count as one kill.
			KillEnemy();
		}
	}
	
	/// <summary>
	/// Sets the face direction of the enemy initially.
	/// </summary>
		public void EnemyInitialFaceDirection()
	{
			// The upper bound is excluded, so r is 0 to 3 and the default case is never reached.
			int r = Random.Range(0,4);
			switch(r)
			{
			case 0:
				{
					transform.Rotate(0, 100, 0);
					break;
				}
				
			case 1:
					{
					transform.Rotate(0, 130, 0);
					break;
				}
				
			case 2:
					{
					transform.Rotate(0, 70, 0);
					break;
				}
				
			case 3:
					{
					transform.Rotate(0, -60, 0);
					break;
				}
				
				default:
				break;
		}
				
	}
	
	/// <summary>
	/// Kills the enemy.
	/// </summary>
	public void KillEnemy(){
		// isDead makes the kill, the blood and the message happen only once.
		if(!isDead)
		{
		isDead = true;

        	// Show blood on bullet hit position
		ParticleEmitter instance = Instantiate(blood, Constants.bulletHitPoint, gameObject.transform.rotation) as ParticleEmitter;
		instance.emit = true;
		
		// Change Enemy state to Die
		gameObject.GetComponent<EnemySoldierScript>().enemyCurrentState = EnemySoldierScript.EnemyState.Die;
		// Removal waits 2 seconds; the rest of this method still runs in this frame.
		Destroy(gameObject, 2.0f);
		
		// Updating Position of Enemy to be there in Scene
		enemyPositionsDictionary[positionIndex] = true;
		
			// Selecting Randomly the dead animation
		int r = Random.Range(0,2);
			// 0 or 1, read by EnemySoldierScript to choose the fall rotation.
			gameObject.GetComponent<EnemySoldierScript>().dieAnimation = r;
		
		// Updating Enemy dictionary in Holder too
		GameObject.Find("EnemyPositions").GetComponent<EnemyPositions>().enemyPositionsDictionary[positionIndex] = true;
		
		// Send Message to central controller
		GameObject.Find("EventBroadcaster").SendMessage("EnemyKilled");
		}
	}
	
	/// <summary>
	/// Shows the muzzle flash on firing.
	/// </summary>
	IEnumerator MuzzleFlashShow()
	{
		// Update starts this every frame while firing, so the overlapping 0.1 s windows keep the
		// flash lit.
		muzzleFlash.enabled = true;
		yield return new WaitForSeconds(0.1f);
		muzzleFlash.enabled = false;
	}
}
