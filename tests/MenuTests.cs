/*
 * Drives the main menu, help and level-select scenes end to end through the Play helpers. Each
 * test starts with Play.Start, which wipes PlayerPrefs, resets the static Constants flags, clears
 * the engine's logs and URLs and boots a fresh install. The test then taps named objects, loads
 * scenes, presses keys or advances frames. It checks PlayerPrefs, static flags, which objects
 * exist, the engine log, opened URLs and the loaded scene name. Tests rely on that reset rather
 * than on each other, and parallel runs are disabled for the assembly because all tests share one
 * engine.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void J01_StartUp_writes_defaults_asks_ads_and_shows_settings()
	{
		Play.Start();
		// A fresh install has no saved prefs, so the first menu visit must write the first-time
		// flag and an unlock count of 1.
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.PLAYER_PREF_PLAYING_FIRST_TIME));
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED));
		Assert.True(Constants.playingFirstTime);
		// On the first visit only the banner ad is requested; the interstitial log line must be
		// absent.
		Assert.True(Play.Logged("AdMob banner"));
		Assert.False(Play.Logged("HZInterstitialAd"));
		// Sound and music default to on, so only the On object of each toggle exists in the scene.
		Assert.True(Play.Shown("Sound On") && !Play.Shown("Sound Off") && Play.Shown("Music On") && !Play.Shown("Music Off"));
		Assert.True(Play.Get<AudioSource>("MainMenu").isPlaying);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MainMenu_second_visit_reads_the_first_time_flag_and_saved_settings()
	{
		Play.Start();
		// These prefs are written after start-up, then the menu is reloaded so its start-up reads
		// them instead of the defaults.
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_PLAYING_FIRST_TIME, 0);
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_SOUND, 0);
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_MUSIC, 0);
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, 3);
		Engine.LoadScene("MainMenu");
		// One frame lets the reloaded scene run its start-up before anything is checked.
		Engine.Frame();
		Assert.False(Constants.playingFirstTime);
		Assert.True(Play.Logged("HZInterstitialAd Menu"));
		Assert.True(Play.Shown("Sound Off") && !Play.Shown("Sound On") && Play.Shown("Music Off"));
		// With music saved as off, the menu's own music source does not start.
		Assert.False(Play.Get<AudioSource>("MainMenu").isPlaying);
		// The menu must not overwrite an existing unlock count with the default of 1.
		Assert.Equal(3, PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED));
	}

	[Fact]
	public void J02_Sound_and_music_buttons_swap_and_save()
	{
		Play.Start();
		// A tap replaces the toggle with its opposite object and saves 0 or 1, so the next tap
		// must use the new name.
		Play.Tap("Sound On");
		Assert.True(Play.Shown("Sound Off") && !Play.Shown("Sound On"));
		Assert.Equal(0, PlayerPrefs.GetInt(Constants.PLAYER_PREF_SOUND));
		Play.Tap("Sound Off");
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.PLAYER_PREF_SOUND));
		// Turning sound back on plays the click source of the SoundManager on the Sounds object.
		Assert.True(Play.Get<SoundManager>("Sounds").ClickSounds.isPlaying);
		Play.Tap("Music On");
		Assert.Equal(0, PlayerPrefs.GetInt(Constants.PLAYER_PREF_MUSIC));
		// Music off stops both the menu's source and the SoundManager background music; music on
		// restarts only the latter.
		Assert.False(Play.Get<AudioSource>("MainMenu").isPlaying);
		Assert.False(Play.Get<SoundManager>("Sounds").BackgroundMusic.isPlaying);
		Play.Tap("Music Off");
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.PLAYER_PREF_MUSIC));
		Assert.True(Play.Get<SoundManager>("Sounds").BackgroundMusic.isPlaying);
		Assert.True(Play.Shown("Music On"));
	}

	[Fact]
	public void J03_Play_Help_and_the_back_key()
	{
		Play.Start();
		Play.Tap("PlayButton");
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		// Each button leaves the menu, so it is reloaded before the next tap.
		Engine.LoadScene("MainMenu");
		Play.Tap("HelpButton");
		Assert.Equal("Help", Application.loadedLevelName);
		Engine.LoadScene("MainMenu");
		// Escape on the main menu requests a quit rather than loading a scene.
		Engine.Key(KeyCode.Escape);
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void J04_Rate_layer_opens_the_market_or_cancels()
	{
		Play.Start();
		Play.Tap("Rate");
		Assert.True(Play.Shown("RateLayer"));
		Play.Tap("Like it");
		Assert.False(Play.Shown("RateLayer"));
		// Single also checks that exactly one URL was opened, the store page built from the
		// package constant.
		Assert.Equal("market://details?id=" + Constants.GAME_PACKAGE_NAME, Engine.OpenedUrls.Single());
		Play.Tap("Rate");
		Play.Tap("Cancel");
		Assert.False(Play.Shown("RateLayer"));
		// Cancel closes the layer without opening anything, so the list still holds one entry.
		Assert.Single(Engine.OpenedUrls);
	}

	[Fact]
	public void J05_Leaderboard_signs_in_then_shows_the_board()
	{
		Play.Start();
		Play.Tap("LeaderBoard");
		// The first tap signs in; the second, made while signed in, logs the best-score board as
		// shown.
		Assert.True(GooglePlayCenterWrapper.isSignedIn());
		Play.Tap("LeaderBoard");
		Assert.True(Play.Logged("Leaderboard shown: " + GooglePlayCenterWrapper.leaderboard_bestscore_board));
	}

	[Fact]
	public void J06_Help_types_its_text_and_goes_back()
	{
		Play.Start();
		Engine.LoadScene("Help");
		// After 0.2 s the help text is only partly typed, between 1 and 10 characters.
		Engine.Wait(0.2f);
		string part = Play.Text("HelpText");
		Assert.InRange(part.Length, 1, 10);
		Engine.Wait(2);
		// The early part is a prefix of the later text, so typing appends rather than replaces.
		Assert.StartsWith(part, Play.Text("HelpText"));
		Assert.Equal("How to play", Play.Text("HelpText"));
		Play.Tap("BackButton");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Engine.LoadScene("Help");
		Engine.Key(KeyCode.Escape);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void J07_SelectLevel_unlocks_pages_and_loads_the_intro()
	{
		Play.Start();
		// With 2 unlocked, buttons 0 and 1 of the six get a BoxCollider and buttons 2 to 5 keep
		// their first child active.
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, 2);
		Engine.LoadScene("SelectLevel");
		Engine.Frame();
		Transform levels = GameObject.Find("Levels").transform;
		for (int i = 0; i < 6; i++)
		{
			Assert.Equal(i < 2, levels.GetChild(i).GetComponent<BoxCollider>() != null);
			Assert.Equal(i >= 2, levels.GetChild(i).GetChild(0).gameObject.activeSelf);
		}
		// Level3 is locked, so the scene stays and selectedLevel keeps the 1 set by Play.Start.
		Play.Tap("Level3");
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		Assert.Equal(1, Constants.selectedLevel);
		Play.Tap("Level2");
		Assert.Equal("IntroVideo_Level2", Application.loadedLevelName);
		Assert.Equal(2, Constants.selectedLevel);
		Engine.LoadScene("SelectLevel");
		Play.Tap("BackButton");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Engine.LoadScene("SelectLevel");
		Engine.Key(KeyCode.Escape);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void SelectLevel_slides_one_page_and_levels_4_to_6_reuse_the_intros()
	{
		Play.Start();
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, 6);
		Engine.LoadScene("SelectLevel");
		Transform levels = GameObject.Find("Levels").transform;
		float start = levels.position.x;
		// Left on the first page does nothing, nor does right on the last, so only one 7.8-unit
		// step exists; each slide gets 1.2 s.
		Play.Tap("LeftNavigation");
		Engine.Wait(1.2f);
		Assert.Equal(start, levels.position.x, 3);
		Play.Tap("RightNavigation");
		Engine.Wait(1.2f);
		Assert.Equal(start - 7.8f, levels.position.x, 3);
		Play.Tap("RightNavigation");
		Engine.Wait(1.2f);
		Assert.Equal(start - 7.8f, levels.position.x, 3);
		// Level 5 reuses the level 2 intro, as (5 - 1) % 3 + 1 = 2 in Play.Level, while
		// selectedLevel keeps 5.
		Play.Tap("Level5");
		Assert.True(Play.Logged("Scene loaded: IntroVideo_Level2"));
		Assert.Equal(5, Constants.selectedLevel);
		Engine.LoadScene("SelectLevel");
		// The reloaded row starts at its first page, so right then left returns to the start.
		Play.Tap("RightNavigation");
		Engine.Wait(1.2f);
		Play.Tap("LeftNavigation");
		Engine.Wait(1.2f);
		Assert.Equal(start, GameObject.Find("Levels").transform.position.x, 3);
	}
}
