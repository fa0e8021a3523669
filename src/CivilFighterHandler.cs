using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// The class resposible for Enemy Manipulation.
/// </summary>
public class CivilFighterHandler : MonoBehaviour
{	
	/* Enemy soldier can be playing one of the following animations
	 * 1. Idle		2. Ready	3. Shot_Rifle	4. Walk		
	 *  5. Death
	 */
	/// <summary>
	/// The Enemy skeleton game object/
	/// </summary>
	public GameObject enemySpine;
	
	// Enemy Current Animation
	public enum EnemyState {Idle, Ready, Shot_Rifle,Walk, Death, Run, Looking_Around};
	/// <summary>
	/// Idle by default until SetEnemyState runs at the end of Start.
	/// </summary>
	EnemyState currentSate;
	/// <summary>
	/// The enemy firing rate.
	/// </summary>
	public float fireRate = 2f;
	// Enemy Firing current Time
	internal float nextFire;
	// Enemy Positions Array Index
	public int positionIndex;
	/// <summary>
	/// The enemy walking time rate and enemy next rotation time.
	/// </summary>
	public float enemyWalkingTimeRate = 2f;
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
	/// The game object enapulating head bone.
	/// </summary>
	public GameObject head;
	// Blood Particle prefab to generate on Bullet Enemy Collider intersections
	public ParticleEmitter blood;
	// Caching object only once
	bool isDead;
	
	// Controls the Rifle shot visual
	public ParticleSystem muzzleFlash;
	
	// Reference to player game object
	private GameObject player;
	
	private bool isKilled;
	
	public bool isNewEnemy;
	private int randomRotation;
	/// <summary>
	/// The prefa timer variable.
	/// </summary>
	public GameObject prefab_timer;
	private Timer changeEnemyStateTimer;
	private Timer enemyFiringTimer;
	private Ray ray;
	private RaycastHit hit;
	/// <summary>
	/// Initialization
	/// </summary>
	void Start ()
	{
		// Initializing Timers
		changeEnemyStateTimer = CreateTimer(Random.Range(1.5f,3.5f));
		// The period is chosen once per enemy, between 1.5 and 3.5 seconds, so enemies do not all
		// change state together.
		changeEnemyStateTimer.StartTimer();		
		
		enemyFiringTimer = CreateTimer(1.0f);
		enemyFiringTimer.StartTimer();		
		
		// Randomizing Initial rotation logic
		randomRotation = Random.Range(0,1000);
		// Reduces the pick to 0 or 1 with even odds. 0 makes obstacle turns -45 degrees and 1
		// makes them +45.
		if(randomRotation % 2 == 0)
		{
			randomRotation = 0;
		}
			
		else
		{
			randomRotation = 1;
		}
		
		// Locating Player object
		player = GameObject.Find("FPS");
		
		// Filling Initial position dictionary
		if(isNewEnemy)
		{
			// New enemies take a spawn point without claiming a slot in the positions dictionary.
			SetNewEnemyInitialPosition();
		}
		
		else
		{
			// Setting Initial positions for Enemy
			SetInitialPosition();
				}
		
	// Setting Enemy side
	SetEnemyDirection();
	SetEnemyState ();
}

	/// <summary>
	/// Sets the new enemy initial position.
	/// </summary>
	void SetNewEnemyInitialPosition()
	{
		Transform[] newEnemyInitialPositions = GameObject.Find("EnemyPositions").GetComponent<EnemyPositions>().newEnemyInitialPositions;
		if(newEnemyInitialPositions.Length > 0){
			// The int overload of Random.Range excludes the upper bound, so the index is always
			// valid.
			gameObject.transform.position = newEnemyInitialPositions[Random.Range(0, newEnemyInitialPositions.Length)].position;
		}
		}
	
