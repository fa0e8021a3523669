/*
 * Covers gameplay, the tutorial, audio, the tween sample scene, the Timer component, the Utils
 * helpers and touch look. Most tests drive scenes through Play and read static Constants,
 * PlayerPrefs and the engine log. CompleteLevel1 is the shared path for finishing level 1. It
 * loads the level from its intro with seed 5, sets the unlock count and best score and destroys
 * both barrels. It then spends bullets so that the final bullet lands on the final enemy.
 * StartedTimer builds a bare Timer on a fresh install, so the timer tests read elapsed time
 * directly while Engine.Wait advances frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OtherTests
{
	/// <summary>Level 1 from the intro, both barrels first, then single shots; spare bullets go
	/// into the sky so that the last bullet kills the last enemy, late at 00:01 if asked.</summary>
	static GameController CompleteLevel1(int unlocked, bool late = false)
	{
		// Seed 5 fixes the random behaviour, so the shot sequence repeats from run to run.
		GameController game = Play.Level(1, true, 5);
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, unlocked);
		// These prefs are set after the level loads and act as the saved state that completion
		// then updates.
		PlayerPrefs.SetFloat(Constants.PLAYER_PREF_MAX_SCORE, 900);
		Engine.Wait(0.4f);
		Play.Shoot(Host.Center(GameObject.Find("Barrel1")));
		Engine.Wait(1);
		Play.Shoot(Host.Center(GameObject.Find("Barrel2")));
		Engine.Wait(1);
		// At most 40 rounds; the loop ends once the level completes or no bullets remain.
		for (int i = 0; i < 40 && !Constants.levelCompleted && game.sniperBulletsCount > 0; i++)
		{
			// While bullets exceed the enemies left out of 15, a shot goes to the sky; e.g. 20
			// bullets and 3 kills gives 20 > 12, so a sky shot.
			if (game.sniperBulletsCount > 15 - game.enemiesKilled) Play.ShootSky();
			else if (Play.Enemies().Count > 0)
			{
				while (late && game.enemiesKilled == 14 && Play.Text("Time") != "00:01") Engine.Frame();
				Play.Shoot(Play.Target());
			}
			Engine.Wait(1);
		}
		return game;
	}

	[Fact]
	public void J21_Killing_the_level_count_completes_it()
	{
		GameController game = CompleteLevel1(1);
		Assert.True(Constants.levelCompleted);
		// The bullet budget leaves exactly zero bullets at completion.
		Assert.Equal(0, game.sniperBulletsCount);
		Assert.False(Constants.gameOver || Play.Shown("GameOverLayer"));
		Assert.Equal(2, PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED));
		// Best score rises from the seeded 900 to this run's 1500, and the unlock count goes from
		// 1 to 2.
		Assert.Equal(1500, PlayerPrefs.GetFloat(Constants.PLAYER_PREF_MAX_SCORE));
		// The results layer appears only after about a second; Escape before then must not open
		// the pause layer.
		Assert.False(Play.Shown("LevelCompletedLayer"));
		Engine.Key(KeyCode.Escape);
		Assert.False(Play.Shown("GamePausedLayer"));
		Engine.Wait(1.1f);
		Assert.True(Play.Shown("LevelCompletedLayer") && Play.Shown("Results"));
		Engine.Key(KeyCode.Escape);
		Assert.False(Play.Shown("GamePausedLayer"));
		// Once results show, time stays stopped and Escape still does not pause.
		Assert.Equal(0, Time.timeScale);
		// Kills and headshots split the 15 enemies between them.
		Assert.Equal(new[] { "1500", (15 - game.headshots).ToString(), game.headshots.ToString(), "125%" },
			new[] { "ScoreResult", "KillsResult", "HeadshotsResult", "AccuracyResult" }.Select(Play.Text));
		Play.Tap("ContinueButton");
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		// After Continue, one right slide moves the row by 7.8 units.
		float start = GameObject.Find("Levels").transform.position.x;
		Play.Tap("RightNavigation");
		Engine.Wait(1.2f);
		Assert.Equal(start - 7.8f, GameObject.Find("Levels").transform.position.x, 3);
		Assert.Empty(Engine.Errors);
		// A late second completion with 3 already unlocked keeps the count at 3 and still ends in
		// the completed layer, not game over.
		CompleteLevel1(3, true);
		Assert.True(Constants.levelCompleted);
		Assert.Equal(3, PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED));
		Engine.Wait(2.1f);
		Assert.True(Play.Shown("LevelCompletedLayer") && !Play.Shown("GameOverLayer"));
	}

	[Fact]
	public void J22_Tutorial_guides_the_first_play_and_ends_at_the_first_kill()
	{
		Play.Start();
		Assert.True(Constants.playingFirstTime);
		// Play.Start leaves the first-time flag set, so Level1 runs as the tutorial with one enemy
		// and no HUD.
		Engine.LoadScene("Level1");
		Engine.Wait(0.1f);
		Assert.Single(Play.Enemies());
		Assert.False(Play.Shown("PauseButton") || Play.Shown("BulletsCount") || Play.Shown("HealthBar"));
		Transform banner = GameObject.Find("TutorialBanner").transform;
		float y = banner.localPosition.y;
		// The banner drops 5 units within 2.4 s and is back at its start 3 s later.
		Engine.Wait(2.4f);
		Assert.Equal(y - 5, banner.localPosition.y, 1);
		Engine.Wait(3);
		Assert.Equal(y, banner.localPosition.y, 1);
		Assert.True(Play.Shown("Instruction1"));
		// Hide then stand up advances to Instruction2; sniper view advances to Instruction3.
		Play.Tap("HideViewButton");
		Play.Tap("StandUpButton");
		Assert.True(Play.Shown("Instruction2") && !Play.Shown("Instruction1"));
		Play.Tap("SniperViewButton");
		Assert.True(Play.Shown("Instruction3") && !Play.Shown("Instruction2"));
		Engine.Wait(1.5f);
		// The first kill ends the tutorial and clears the first-time flag in both prefs and
		// Constants.
		Play.Shoot(Play.Target());
		Assert.False(Play.Shown("Instruction1") || Play.Shown("Instruction2") || Play.Shown("Instruction3"));
		Assert.Equal(0, PlayerPrefs.GetInt(Constants.PLAYER_PREF_PLAYING_FIRST_TIME));
		Assert.False(Constants.playingFirstTime);
		float done = GameObject.Find("TutorialCompletedBanner").transform.localPosition.y;
		Engine.Wait(2.5f);
		Assert.Equal(done - 5, GameObject.Find("TutorialCompletedBanner").transform.localPosition.y, 1);
	}

	[Fact]
	public void J23_Sounds_play_only_with_sound_on_and_music_only_with_music_on()
	{
		Play.Level();
		Play.ShootSky();
		Play.Tap("PauseButton");
		foreach (string source in new[] { "BackgroundMusic", "ReloadingSound", "SniperBulletSound", "EnemyFiringSound", "ClickSounds" })
			Assert.True(Play.Logged("Sound: " + source + " plays"), source);
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_SOUND, 0);
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_MUSIC, 0);
		Engine.LoadScene("IntroVideo_Level1");
		// Clearing after the load means only lines from the muted session are checked.
		Engine.Log.Clear();
		for (int i = 0; i < 5; i++) Play.ShootSky();
		Play.Tap("PauseButton");
		// Three seconds leave time for enemy fire and reloading, which must also stay silent.
		Engine.Wait(3);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Sound:"));
	}

	[Fact]
	public void J24_iTween_samples_slide_spin_and_link()
	{
		Play.Start();
		Engine.LoadScene("iTweenSamples");
		Engine.Wait(0.6f);
		Assert.InRange(GameObject.Find("MoveSample").transform.position.x, -2.6f, -2.4f);
		Engine.Wait(1.3f);
		Assert.InRange(GameObject.Find("MoveSample").transform.position.x, -2.4f, -2.1f);
		Assert.InRange(Quaternion.Angle(Quaternion.identity, GameObject.Find("RotateSample").transform.rotation), 125, 140);
		Assert.StartsWith("iTween can spin", Engine.Gui[0]);
		// Clicking the GUI link opens that one URL.
		Engine.ClickGui("http://itween.pixelplacement.com");
		Assert.Equal("http://itween.pixelplacement.com", Engine.OpenedUrls.Single());
	}

	Timer StartedTimer(float period)
	{
		Play.Start();
		Timer timer = new GameObject("Timer").AddComponent<Timer>();
		timer.SetTimeDuration(period);
		timer.StartTimer();
		return timer;
	}

	[Fact]
	public void J25_Timer_toggles_once_a_period_and_reports_elapsed_time()
	{
		Timer timer = StartedTimer(1);
		int toggles = 0;
		// 190 frames come to about 3.17 s, so a 1 s period toggles three times and whole-second
		// elapsed time reads 3.
		for (int i = 0; i < 190; i++)
		{
			Engine.Frame();
			if (timer.Toggle()) toggles++;
		}
		Assert.Equal(3, toggles);
		Assert.Equal(3, timer.GetElapsedTime());
		Assert.Equal(3.17f, timer.GetElapsedSeconds(), 1);
	}

	[Fact]
	public void Timer_leaves_paused_spans_out()
	{
		Timer timer = StartedTimer(1.5f);
		Engine.Wait(1);
		// The timer pauses after 1 s of a 1.5 s period, and the 2 s spent paused does not count,
		// so there is no toggle yet.
		timer.pause();
		Engine.Wait(2);
		Assert.False(timer.Toggle());
		timer.resume();
		// Another 0.6 s gives 1.6 s of running time, past 1.5, so the timer toggles.
		Engine.Wait(0.6f);
		Assert.True(timer.Toggle());
		Assert.Equal(1.6f, timer.GetElapsedSeconds(), 1);
	}

	[Fact]
	public void Timer_increment_and_decrement_move_the_start_and_reset_when_they_overshoot()
	{
		Timer timer = StartedTimer(1);
		Engine.Wait(3);
		// Increment takes from elapsed time (3 - 1 = 2) and Decrement adds to it (2 + 0.5 = 2.5).
		timer.Increment(1);
		Assert.Equal(2, timer.GetElapsedSeconds(), 1);
		timer.Decrement(0.5f);
		Assert.Equal(2.5f, timer.GetElapsedSeconds(), 1);
		// Shifting by more than the elapsed time stops the timer in either direction.
		timer.Increment(10);
		Assert.False(timer.isStarted);
		timer.StartTimer();
		timer.Decrement(10);
		Assert.False(timer.isStarted);
	}

	/// <summary>
	/// Records whether Utils reported the back key in any Update, so a key seen in a single frame
	/// is not missed.
	/// </summary>
	class BackKeyProbe : MonoBehaviour
	{
		public bool pressed;
		void Update() { pressed |= new Utils().isBackKeyPressed(); }
	}

	[Fact]
	public void J26_Utils_scale_from_960_by_640_and_read_back_key_and_network()
	{
		// At the 960 by 640 base size the scaling helpers return their input unchanged.
		Assert.Equal(480, Utils.getX(480));
		Assert.Equal(7.8f, Utils.getMultiObjPosX(7.8f), 4);
		Screen.width = 1920;
		Screen.height = 1080;
		try
		{
			// At 1920 by 1080, x doubles (480 to 960) and y scales by 1080/640 (320 to 540).
			Assert.Equal(new[] { 960f, 540, 960, 540 }, new[] { Utils.getX(480), Utils.getY(320), Utils.percX(480), Utils.percY(320) });
			// Object x scales by the aspect ratio change: 3 × (1920/1080) / (960/640) ≈ 3.556, and
			// y 2 × 1.185 ≈ 2.370.
			Assert.Equal(3.556f, Utils.getVector3(new Vector3(3, 1, 1)).x, 3);
			Transform t = new GameObject("Scaled").transform;
			t.localScale = new Vector3(3, 2, 1);
			t.localPosition = new Vector3(3, 5, 0);
			Assert.Equal(3.556f, Utils.getMultiObjectX(t), 3);
			Assert.Equal(2.370f, Utils.getMultiObjectY(t), 3);
			Utils.makeMultiresObject(t);
			// Only the local scale x changes; y and the local position stay as set.
			Assert.Equal("(3.6, 2.0, 1.0) (3.6, 5.0, 0.0)", t.localScale + " " + t.localPosition);
		}
		finally
		{
			// The base size is restored even if an assertion fails, because later code expects it.
			Screen.width = 960;
			Screen.height = 640;
		}
		Play.Start();
		BackKeyProbe probe = new GameObject("Probe").AddComponent<BackKeyProbe>();
		Engine.Frame();
		Assert.False(probe.pressed);
		Engine.Key(KeyCode.Escape);
		Assert.True(probe.pressed);
		// Reachability starts as not reachable, a carrier connection counts as connected, and the
		// value is reset afterwards.
		Assert.False(Utils.isInternetConnected());
		Engine.Reachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Assert.True(Utils.isInternetConnected());
		Engine.Reachability = NetworkReachability.NotReachable;
	}

	[Fact]
	public void J27_Smooth_touch_pans_eased_and_MouseLook_freezes_rotation()
	{
		Play.Start();
		Transform background = GameObject.Find("Background").transform;
		// A 300-pixel drag moves the background only partway at first and then eases to x = 65
		// within 3 s.
		Host.Drag(300, 0);
		Assert.InRange(background.position.x, 1, 40);
		Engine.Wait(3);
		Assert.Equal(65, background.position.x, 1);
		Play.Level();
		Assert.True(Play.Get<Rigidbody>("Player").freezeRotation);
	}
}
