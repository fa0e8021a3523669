/*
 * Plays game audio from assigned AudioSources, each gated by a PlayerPrefs sound or music value
 * equal to 1. It listens to static EventBroadcaster events from OnEnable until OnDestroy. Update
 * polls the GameController's player state to start or stop the enemy fire loop. Game over, pause
 * and level completion silence that loop. The reload sound runs as a timed coroutine sequence.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {
	

	public AudioSource SniperBulletSound;
	public AudioSource AK47Sound;
	public AudioSource BackgroundMusic;
	public AudioSource ClickSounds;
	public AudioSource EnemyFiringSound;
	public AudioSource ReloadingSound;
	public AudioSource MagazineEject;
	public AudioSource MagazineInsert;
	
	AudioSource[] allAudioSources;
	
	/// <summary>
	/// Set once in Start from Constants.playingFirstTime and never cleared, so this instance keeps
	/// enemy fire silent for its whole lifetime even after the tutorial ends.
	/// </summary>
	bool playingFirstTime = false;

	// Use this for initialization
	void Start () {
		if(Constants.playingFirstTime){
			playingFirstTime = true;
		}
		
		// GetInt returns 0 for a missing key, so music stays off unless the preference was stored
		// as 1.
		if(PlayerPrefs.GetInt(Constants.PLAYER_PREF_MUSIC) == 1){
			BackgroundMusic.Play();
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(!playingFirstTime){
			// Find runs every frame, and the null checks cover scenes without a GameController.
			// Hide stops the enemy fire loop and Firing starts it. Any other state leaves it as it
			// is.
			if(GameObject.Find("GameController") != null && GameObject.Find("GameController").GetComponent<GameController>().playerState == GameController.PlayerState.Hide){
				StopEnemyFiringSound();
			}
			
			if(GameObject.Find("GameController") != null && GameObject.Find("GameController").GetComponent<GameController>().playerState == GameController.PlayerState.Firing){
				PlayEnemyFiringSound();
			}
		}
	}
	
	/// <summary>
	/// Static events keep a reference to this instance. The handlers are removed only in OnDestroy,
	/// not when the object is disabled.
	/// </summary>
	void OnEnable()
    {
		EventBroadcaster.Fire_Button_Click_Event += FireButtonClicked;
		EventBroadcaster.TouchDown_Click_Event += ButtonPressed;
		EventBroadcaster.GameOver_Event += GameOver;
		EventBroadcaster.GamePaused_Event += GamePaused;
		EventBroadcaster.LevelCompleted_Event += LevelCompleted;
    }
	
	void OnDestroy()
    {
		EventBroadcaster.Fire_Button_Click_Event -= FireButtonClicked;
		EventBroadcaster.TouchDown_Click_Event -= ButtonPressed;
		EventBroadcaster.GameOver_Event -= GameOver;
		EventBroadcaster.GamePaused_Event -= GamePaused;
		EventBroadcaster.LevelCompleted_Event -= LevelCompleted;
    }
	
	public void LevelCompleted(){
		EnemyFiringSound.Stop();
	}
	
	public void GameOver(){
		Debug.Log ("On Game Over Sound Manager");
		EnemyFiringSound.Stop();
		
	}
	
	public void GamePaused(){
		Debug.Log ("On Game Paused Sound Manager");
		EnemyFiringSound.Stop();
	}
	
	public void PlayBackgroundMusic(){
		BackgroundMusic.Play();
	}

	public void StopBackgroundMusic(){
		BackgroundMusic.Stop();
	}
	
	public void ButtonPressed(){
		// The isPlaying check stops rapid taps from restarting the click, so they produce one
		// click.
		if(PlayerPrefs.GetInt(Constants.PLAYER_PREF_SOUND) == 1 && !ClickSounds.isPlaying){
			ClickSounds.Play();
		}
	}
	
	public void FireButtonClicked(){
		if(PlayerPrefs.GetInt(Constants.PLAYER_PREF_SOUND) == 1){
			SniperBulletSound.Play();
		}
	}
	
	/// <summary>
	/// Plays only the bolt sound right away, without the magazine steps.
	/// </summary>
	public void PlayInitialReloadSound(){
		if(PlayerPrefs.GetInt(Constants.PLAYER_PREF_SOUND) == 1){
			ReloadingSound.Play();
		}
	}
	
	public void PlayReloadSound(){
		if(PlayerPrefs.GetInt(Constants.PLAYER_PREF_SOUND) == 1){
			// The sound preference is checked only here, so all three steps play even if sound is
			// turned off during the sequence.
			StartCoroutine(ReloadGun());
		}
	}
	
	/// <summary>
	/// The waits add up: eject at 0.5 s, insert at 1.5 s and bolt at 2.5 s after the call.
	/// </summary>
	IEnumerator ReloadGun()
	{
		//Ejection Sound
		yield return new WaitForSeconds(0.5f);
		MagazineEject.Play();
		
		//Insert Sound
		yield return new WaitForSeconds(1f);
		MagazineInsert.Play();
		
		//Bolt Action Sound
		yield return new WaitForSeconds(1f);
		ReloadingSound.Play();
	}
	
	public void PlayEnemyFiringSound(){
		// Every condition must hold: not the first play, sound on, no game over, pause or level
		// completion, and the loop not already playing. This keeps the polling in Update from
		// restarting the clip.
		if(!playingFirstTime && PlayerPrefs.GetInt(Constants.PLAYER_PREF_SOUND) == 1 && !Constants.gameOver && !Constants.gamePaused && !Constants.levelCompleted && !EnemyFiringSound.isPlaying){
			EnemyFiringSound.Play();
		}
	}
	
	public void StopEnemyFiringSound(){
		EnemyFiringSound.Stop();
	}
	
}