	/// <summary>
	/// Sets the initial position of the Enemy.
	/// </summary>
	void SetInitialPosition()
	{
		// Getting Enemy positions referenece
		positionsTransforms = GameObject.Find("EnemyPositions").GetComponent<EnemyPositions>().enemyPositions;
		
		// Getting positions dictionary reference
		enemyPositionsDictionary = GameObject.Find("EnemyPositions").GetComponent<EnemyPositions>().enemyPositionsDictionary;	
		
		// Temporary List containing indexes of available Enemy positions 
		List<int> enemyPositionsAvailableIndexes = new List<int>();
		enemyPositionsAvailableIndexes.Clear();
		// Needs a dictionary key for every position index, which EnemyPositions.Start must add
		// before this runs. A missing key throws.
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
		// If no position is free the list is empty and this read throws.
		positionIndex = enemyPositionsAvailableIndexes[index];
		
		// Getting a random Position transform from available positions indexes list
		Transform initialPosition = positionsTransforms[positionIndex].transform;
			// Setting Initial position as Enemy new position
			gameObject.transform.position = initialPosition.position;
			
			// Updating Position as Enemy on Scene
			enemyPositionsDictionary[positionIndex] = false;
		
		// Updating Position dictionary for Enemy in Scene
		GameObject.Find("EnemyPositions").GetComponent<EnemyPositions>().enemyPositionsDictionary[positionIndex] = false;
	}

	/// <summary>
	/// Sets the state of the enemy.
	/// </summary>
	void SetEnemyState()
	{
		int random;
		// The available states depend on the player. Firing gives Run, Shot_Rifle or
		// Looking_Around with equal odds. Hiding after firing has begun gives Run or
		// Looking_Around. Otherwise the enemy goes Idle or walks.
		if(GameObject.Find("GameController").GetComponent<GameController>().playerState == GameController.PlayerState.Firing)
		{
			random = Random.Range(0,3);
			switch(random)
			{
			case 0:
				{
					SetEnemyDirection();
					// ToString of the enum is used as the clip name, so the animation clips must
					// be named exactly like the enum values.
					animation.CrossFade(EnemyState.Run.ToString(), 0.2f);
					currentSate = EnemyState.Run;
					break;
				}
			
			case 1:
				{
					animation.CrossFade(EnemyState.Shot_Rifle.ToString(), 0.2f);
					currentSate = EnemyState.Shot_Rifle;
					break;
				}
			
			case 2:
				{
					animation.CrossFade(EnemyState.Looking_Around.ToString(), 0.2f);
					currentSate = EnemyState.Looking_Around;
					break;
				}
			}	
		}
		
		else if(GameObject.Find("GameController").GetComponent<GameController>().playerState == GameController.PlayerState.Hide && Constants.IsFiringStarted)
		{
			random = Random.Range(0,2);
			switch(random)
			{
			case 0:
				{
					animation.CrossFade(EnemyState.Run.ToString(), 0.2f);
					SetEnemyDirection();
					currentSate = EnemyState.Run;
					break;
				}
			
			case 1:
				{
					animation.CrossFade(EnemyState.Looking_Around.ToString(), 0.2f);
					currentSate = EnemyState.Looking_Around;
					break;
				}
			
			}
		}
		
		else
		{
			random = Random.Range(0,2);
			switch(random)
			{
			case 0:
				{
					animation.CrossFade(EnemyState.Idle.ToString(), 0.2f);
					currentSate = EnemyState.Idle;
					return;
				}
			
			case 1:
				{
					animation.CrossFade(EnemyState.Walk.ToString(), 0.2f);
					SetEnemyDirection();
					currentSate = EnemyState.Walk;
					return;
				}
			}
		}
		}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		// The enemy is frozen during the first-time play, after death, on game over and while
		// paused.
		if(!Constants.playingFirstTime && !isKilled && !Constants.gameOver && !Constants.gamePaused)
		{
			// Checking if Enemy state needs to be changed.
			if(changeEnemyStateTimer.Toggle())
			{
				SetEnemyState();
			}
			
			
			// Case if Enemy Movement rotaion is causing problem or Enemy Idle state is there at any point
			if(currentSate == EnemyState.Idle)
			{
				// Stopping iTween every frame while Idle cancels any tween that was started
				// elsewhere on this object.
				iTween.Stop(gameObject);
			}
			
			// Enemy firing state
			if(currentSate == EnemyState.Shot_Rifle)
			{
				// Uses the enemy's own height so LookAt turns it only around the vertical axis.
				Vector3 relativePos = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);
				// Stops tweens so they do not fight the LookAt rotation.
				iTween.Stop(gameObject);
				transform.LookAt(relativePos);	
				if(enemyFiringTimer.Toggle())
				{
					// Every firing period both flashes the muzzle and reports a hit on the player;
					// there is no miss chance.
					muzzleFlash.Play();	
					GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().EnemyBulletHitPlayer();
				}
							}
			
