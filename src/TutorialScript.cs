/*
 * Runs the first-play tutorial. When Constants.playingFirstTime is set and isTutorial is false,
 * Start hides the HUD and drops an animation container, and iTween completion callbacks chain
 * EndAnimation1 and then TutorialStep1. EventBroadcaster events move it forward: two hide clicks
 * lead to step 2 through Update, a sniper view click shows step 3, and a kill finishes it. At the
 * finish it shows the completion animation and stores the first-time preference as 0.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {
	
	public GameObject pauseBtn;
	public GameObject healthBar;
	public GameObject score;
	public GameObject bulletsCounterArea;
	public GameObject enemiesCounterArea;
	public GameObject animationContainer;
	
	public GameObject tutorialCompletedAnimationContainer;
	
	
	public GameObject instruction1;
	public GameObject instruction2;
	public GameObject instruction3;
	
	public GameObject EnemyPosition;
	public GameObject Player;
	
	/// <summary>
	/// When true, Start skips hiding the controls and the intro animation, but the event handlers
	/// still act while playingFirstTime is set.
	/// </summary>
	public bool isTutorial;
	
	int hideButtonClickedCount;
	
	/// <summary>
	/// Makes sure step 2 is shown only once, even though the click count stays at 2 or more.
	/// </summary>
	bool step2Begin;

	// Use this for initialization
	void Start () {
		if(Constants.playingFirstTime && !isTutorial)
		{
			DisableControls();
			
			// oncomplete calls EndAnimation1 by name on oncompletetarget, so renaming that method
			// breaks the chain without a compile error.
			iTween.MoveBy(animationContainer, iTween.Hash("y",-5f, "easeType", "spring", "loopType", "none", "delay", 1.5f, "speed",6f, "oncomplete", "EndAnimation1", "oncompletetarget", this.gameObject));
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Constants.playingFirstTime && hideButtonClickedCount >= 2 && !step2Begin)
		{
			step2Begin = true;
			TutorialStep2();
		}
		
	}
	
	void OnEnable()
    {
		EventBroadcaster.HideButtonClicked_Event += HideButtonClicked;
		EventBroadcaster.SniperViewButtonClicked_Event += SniperViewClicked;
		EventBroadcaster.Enemy_killed_Event += HandleEnemy_killed_Event;
    }
	
	void OnDestroy()
    {
		EventBroadcaster.HideButtonClicked_Event -= HideButtonClicked;
		EventBroadcaster.SniperViewButtonClicked_Event -= SniperViewClicked;
		EventBroadcaster.Enemy_killed_Event -= HandleEnemy_killed_Event;
    }
	
	/// <summary>
	/// A kill ends the tutorial at any step. It hides every instruction, then stores and clears the
	/// first-time flag so this script's handlers stop acting.
	/// </summary>
	void HandleEnemy_killed_Event ()
	{
		if(Constants.playingFirstTime)
		{
			instruction1.SetActive(false);
			instruction2.SetActive(false);
			instruction3.SetActive(false);
			iTween.MoveBy (tutorialCompletedAnimationContainer, iTween.Hash("y",-5f, "easeType", "spring", "loopType", "none", "delay", 1.5f, "speed",6f));
			
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_PLAYING_FIRST_TIME, 0);
			Constants.playingFirstTime = false;
		}
	}
	
	void HideButtonClicked()
	{
		if(Constants.playingFirstTime)
		{
			hideButtonClickedCount++;
		}
	}
	
	/// <summary>
	/// Jumps straight to step 3 whatever the current step is.
	/// </summary>
	void SniperViewClicked()
	{
		if(Constants.playingFirstTime)
		{
			TutorialStep3();
		}
	}
	
	void DisableControls()
	{
		pauseBtn.SetActive(false);
		healthBar.SetActive(false);
		score.SetActive(false);
		bulletsCounterArea.SetActive(false);
		enemiesCounterArea.SetActive(false);
	}
	
	void EndAnimation1()
	{
		// Returns the container by +5 on y, undoing the first move, then shows the first
		// instruction.
		iTween.MoveBy(animationContainer, iTween.Hash("y",5f, "easeType", "spring", "loopType", "none", "delay", 1.5f, "speed",6f, "oncomplete", "TutorialStep1", "oncompletetarget", this.gameObject));
	}
	
	/// <summary>
	/// Each step shows exactly one of the three instructions and hides the other two.
	/// </summary>
	void TutorialStep1()
	{
		instruction1.SetActive(true);
		instruction2.SetActive(false);
		instruction3.SetActive(false);
	}
	
	void TutorialStep2()
	{
		instruction1.SetActive(false);
		instruction2.SetActive(true);
		instruction3.SetActive(false);
	}
	
	void TutorialStep3()
	{
		instruction1.SetActive(false);
		instruction2.SetActive(false);
		instruction3.SetActive(true);
	}
	
}
