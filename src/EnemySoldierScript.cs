using UnityEngine;
using System.Collections;
/// <summary>
/// The class resposible for Enemy Manipulation.
/// </summary>
public class EnemySoldierScript : MonoBehaviour
{	
	/* Enemy soldier can be playing one of the following animations
	 * 1. Idle		2. Ready	3. Shot_Rifle	4. Walk		
	 *  5. Death
	 *  
	 * Edited 26-01-2014
	 * 1. Idle		2. Ready	3. Shot_Rifle	4. Walk		
	 *  5. Death	6. Run
	 */
	
	protected Animator animator;
	/// <summary>
	/// Enemy current animation representing the state of current animation.
	/// </summary>
	public EnemyState enemyCurrentState;
	/// <summary>
	/// Unity saves enum fields as integers, so reordering these values changes states already set
	/// in the inspector.
	/// </summary>
	public enum EnemyState{Idle, Ready, Firing, Walking, Die, None, Running};
	public bool isWalkingEnemy;
	
	// Rigidbody
	private Rigidbody rb;
	
	// Reference to the player
	private Transform Player;
				
	// Caching object only once
	bool isDead;
	/// <summary>
	/// Indexes representing the Dying animation type of the enemy soldier.
	/// </summary>
	public int dieAnimation;
		
	/// <summary>
	/// The prefa timer variable.
	/// </summary>
	public GameObject prefab_timer;
	private Timer startRunningTimer;
	private Timer runningDurationTimer;
	private bool isRunningStarted;
	private int randomRunningDirection;
	private bool isRunningRoundCompleted = true;
	/// <summary>
	/// Initialization
	/// </summary>
	void Start ()
	{
				// Initializing timers
		startRunningTimer = CreateTimer(Random.Range(5, 15));
		// A run lasts one period of this timer.
		runningDurationTimer = CreateTimer(1.0f);
		// The start delay used the int overload, so it is a whole number of seconds from 5 to 14.
		startRunningTimer.StartTimer();
		
		// All non firing type enemies are waiting for start the game. In 1st time game play player aims at  Enemy locked in timer and hit it.
		animator = GetComponent<Animator>();
		
		// The first soldier to start takes this flag and clears it, so it marks only one spawn.
		if(Constants.isWalkingEnemy)
		{
			enemyCurrentState = EnemyState.Walking;
			isWalkingEnemy = true;
			Constants.isWalkingEnemy = false;
			StartCoroutine(InitiateWalking());
		}
		
		else
		{
			enemyCurrentState = EnemyState.Idle;
			StartCoroutine (Initiate());
		}	
		
		// Getting player position
		Player = GameObject.Find("Player").transform;
	}

	/// <summary>
	/// Initiates the walking state of Enemy.
	/// </summary>
	IEnumerator InitiateWalking ()
	{
		// Animator flags are set after a one-second wait. Rifle, Grounded and the other parameters
		// must exist in the animator controller.
		yield return new WaitForSeconds(1);
		enemyCurrentState = EnemyState.Walking;
		
		animator.SetBool("Rifle", true);
		animator.SetBool("Grounded", true);
	}
	
	/// <summary>
	/// Initiates the ready state of Enemy.
	/// </summary>
	IEnumerator Initiate ()
	{
		yield return new WaitForSeconds(1);
		enemyCurrentState = EnemyState.Ready;
		
		animator.SetBool("Rifle", true);
		animator.SetBool("Grounded", true);
	}
	
	/// <summary>
	/// Starts the walking enemy coroutine.
	/// </summary>
	public void StartWalkingCoroutine()
	{
		StartCoroutine(InitiateWalking());
	}
	