				// Moves a fixed distance per frame, so speed follows the frame rate. At 60 fps
				// running covers 0.04 × 60 = 2.4 units per second and walking covers 0.6.
				if(currentSate == EnemyState.Run)
			{
				transform.Translate(0,0,0.04f);
			}
			
			
			else if(currentSate == EnemyState.Walk)
			{
				transform.Translate(0,0,0.01f);
			}
		
			// Obstacle turns are checked in every state, including Idle and firing.
			ManageColloisions();
		}

	}
	
	/// <summary>
	/// Casts two 4-unit rays forward. One starts 0.5 above the pivot and looks for buildings and
	/// cars; the other starts 3 below and looks for blockers. A hit turns the enemy 45 degrees, to
	/// a side fixed for each enemy by randomRotation.
	/// </summary>
	void ManageColloisions()
	{
		float angle = 45;
		if(randomRotation == 0)
		{
			angle = -45;
		}
		
		// Collision manager for Obastacles 
		Vector3 fwd = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);

       
		// The turn repeats every frame while the obstacle stays within 4 units, so the enemy keeps
		// turning in 45-degree steps until the ray is clear.
		if (Physics.Raycast(fwd, transform.TransformDirection(Vector3.forward), out hit, 4))
		{
			if(hit.transform.tag == "Building" || hit.collider.transform.tag == "Car")
			{
				if(hit.collider.transform.tag == "Car")
				{
					Debug.Log(hit.transform.tag);
				}
				Debug.DrawRay(fwd, transform.TransformDirection(Vector3.forward) * 4);
				gameObject.transform.Rotate(0, angle, 0);
			}
				}
		
		// Collision Manager for Blockers 
		fwd = new Vector3(transform.position.x, transform.position.y - 3, transform.position.z);
		// The 40-unit line is only drawn in the editor; the cast itself still reaches 4 units.
		Debug.DrawRay(fwd, transform.TransformDirection(Vector3.forward) * 40);
		if (Physics.Raycast(fwd, transform.TransformDirection(Vector3.forward), out hit, 4))
		{
			if(hit.transform.tag == "Blocker")
			{
				Debug.DrawRay(fwd, transform.TransformDirection(Vector3.forward) * 4);
				gameObject.transform.Rotate(0, angle, 0);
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
	}
	
	/// <summary>
	/// Enemies the killed by player.
	/// </summary>
	public void EnemyKilled()
	{
		// isKilled makes repeated calls do nothing, so a kill is reported only once.
		if(!isKilled)
		{
		isKilled = true;
			iTween.Stop(gameObject);
			animation.CrossFade("Death");
		// Send Message to central controller
		GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().EnemyKilled();
		// The 2-second delay lets the Death crossfade play before the object is removed.
		Destroy(gameObject, 2f);
		Destroy(changeEnemyStateTimer.gameObject, 2f);
		Destroy(enemyFiringTimer.gameObject, 2f);
		}
	}
	
	/// <summary>
	/// Sets the enemy direction for running.
	/// </summary>
	public void SetEnemyDirection()
	{
		// Faces the player, then turns a right angle to a random side, so the enemy crosses the
		// player's view.
		transform.LookAt(new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z));
		transform.Rotate(0, Random.Range(0, 2) == 0 ? 90 : -90, 0);
	}
	
	/// <summary>
	/// Prefab Timer
	/// </summary>
	Timer CreateTimer(float delay_){
		// Each timer lives on its own instantiated prefab, which must carry a Timer component.
		GameObject go = (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
		Timer timer = go.GetComponent<Timer>();
		timer.SetTimeDuration(delay_);  
		return timer;	
	}

}
