/*
 * Runs one level. On start it either spawns a single tutorial enemy, or it resets the shared
 * Constants flags, loads the selected level's health, bullets and enemy count, and spawns the
 * first wave. Broadcaster events subscribed in OnEnable drive the counts of shots, kills,
 * headshots and hits. Each frame it checks for the back key and for loss and win. Losing, pausing
 * and winning freeze play through Time.timeScale 0, and a win saves unlock progress and best score
 * to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour 
{

	/// <summary>
	/// Hide is read by FPSGunRotation to freeze the gun and keeps FireButtonClicked from switching
	/// to Firing.
	/// </summary>
	public enum PlayerState
	{
		Idle,
		Firing,
		Hide,
	};
    
    public GameObject onScreenBlood;
		
	//Current state of the player
	public PlayerState playerState;
	
	//Layers
	public GameObject gamePausedLayer;
	public GameObject gameOverLayer;
	public TextMesh gameOverReasonText;
	public GameObject levelCompletedLayer;
	public GameObject results;
	public GameObject headShotAnimationImage;
	
	//Game details
	public float playerHealth = 0.0f;
	public int currentLevel;
	public int sniperBulletsCount;
	
	//Game entities
	public int numberOfLevelEnemies;
	public int enemiesKilled;
	public int headshots;
	public GameObject enemyPrefab;
	public int numberOfStandbyEnemies;
	
	public int score;
	public bool isIntro = false;

	/// <summary>
	/// Fraction of the bar restored by the last health pack, health divided by 100; also copied
	/// into Constants.healthGained.
	/// </summary>
	public float healthGained;

	//Use this for initialization
	void Start () 
	{
		// Intro scenes skip the tutorial check and always start a normal game.
		if(isIntro){
			InitializeGame ();
		}else{
			if (Constants.playingFirstTime) {
						StartTutorial ();
			} else {
						InitializeGame ();
			}
		}
	}
	
	/// <summary>
	/// The same handlers are removed in OnDisable; keep both lists in step or a disabled controller
	/// keeps receiving events.
	/// </summary>
	void OnEnable () 
	{
		EventBroadcaster.Fire_Button_Click_Event += FireButtonClicked;
		EventBroadcaster.GamePaused_Event += GamePaused;
		EventBroadcaster.GameResumed_Event += GameResumed;
		EventBroadcaster.Enemy_killed_Event += OnEnemyKilled;
		EventBroadcaster.Headshot_Event += OnHeadShot;
		EventBroadcaster.Enemy_Bullet_HitPlayerEvent += EnemyBulletHitPlayer;
		EventBroadcaster.HealthPackButtonClicked_Event += HandleHealthPackButtonClicked_Event;
		EventBroadcaster.GameTimeOver_Event += HandleGameTimeOver_Event;
	}

	/// <summary>
	/// Time running out counts as a loss only if the level was not already won.
	/// </summary>
	void HandleGameTimeOver_Event ()
	{
		if (!Constants.levelCompleted)
			GameOver ();
	}

	void HandleHealthPackButtonClicked_Event ()
	{
		// Heals half the level's maximum health, capped at the maximum; e.g. with maximum 10 and
		// current 7, 7+5=12 is cut to 10, giving healthGained (10-7)/100 = 0.03.
		float gainedHealth = playerHealth + (Constants.LevelsPlayerHealth[Constants.selectedLevel-1]/2);
		if(gainedHealth > Constants.LevelsPlayerHealth[Constants.selectedLevel-1]){
			gainedHealth = Constants.LevelsPlayerHealth[Constants.selectedLevel-1];

		}
		healthGained = (gainedHealth - playerHealth)/100;
		playerHealth = gainedHealth;
		Constants.healthGained = healthGained;
		Debug.Log("Health Gained "+healthGained);
		// The bar is updated through the broadcaster event, and only after playerHealth and
		// Constants.healthGained are set.
		GameObject.Find ("EventBroadcaster").GetComponent<EventBroadcaster> ().UpdateHealthBar ();
	}

	void OnDisable () 
	{
		EventBroadcaster.Fire_Button_Click_Event -= FireButtonClicked;
		EventBroadcaster.GamePaused_Event -= GamePaused;
		EventBroadcaster.GameResumed_Event -= GameResumed;
		EventBroadcaster.Enemy_killed_Event -= OnEnemyKilled;
		EventBroadcaster.Headshot_Event -= OnHeadShot;
		EventBroadcaster.Enemy_Bullet_HitPlayerEvent -= EnemyBulletHitPlayer;		
		EventBroadcaster.HealthPackButtonClicked_Event -= HandleHealthPackButtonClicked_Event;
		EventBroadcaster.GameTimeOver_Event -= HandleGameTimeOver_Event;
	}

	/// <summary>
	/// Escape pauses only a running game and sends a finished one to the levels screen; win and
	/// loss are checked only on frames without that key.
	/// </summary>
	void Update(){
		//If Back button is pressed 
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			//if the game is not over or not paused then pause it
			if ((Constants.gameOver == false)&&(Constants.gamePaused == false)&&(Constants.levelCompleted == false))
			{	
				GamePaused();
			}	
			//else if game over then redirect to levels screen
			else if(Constants.gameOver == true)
			{	Application.LoadLevel("LevelsScreen");	}	
		}else {
			//if Opening level ( not a tutorial level) then only check game over conditions
			if (!Constants.playingFirstTime){
				//game is over if player health is <= 0
				if((playerHealth <= 0 || sniperBulletsCount <= 0) && (numberOfLevelEnemies > 0 && !Constants.gameOver) && enemiesKilled < numberOfLevelEnemies){
					// Loss needs health or bullets exhausted while enemies remain, so a final shot
					// that kills the last enemy with zero bullets left does not lose.
					GameOver();
				}
				//Check if the level is completed or not, player wins if he kills all the required enemies
				if((Constants.levelCompleted == false)&&(enemiesKilled == numberOfLevelEnemies))
				{	
					// Runs once, because LevelCompleted sets Constants.levelCompleted, which this
					// test requires to be false.
					LevelCompleted();
				}
			}
		}	
	}

	/// <summary>
	/// The tutorial leaves the level counts at their inspector values; Update skips the win and
	/// loss checks while Constants.playingFirstTime holds.
	/// </summary>
	void StartTutorial ()
	{
		Instantiate(enemyPrefab);
	}

	/// <summary>
	/// Resets static flags left from an earlier level and restores timeScale to 1, which GameOver
	/// and level completion set to 0.
	/// </summary>
	void InitializeGame ()
	{
		//Reset booleans
		Constants.IsFiringStarted = false;
		Constants.gameOver 			= false;
		Constants.gamePaused 		= false;
		Constants.levelCompleted 	= false;	
		Constants.isSniperViewActive = false;

		Time.timeScale = 1f;
		playerState = PlayerState.Idle;
		
		//Reset game details to zero
		score 		= 0;
		enemiesKilled = 0;
		headshots = 0;
		
		currentLevel 			= Constants.selectedLevel;
		// Level tables are zero-based while levels start at one, so selectedLevel 1 reads element
		// 0.
		playerHealth 			= Constants.LevelsPlayerHealth[currentLevel-1];	
		sniperBulletsCount = Constants.LevelsPlayerBulletCount[currentLevel-1];
		numberOfLevelEnemies = Constants.LevelsEnemiesCount[currentLevel-1];
		
		//REset no. of enemies to level default values
		numberOfStandbyEnemies 		= numberOfLevelEnemies-Constants.initialMaxEnemies;
		
		// Enemies beyond the first wave wait in standby; e.g. 8 level enemies with
		// initialMaxEnemies 3 leaves 5 to spawn after kills.
		for(int i=0;i<Constants.initialMaxEnemies;i++)
		{
			Instantiate(enemyPrefab);
		}

	}
	
	
	/// <summary>
	/// Snaps the image transparent, fades it in over 0.5 s after 0.1 s, then fades it out again
	/// after 2 s.
	/// </summary>
	void OnHeadShot()
	{
		headshots ++;
		headShotAnimationImage.SetActive (true);
		iTween.FadeTo(headShotAnimationImage,iTween.Hash("alpha",0,"time",0));
		iTween.FadeTo(headShotAnimationImage,iTween.Hash("alpha",1,"oncompletetarget",this.transform.gameObject,"delay",0.1,"time",0.5));
		iTween.FadeTo(headShotAnimationImage,iTween.Hash("alpha",0,"oncompletetarget",this.transform.gameObject,"delay",2));
	}
	
	public void ResetHeadShotImage(){
		iTween.FadeTo(headShotAnimationImage,iTween.Hash("alpha",1));

	}
	
	/// <summary>
	/// Every shot spends one bullet whether or not it hits; Hide keeps its state while firing.
	/// </summary>
	void FireButtonClicked(){
		sniperBulletsCount--;
		if(playerState != PlayerState.Hide){
			playerState = PlayerState.Firing;
		}

		
	}
	
	/// <summary>
	/// Shows an interstitial ad and raises GameOver_Event before revealing the layer. The reason
	/// text appears only when bullets ran out and is cleared otherwise, then time freezes.
	/// </summary>
	void GameOver(){	
		ShowAds_GameOver ();

		GameObject.Find ("EventBroadcaster").GetComponent<EventBroadcaster> ().GameOver ();

		if(sniperBulletsCount<=0){
			gameOverReasonText.text = "OUT OF BULLETS";
		}else{
			gameOverReasonText.text = string.Empty;
		}

		//reveal gameOver layer menu items
		gameOverLayer.SetActive(true);
		
		Constants.gameOver = true;
		
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Pausing freezes time and also shows an interstitial ad.
	/// </summary>
	void GamePaused(){
		//show paused layer
		gamePausedLayer.SetActive(true);
		Constants.gamePaused = true;

		Time.timeScale = 0;	
		
		Chartboost.CBBinding.showInterstitial("GameOver");	
	}
	
	void GameResumed (){

		//hide paused layer
		gamePausedLayer.SetActive(false);
		Constants.gamePaused = false;
		
		Time.timeScale = 1;	
	}
	
	/// <summary>
	/// Unlock progress only moves forward: finishing level 3 stores 4 unless a higher value is
	/// already saved, and the best score is kept the same way.
	/// </summary>
	void LevelCompleted (){
		GameObject.Find ("EventBroadcaster").GetComponent<EventBroadcaster> ().LevelCompleted ();

		Constants.levelCompleted = true;
		
		//increment the levels counter to unlock levels
		if (currentLevel+1 > PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED))
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, currentLevel+1);	
		
		//set the maximum score
		if (score > PlayerPrefs.GetFloat(Constants.PLAYER_PREF_MAX_SCORE))
			PlayerPrefs.SetFloat(Constants.PLAYER_PREF_MAX_SCORE, score);
		
		//Reveal level completed layer
		StartCoroutine(ShowLevelCompletedScreen());
		ShowAds_GameOver ();
	}

	/// <summary>
	/// The 2-second wait uses scaled time, so the layer appears and time freezes only after two
	/// seconds of running play.
	/// </summary>
	IEnumerator ShowLevelCompletedScreen(){
		yield return new WaitForSeconds (2f);
		levelCompletedLayer.SetActive(true);
		Time.timeScale = 0;	
	}
	
	/// <summary>
	/// Each hit removes one health point and shrinks the bar. Below half of Constants.playerHealth,
	/// the blood overlay flashes for 0.2 s and fades, and ResetBloodScreen restores its alpha when
	/// the fade ends.
	/// </summary>
	public void EnemyBulletHitPlayer(){
		//decrement playerHealth by 1  
		playerHealth--;
		gameObject.GetComponent<HealthBarController>().UpdateHealthBar();

		if(playerHealth < (Constants.playerHealth/2)){
			StartCoroutine(ShowOnScreenBlood());

			onScreenBlood.SetActive(true);
			iTween.FadeTo(onScreenBlood,iTween.Hash("alpha",0,"oncomplete","ResetBloodScreen","oncompletetarget",this.transform.gameObject));
		
		}
	}

	public void ResetBloodScreen(){
		Debug.Log("Reset blood");
		iTween.FadeTo(onScreenBlood,iTween.Hash("alpha",1));
	}

	IEnumerator ShowOnScreenBlood(){
		onScreenBlood.SetActive(true);
		yield return new WaitForSeconds(.2f);
		onScreenBlood.SetActive(false);
	}

	/// <summary>
	/// Each kill adds 100 points. While standby enemies remain, one more spawns 5 seconds later and
	/// is marked as new.
	/// </summary>
	void OnEnemyKilled(){
		//increment score by the points for hitting one enemy
		score = score + 100;
		enemiesKilled ++;
	
		if(numberOfStandbyEnemies > 0){
			numberOfStandbyEnemies--;
			StartCoroutine(CreateNewEnemy(5.0f));
		}			
	}

	IEnumerator CreateNewEnemy(float waitTime){
		yield return new WaitForSeconds(waitTime);
		GameObject clone = Instantiate(enemyPrefab) as GameObject;
		clone.GetComponent<CivilFighterHandler> ().isNewEnemy = true;
	}

	void ShowAds_GameOver()  
	{  
		AdMob.showInterstitial();
	}  
}
