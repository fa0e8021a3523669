/*
 * Refreshes the HUD and results text meshes every frame from the GameController on the same
 * object. The shown bullet count is a separate counter, seeded from the level's starting bullets
 * and decremented on each fire-button event. Accuracy is derived from
 * GameController.sniperBulletsCount.
 */
using UnityEngine;

public class OnScreenTexts : MonoBehaviour 
{
	public TextMesh bulletsCountText,targetText,scoreText,scoreText_Result;
	public TextMesh enemiesKilledText_Result,headshotsText_Result,accuracyText_Result;
	int numberOfBulletsUsed;
	int bulletsCount ;
	// Use this for initialization
	void Start () 
	{
		// selectedLevel is 1-based, so level 1 reads element 0.
		bulletsCount = Constants.LevelsPlayerBulletCount [Constants.selectedLevel - 1];
		
	}
	
	void OnEnable()
	{
		EventBroadcaster.Fire_Button_Click_Event += HandleFire_Button_Click_Event;
	}

	void OnDestroy()
	{
		EventBroadcaster.Fire_Button_Click_Event -= HandleFire_Button_Click_Event;
	}	

	void HandleFire_Button_Click_Event ()
	{		
		bulletsCount--;
	}

	// Update is called once per frame
	void Update () 
	{
		numberOfBulletsUsed = Constants.LevelsPlayerBulletCount [Constants.selectedLevel - 1] - gameObject.GetComponent<GameController>().sniperBulletsCount;
		bulletsCountText.text = bulletsCount.ToString ();
		targetText.text = gameObject.GetComponent<GameController>().enemiesKilled.ToString()+"/"+gameObject.GetComponent<GameController>().numberOfLevelEnemies;
		scoreText.text = "-"+gameObject.GetComponent<GameController>().score.ToString()+"-";
		scoreText_Result.text = gameObject.GetComponent<GameController>().score.ToString();
		headshotsText_Result.text = gameObject.GetComponent<GameController>().headshots.ToString();
		// Shows kills other than headshots: 7 kills with 2 headshots shows 5.
		enemiesKilledText_Result.text = (gameObject.GetComponent<GameController>().enemiesKilled - gameObject.GetComponent<GameController>().headshots).ToString();

		// Skips the division when no bullets are used and keeps the previous text while nothing is
		// killed. For example, 3 kills from 4 used bullets gives (int)(0.75 * 100) = 75%.
		if(numberOfBulletsUsed != 0 && gameObject.GetComponent<GameController>().enemiesKilled != 0)
		{
			accuracyText_Result.text = ((int)((float)gameObject.GetComponent<GameController>().enemiesKilled/numberOfBulletsUsed * 100)).ToString()+"%";
		}

	}
}
