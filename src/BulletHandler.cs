using UnityEngine;
/* Use Rigidbodies for physics. Handles destroying the instance of the bullet. 
 */ 
public class BulletHandler : MonoBehaviour
{
	/// <summary>
	/// The Camera for slow motion on headshot.
	/// </summary>
	public Camera SmoothFollowCamera;
		// Bullet Velocity
		public float speed = 250;		
		
	    void Start()
	    {
	        // Continuous detection keeps this fast bullet from skipping through thin colliders
	        // between physics steps.
	        rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
	        // Removed after 3 seconds even if it hits nothing, and OnDestroy then resets the time
	        // scale.
	        Object.Destroy(gameObject, 3.0f);
		
			// Slow motion starts only if the headshot flag was already set when this bullet
			// spawned.
			if(Constants.isHeadshot)
			{
				Time.timeScale = 0.7f;
				SmoothFollowCamera.gameObject.SetActive(true);
	
			}
	
	    }
	
		// Moves the bullet every physics step
	    void FixedUpdate ()
	    {
	        // Moves along local -X, so the bullet's tip must face its left axis. With a 0.02 s
	        // physics step this is 250 × 0.02 = 5 units per step.
	        transform.Translate(Vector3.left * Time.deltaTime * speed, Space.Self);
	    }
	
		/// <summary>
		/// Raises the trigger enter event in forms of bullet collision between Player bullet and enemy collider.
		/// </summary>
		/// <param name='other'>
		/// Other: Collider of the GameObject in collision.
		/// </param>
		void OnTriggerEnter(Collider other)
		{
			if (other.transform.tag == "Head")
			{
				// Climbs six parents from the head collider, so the enemy root must sit exactly
				// six levels above it.
				GameObject enemy = other.gameObject.transform.parent.parent.parent.parent.parent.parent.gameObject;
				enemy.GetComponent<CivilFighterHandler>().EnemyKilled();
				GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().HeadShot();
				Destroy(gameObject, 0.1f);
			}
			
			else
			{
				Destroy(gameObject);
					}
	
	    }
	
		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		void OnDestroy()
		{
			if(Constants.isHeadshot)
			{
				Constants.isHeadshot = false;
			}
			
			// Every bullet destruction resets the time scale, ending any slow motion.
			Time.timeScale = 1;
	
		}

}
