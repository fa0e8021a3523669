/*
 * Sets up the main menu. Start resets the time scale, reads the first-launch flag, starts ad
 * loading, and restores the music and sound toggles from PlayerPrefs, showing the matching on/off
 * buttons and playing or stopping this object's audio. Update raycasts each left-click release
 * from the main camera and dispatches on the hit collider's tag to scene loads, the setting
 * toggles, the rate dialog or the leaderboard; Escape quits the application.
 */
using UnityEngine;
using System.Collections;

public class MainMenuScript : MonoBehaviour 
{
	public GameObject LoadingLayer;
	public GameObject PlayButton;
	public GameObject SoundOnButton,SoundOffButton,MusicOnButton,MusicOffButton,RateButton,LeaderBoard;
	public GameObject RateLayer;
	public AudioClip ButtonPressSound;

	/// <summary>
	/// Both settings default to on and keep that value when their PlayerPrefs key is absent.
	/// </summary>
	private bool isMusicOn = true;
	private bool isSoundOn = true;

	// Use this for initialization
	void Start () 
	{	
		// Time.timeScale persists across scene loads, so it is reset to normal speed here.
		Time.timeScale = 1f;
		PlayerPreferences.Instance.SetPlayerPrefernces();

		// SetPlayerPrefernces has written 1 on the first launch, so the first launch plays the
		// tutorial until its first kill clears the flag.
		if (PlayerPrefs.GetInt(Constants.PLAYER_PREF_PLAYING_FIRST_TIME) == 1)
		{
			Constants.playingFirstTime = true;
		}
		else
		{
			Constants.playingFirstTime = false;
		}

		// GetGameSettingValues runs after the first-launch check above, so a first-launch key it
		// creates is only read on a later Start.
		InitializeAds();
		GetGameSettingValues();
		if (isSoundOn)
		{
			SoundOffButton.SetActive(false);
			SoundOnButton.SetActive(true);
		}
		else
		{
			SoundOffButton.SetActive(true);
			SoundOnButton.SetActive(false);
		}
		if (isMusicOn)
		{
			MusicOnButton.SetActive(true);
			MusicOffButton.SetActive(false);
			this.audio.Play();
		}
		else
		{
			MusicOnButton.SetActive(false);
			MusicOffButton.SetActive(true);
			this.audio.Stop();
		}
	}
	
	private void InitializeAds()
	{
		AdNetwork.loadAdNetwork();
		AdMob.showAdMob();	
		// The menu interstitial is not shown while playingFirstTime is set.
		if (!Constants.playingFirstTime)
		{
			HZInterstitialAd.show("Menu");	
		}
	}

	void GetGameSettingValues()
	{
		// Missing keys are written as 1, so later launches read the feature as on. An existing key
		// counts as on only when it is exactly 1; any other stored value counts as off.
		if (!PlayerPrefs.HasKey(Constants.PLAYER_PREF_PLAYING_FIRST_TIME))
		{
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_PLAYING_FIRST_TIME,1);
		}
		if (PlayerPrefs.HasKey(Constants.PLAYER_PREF_MUSIC))
		{
			if (PlayerPrefs.GetInt(Constants.PLAYER_PREF_MUSIC) == 1)
			{
				isMusicOn = true;
			}
			else
			{
				isMusicOn = false;
			}
		}
		else
		{
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_MUSIC, 1);
		}
		if (PlayerPrefs.HasKey(Constants.PLAYER_PREF_SOUND))
		{
			if (PlayerPrefs.GetInt(Constants.PLAYER_PREF_SOUND) == 1)
			{
				isSoundOn = true;
			}
			else
			{
				isSoundOn = false;
			}
		}
		else
		{
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_SOUND, 1);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		//when the mouse is clicked
		if (Input.GetMouseButtonUp(0))
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray,out hit))
			{
				Debug.Log("button hit "+ hit.collider.tag);

				if (hit.collider.tag == "PlayButton")
				{
					audio.PlayOneShot(ButtonPressSound);
					Application.LoadLevel("SelectLevel");
				}
				if (hit.collider.tag == "HelpButton")
				{
					audio.PlayOneShot(ButtonPressSound);
					Application.LoadLevel("Help");	
				}
				if (hit.collider.tag == "SoundButton")
				{
					Debug.Log("Sound button Click");
					SetSoundSettings();
				}
				if (hit.collider.tag == "MusicButton")
				{
					Debug.Log("Music button Click");
					SetMusicSettings();
				}
				if (hit.collider.tag == "RateButton")
				{
					Debug.Log("Rate button Click");
					RateLayer.SetActive(true);
				}
				if (hit.collider.tag == "LikeItButton")
				{
					Debug.Log("Like it button Clicked");
					RateLayer.SetActive(false);
					RateApp();
				}
				if (hit.collider.tag == "CancelButton")
				{
					Debug.Log("Cancel button Click");
					RateLayer.SetActive(false);
				}
				if (hit.collider.tag == "StatsButton")
				{
					Debug.Log("Stats button Click");
				}	
				if (hit.collider.tag == "LeaderboardButton")
				{
					// A player who is not signed in is only sent to sign in; the leaderboard opens
					// on a later click once isSignedIn reports true.
					if (!GooglePlayCenterWrapper.isSignedIn())
					{
						Debug.Log("Leaderboard button Click");
						GooglePlayCenterWrapper.beginSignIn();
					}
					else
					{
						
						GooglePlayCenterWrapper.showLeaderboard(GooglePlayCenterWrapper.leaderboard_bestscore_board);
					}
				}

			}
		}
	}

	private IEnumerator LoadGame()
	{
		LoadingLayer.SetActive(true);
		yield return new WaitForSeconds(1.0f);
	}
	
	private void RateApp()
	{
		// Builds a store URI from the game's package name and hands it to the platform to open.
		Application.OpenURL("market://details?id=" + Constants.GAME_PACKAGE_NAME);	
	}
	
	/// <summary>
	/// Flips the sound setting, swaps the visible button and persists 0 or 1. Only turning sound
	/// back on fires EventBroadcaster.ButtonPressed.
	/// </summary>
	void SetSoundSettings()
	{
		if (isSoundOn)
		{
			isSoundOn = false;
			SoundOnButton.SetActive(false);
			SoundOffButton.SetActive(true);
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_SOUND,0);
		}
		else
		{
			isSoundOn = true;
			SoundOnButton.SetActive(true);
			SoundOffButton.SetActive(false);
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_SOUND, 1);
			GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().ButtonPressed();
		}
	}
	
	/// <summary>
	/// Flips the music setting and persists it. Turning music off stops both this object's audio
	/// and the SoundManager on the Sounds object; turning it on starts only the SoundManager's
	/// music.
	/// </summary>
	void SetMusicSettings()
	{
		if (isMusicOn)
		{
			isMusicOn = false;
			MusicOnButton.SetActive(false);
			MusicOffButton.SetActive(true);
			this.audio.Stop();
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_MUSIC, 0);
			GameObject.Find("Sounds").GetComponent<SoundManager>().StopBackgroundMusic();
		}
		else
		{
			isMusicOn = true;
			MusicOnButton.SetActive(true);
			MusicOffButton.SetActive(false);
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_MUSIC, 1);
			GameObject.Find("Sounds").GetComponent<SoundManager>().PlayBackgroundMusic();
		}
	}
}
