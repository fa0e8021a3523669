/*
 * Scales the health bar along X. Each enemy hit shrinks it by Constants.enemyBulletHitPlayerFactor
 * divided by the level's starting health. Each health-pack event grows it by 0.5, capped at 1.
 */
using UnityEngine;

public class HealthBarController : MonoBehaviour {

	public GameObject healthBar;
	private float healthBarWidth;
	private float playerHealth;
	// Use this for initialization
	void Start () {
		playerHealth = Constants.LevelsPlayerHealth [Constants.selectedLevel - 1];
	}

	void OnEnable(){
		EventBroadcaster.UpadteHealthPack_Event += HandleUpadteHealthPack_Event;
	}

	void OnDestroy(){
		EventBroadcaster.UpadteHealthPack_Event -= HandleUpadteHealthPack_Event;
	}

	void HandleUpadteHealthPack_Event ()
	{
		healthBar.transform.localScale +=  new Vector3(0.5f,0,0);
		if (healthBar.transform.localScale.x > 1) {
			// Adding 1 - x sets the scale to exactly 1; e.g. 0.7 + 0.5 = 1.2 is brought back by
			// -0.2.
			healthBar.transform.localScale += new Vector3(1-healthBar.transform.localScale.x,0,0);		
				}	
		Constants.healthGained = 0;
	}

	// Update is called once per frame
	void Update () {
	
	}
		//Decrement the health bar
	public void UpdateHealthBar (){
		healthBarWidth = Constants.enemyBulletHitPlayerFactor/(playerHealth);
		healthBar.transform.localScale += new Vector3(-healthBarWidth,0,0);
	}
}