	/// <summary>
	/// Odd calls pick a random side. Even calls run the opposite way, so the enemy ends up roughly
	/// where it started.
	/// </summary>
	private void RunningDirection()
	{
		if(isRunningRoundCompleted)
		{
			isRunningRoundCompleted = false;
		randomRunningDirection = Random.Range(0, 2);
		switch(randomRunningDirection)
		{
		case 0:
			animator.SetFloat("AxisX", 1);
			break;
			
		case 1:
			animator.SetFloat("AxisX", -1);
			break;
			
			default:
			break;
		}
		}
		
		else
		{
			isRunningRoundCompleted = true;
			switch(randomRunningDirection)
			{
			case 0:
				animator.SetFloat("AxisX", -1);
				break;
				
			case 1:
				animator.SetFloat("AxisX", 1);
				break;
				
				default:
				break;
			}
		}
		}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		// Checking if Enemy is non firing type.
		if(!Constants.playingFirstTime)
		{
			// Check if timer is up and player state is firing and Enemy is already firing
			if(startRunningTimer.Toggle() && GameObject.Find("GameController").GetComponent<GameController>().playerState == GameController.PlayerState.Firing && enemyCurrentState == EnemyState.Firing && GameObject.Find("EnemyPositions").GetComponent<EnemyPositions>().enemyPositions[gameObject.GetComponent<EnemyHandler>().positionIndex].tag == "WalkingPosition"){
				// Only a firing enemy on a WalkingPosition starts running. The index comes from
				// EnemyHandler, which must be on the same object.
				enemyCurrentState = EnemyState.Running;
			}
			
			// isRunningStarted keeps the run setup to once per run.
			if(enemyCurrentState == EnemyState.Running && !isRunningStarted){
			isRunningStarted = true;
				RunningDirection();
				animator.SetBool("Sprinting", true);
				animator.SetBool("Attack1", false);
				runningDurationTimer.StartTimer();
			}
			

			// At the end of the run the movement axes are reset and the state returns to Ready.
			// The check below then turns Ready back into Firing while the player fires.
			if(runningDurationTimer.Toggle())
			{
				runningDurationTimer.Stop();
				animator.SetBool("Sprinting", false);
				animator.SetFloat("AxisX",0);
				animator.SetFloat("AxisY",0);
				animator.SetBool("Attack1", true);
				isRunningStarted = false;
				enemyCurrentState = EnemyState.Ready;
			}
			
			// Check if Enemy is going to be Firing
			if(GameObject.Find("GameController").GetComponent<GameController>().playerState == GameController.PlayerState.Firing && enemyCurrentState == EnemyState.Ready)
			{
				StartEnemyFiringAnimation();
			}
			
			// Checking EnemyDying State
			if(GameObject.Find("GameController").GetComponent<GameController>().playerState == GameController.PlayerState.Firing && enemyCurrentState == EnemyState.Die)
			{
				// The death pose is applied only while the player is Firing, and RotateTo is
				// issued again every such frame.
				animator.SetBool("Walking", false);
				animator.SetBool("Attack1", false);
				animator.SetBool("Balancing", true);
				if(dieAnimation == 0)
				{
				iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(-10,0, 60)));
				}
				
				else
				{
				iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(-100,0, 60)));
				}
			}
			
			// Checking Enemy State to be shifted to Firing State by using Game Contoller
			if(GameObject.Find("GameController").GetComponent<GameController>().playerState == GameController.PlayerState.Firing && enemyCurrentState == EnemyState.Walking && isWalkingEnemy){
			// Walkers switch when the player fires, and Initiate makes them Ready one second
			// later. Clearing isWalkingEnemy stops this from repeating.
			StartCoroutine (Initiate());
				isWalkingEnemy = false;
				animator.SetBool("Walking", false);
				animator.SetBool("Sprinting", false);
				animator.SetFloat("AxisY", 0);
			}
			
			// Controls walking State of Enemy
			if(enemyCurrentState == EnemyState.Walking && isWalkingEnemy){
				// AxisY 2 drives the walk blend and is set every frame while walking.
				animator.SetBool("Attack1", false);
				animator.SetBool("Walking", true);
				animator.SetFloat("AxisY", 2);
			}
		}
		
			}
	
	/// <summary>
	/// Starts the enemy firing animation.
	/// </summary>
		public void StartEnemyFiringAnimation ()
	{
					// Turns toward the player over 5 seconds instead of snapping.
					iTween.LookTo(gameObject, iTween.Hash("looktarget", Player, "time", 5));
					animator.SetBool("Walking", false);
					animator.SetFloat("AxisY", 0);
					animator.SetBool("Attack1", true);
					// Play Firing Sound
					GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayEnemyFiringSound();
					enemyCurrentState = EnemyState.Firing;
			}
	
	/// <summary>
	/// Starts the firing state of the Walking type Enemy by other walking type enemies.
	/// </summary>
		public void StartFiringByOtherWalkingEnemies()
	{
		// Does the same switch as Update but is called by other walking enemies.
		StartCoroutine (Initiate());
				isWalkingEnemy = false;
				animator.SetBool("Walking", false);
				animator.SetBool("Sprinting", false);
				animator.SetFloat("AxisY", 0);
	}

	/// <summary>
	/// Prefab Timer
	/// </summary>
	Timer CreateTimer(float delay_){
		GameObject go = (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
		Timer timer = go.GetComponent<Timer>();
		timer.SetTimeDuration(delay_);  
		return timer;	
	}

}
