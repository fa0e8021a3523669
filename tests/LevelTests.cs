using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Level 2 starts with 200 health, 15 bullets and 20 enemies in total, of which eight are
	/// placed at once, each on a distinct position within 0.7 of a listed spot.
	/// </summary>
	[Fact]
	public void J08_Level_start_reads_the_level_and_sets_the_scene()
	{
		GameController game = Play.Level(2);
		Assert.Equal(200, game.playerHealth);
		Assert.Equal(15, game.sniperBulletsCount);
		Assert.Equal(20, game.numberOfLevelEnemies);
		EnemyPositions spots = Play.Get<EnemyPositions>("EnemyPositions");
		Assert.Equal(8, Play.Enemies().Count);
		Assert.Equal(8, Play.Enemies().Select(e => e.transform.position.ToString()).Distinct().Count());
		Assert.All(Play.Enemies(), e => Assert.Contains(spots.enemyPositions, p => Vector3.Distance(p.position, e.transform.position) < 0.7f));
		// Nine spots hold false, the value J17 shows a spot has while a soldier stands on it.
		Assert.Equal(9, spots.enemyPositionsDictionary.Count(p => !p.Value));
		Assert.Equal(new[] { "15", "0/20", "-0-", "01:30" }, new[] { "BulletsCount", "TargetCount", "Score", "Time" }.Select(Play.Text));
		Assert.Equal(0.4f, Play.Get<Renderer>("iTween Camera Fade").material.color.a, 1);
		Assert.True(Play.Logged("Sound: ReloadingSound plays"));
		float banner = GameObject.Find("TargetBanner").transform.localPosition.y, bob = GameObject.Find("Indicator1").transform.position.y;
		// After 2.5 s the banner has dropped 5 units and shows the count, the player stands at
		// height 7, the overlay is clear and Indicator1 has moved; 4 s later the banner is back
		// where it started.
		Engine.Wait(2.5f);
		Assert.Equal("There are 20 Enemies.", Play.Text("TargetBannerText"));
		Assert.Equal(banner - 5, GameObject.Find("TargetBanner").transform.localPosition.y, 1);
		Assert.Equal(7, GameObject.Find("Player").transform.position.y, 1);
		Assert.Equal(0, Play.Get<Renderer>("iTween Camera Fade").material.color.a, 2);
		Assert.NotEqual(bob, GameObject.Find("Indicator1").transform.position.y);
		Engine.Wait(4);
		Assert.Equal(banner, GameObject.Find("TargetBanner").transform.localPosition.y, 1);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// A shot on a body gives 100 score and one kill; the default level starts with 12 bullets (J20
	/// needs 12 shots to run out), so one shot leaves 11.
	/// </summary>
	[Fact]
	public void J09_Shot_kills_counts_and_brings_a_new_enemy()
	{
		GameController game = Play.Level();
		Engine.Wait(1.5f);
		Play.Aim(Play.Target());
		// One frame lets the crosshair swap to its on-target form before the tap.
		Engine.Frame();
		Assert.True(Play.Shown("OnTargetCrosshair"));
		Play.Tap("Striker");
		Assert.Equal(1, GameObject.FindGameObjectsWithTag("Enemy").Count(e => e.GetComponent<Animation>().playing == "Death"));
		Assert.Equal(100, game.score);
		Assert.Equal(1, game.enemiesKilled);
		Assert.Equal("11", Play.Text("BulletsCount"));
		Assert.Equal(11, game.sniperBulletsCount);
		Assert.True(Play.Shown("Blood(Clone)"));
		Assert.True(Play.Logged("Sound: SniperBulletSound plays"));
		// Striker is hidden while the gun recovers and is back within 1.1 s.
		Assert.False(Play.Shown("Striker"));
		Engine.Wait(1.1f);
		Assert.True(Play.Shown("Striker"));
		Assert.Equal("01:29", Play.Text("Time"));
		// After 4 more seconds the dead enemy is replaced, so there are eight again and exactly
		// one is marked new.
		Engine.Wait(4);
		Assert.Equal(8, Play.Enemies().Count);
		Assert.Single(Play.Enemies(), e => e.GetComponent<CivilFighterHandler>().isNewEnemy);
		// A hit on the car gives a metal impact, and a shot 7 below and 20 ahead of the camera
		// gives dust.
		Play.Shoot(Host.Center(GameObject.Find("Car")));
		Assert.True(Play.Shown("MetalImpact(Clone)"));
		Engine.Wait(1);
		Play.Shoot(Camera.main.transform.position + new Vector3(0, -7, 20));
		Assert.True(Play.Shown("Dust(Clone)"));
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Four shots play Single_Shot; the fifth plays Reload at speed 1.25, and both magazine sounds
	/// are logged within the next 2.5 s.
	/// </summary>
	[Fact]
	public void Every_fifth_shot_reloads_the_sniper_with_its_sounds()
	{
		Play.Level();
		for (int i = 0; i < 4; i++) Play.ShootSky();
		Assert.Equal("Single_Shot", Play.Get<Animation>("Sniper").playing);
		Play.ShootSky();
		Assert.Equal("Reload", Play.Get<Animation>("Sniper").playing);
		Assert.Equal(1.25f, Play.Get<Animation>("Sniper")["Reload"].speed);
		Engine.Wait(2.5f);
		Assert.True(Play.Logged("Sound: MagazineEject plays") && Play.Logged("Sound: MagazineInsert plays"));
	}

	/// <summary>
	/// A headshot drops timeScale to 0.7 and shows the bullet camera; one second later time is back
	/// to 1 and the kill counts as both a headshot and a kill.
	/// </summary>
	[Fact]
	public void J10_Headshot_slows_time_and_counts()
	{
		GameController game = Play.Level();
		Engine.Wait(1.5f);
		Play.Shoot(Play.Target(true));
		Assert.Equal(0.7f, Time.timeScale);
		Assert.True(Play.Shown("BulletCamera"));
		Engine.Wait(1);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, game.headshots);
		Assert.Equal(1, game.enemiesKilled);
		Assert.True(Play.Shown("HeadshotImage"));
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// A headshot, a body shot and a miss: 2 kills, 1 headshot. The kills result shows 2 − 1 = 1,
	/// accuracy is 2 hits / 3 shots = 66.67 %, shown cut to 66%, and score is 2 × 100 = 200.
	/// </summary>
	[Fact]
	public void Results_show_kills_less_headshots_and_truncated_accuracy()
	{
		GameController game = Play.Level();
		Engine.Wait(1.5f);
		Play.Shoot(Play.Target(true));
		Engine.Wait(1);
		Play.Shoot(Play.Target());
		Engine.Wait(1);
		Play.ShootSky();
		Assert.Equal(2, game.enemiesKilled);
		OnScreenTexts texts = Play.Get<OnScreenTexts>("GameController");
		Assert.Equal("1", texts.enemiesKilledText_Result.text);
		Assert.Equal("1", texts.headshotsText_Result.text);
		Assert.Equal("66%", texts.accuracyText_Result.text);
		Assert.Equal("200", texts.scoreText_Result.text);
	}

	[Fact]
	public void J11_Barrel_blasts_burns_and_kills_around_it()
	{
		GameController game = Play.Level();
		Engine.Wait(0.5f);
		GameObject barrel = GameObject.Find("Barrel1");
		Play.Aim(Host.Center(barrel));
		// The enemies counted inside the explosion radius before the shot must equal the kills it
		// makes, so one barrel hit kills every enemy that close.
		float radius = Play.Get<ManageExplosionScript>("GameController").Radius;
		int near = Play.Enemies().Count(e => Vector3.Distance(e.transform.position, barrel.transform.position) < radius);
		Assert.True(near > 0);
		Vector3 before = barrel.transform.position;
		Play.Tap("Striker");
		Assert.Equal(near, game.enemiesKilled);
		Assert.True(Play.Shown("Blast(Clone)") && Play.Shown("Fire(Clone)"));
		Assert.False(Play.Shown("Indicator1"));
		// One second after the blast the barrel has been thrown more than 1 unit, and within 1.1 s
		// more it is gone.
		Engine.Wait(1);
		Assert.True(Vector3.Distance(before, barrel.transform.position) > 1);
		Engine.Wait(1.1f);
		Assert.False(Play.Shown("Barrel1"));
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Each tap swaps between AK47 and sniper and copies that gun's fire rate into gun_fireRate;
	/// the sniper-view button shows only with the sniper.
	/// </summary>
	[Fact]
	public void J12_Gun_change_swaps_models_and_fire_rate()
	{
		Play.Level();
		GunFireScript fire = Play.Get<GunFireScript>("GameController");
		Play.Tap("GunChangeButton");
		Assert.True(Play.Shown("AK47") && !Play.Shown("Sniper") && !Play.Shown("SniperViewButton"));
		Assert.Equal(fire.ak47_fireRate, fire.gun_fireRate);
		Play.Tap("GunChangeButton");
		Assert.True(Play.Shown("Sniper") && !Play.Shown("AK47") && Play.Shown("SniperViewButton"));
		Assert.Equal(fire.sniper_fireRate, fire.gun_fireRate);
	}

	/// <summary>
	/// One second after the tap the field of view has zoomed to 4, and a 10-pixel drag turns the
	/// aim by only 0.8 degrees, against 3 degrees for 10 pixels outside sniper view (J14). A second
	/// tap zooms back out to 35.
	/// </summary>
	[Fact]
	public void J13_Sniper_view_zooms_and_slows_aiming()
	{
		Play.Level();
		Play.Tap("SniperViewButton");
		Engine.Wait(1);
		Assert.Equal(4, Camera.main.fieldOfView, 0);
		Assert.True(Play.Shown("SniperViewOverlay") && !Play.Shown("GunChangeButton") && !Play.Shown("SniperModel"));
		Assert.True(Constants.isSniperViewActive);
		Host.Drag(10, 0);
		Assert.Equal(0.8f, Host.Angles(Camera.main.transform.position + Vector3.forward).x * -1, 2);
		Play.Tap("SniperViewButton");
		Engine.Wait(1);
		Assert.Equal(35, Camera.main.fieldOfView, 0);
		Assert.Equal("Zoom_out", Play.Get<Animation>("Sniper").playing);
		Assert.True(!Play.Shown("SniperViewOverlay") && Play.Shown("GunChangeButton") && Play.Shown("SniperModel"));
	}

	/// <summary>
	/// Outside sniper view a drag turns 0.3 degrees per pixel: 100 right gives y 30, 50 up gives x
	/// −15, shown as 345.
	/// </summary>
	[Fact]
	public void J14_Dragging_turns_the_view_and_tilts_the_gun_unless_hiding()
	{
		Play.Level();
		Transform fps = GameObject.Find("FPS").transform, gun = GameObject.Find("Gun").transform;
		Host.Drag(100, 50);
		Assert.Equal(new Vector3(345, 30, 0).ToString(), fps.localEulerAngles.ToString());
		Assert.Equal(345, gun.localEulerAngles.y, 1);
		// A further 1000 pixels would give 330, but y stops at 90.
		Host.Drag(1000, 0);
		Assert.Equal(90, fps.localEulerAngles.y, 1);
		Play.Tap("HideViewButton");
		// While hiding the view still turns (x goes 345 + 30 = 375, shown as 15) but the gun keeps
		// its earlier y of 345.
		Host.Drag(0, -100);
		Assert.Equal(345, gun.localEulerAngles.y, 1);
		Assert.Equal(15, fps.localEulerAngles.x, 1);
	}

	/// <summary>
	/// Hiding lowers the player from height 7 to 0 over 1.5 s and standing raises it back. Before
	/// any shot, standing up returns to Idle; after a shot the enemy firing sound stops while
	/// hiding, and standing up returns to Firing with the sound playing again.
	/// </summary>
	[Fact]
	public void J15_Hide_ducks_and_stands_up()
	{
		GameController game = Play.Level();
		Engine.Wait(1.5f);
		Play.Tap("HideViewButton");
		Assert.Equal(GameController.PlayerState.Hide, game.playerState);
		Engine.Wait(1.5f);
		Assert.Equal(0, GameObject.Find("Player").transform.position.y, 1);
		Play.Tap("StandUpButton");
		Assert.Equal(GameController.PlayerState.Idle, game.playerState);
		Engine.Wait(1.5f);
		Assert.Equal(7, GameObject.Find("Player").transform.position.y, 1);
		Play.ShootSky();
		SoundManager sounds = Play.Get<SoundManager>("SoundManager");
		Assert.True(sounds.EnemyFiringSound.isPlaying);
		Play.Tap("HideViewButton");
		Assert.True(Play.Shown("StandUpButton") && !Play.Shown("HideViewButton"));
		Assert.False(sounds.EnemyFiringSound.isPlaying);
		Play.Tap("StandUpButton");
		Assert.Equal(GameController.PlayerState.Firing, game.playerState);
		Assert.True(sounds.EnemyFiringSound.isPlaying);
	}

	[Fact]
	public void J16_Spawned_enemies_change_state_cross_the_view_and_shoot()
	{
		GameController game = Play.Level();
		Play.ShootSky();
		Engine.Wait(3.5f);
		// Three and a half seconds after the shot each enemy is running, shooting or looking
		// around.
		Assert.All(Play.Enemies(), e => Assert.Contains(e.GetComponent<Animation>().playing, new[] { "Run", "Shot_Rifle", "Looking_Around" }));
		Vector3 player = GameObject.Find("FPS").transform.position;
		int[] sides = Play.Enemies().Where(e => e.GetComponent<Animation>().playing == "Run").Select(e =>
		{
			Vector3 from = e.transform.position;
			Engine.Frame();
			// The y sign of the cross product of a runner's step with its flattened direction to
			// the player tells which side it crosses to; both signs must occur.
			Vector3 step = e.transform.position - from, toPlayer = player - from;
			return Vector3.Cross(new Vector3(toPlayer.x, 0, toPlayer.z), step).y > 0 ? 1 : -1;
		}).ToArray();
		Assert.Contains(1, sides);
		Assert.Contains(-1, sides);
		float health = game.playerHealth, bar = GameObject.Find("HealthBar").transform.localScale.x;
		Engine.Wait(2);
		Assert.True(game.playerHealth <= health - 2);
		// The health bar loses 1/150 of its width per point of health, so a full bar stands for
		// 150.
		Assert.Equal(bar - (health - game.playerHealth) / 150, GameObject.Find("HealthBar").transform.localScale.x, 3);
		game.playerHealth = health = Constants.playerHealth / 2;
		// At half health the test waits up to 600 frames for the next hit, after which the blood
		// overlay shows; pausing then keeps every enemy exactly in place.
		for (int i = 0; i < 600 && game.playerHealth == health; i++) Engine.Frame();
		Assert.True(Play.Shown("OnScreenBlood"));
		Play.Tap("PauseButton");
		Vector3[] still = Play.Enemies().Select(e => e.transform.position).ToArray();
		Engine.Wait(2);
		Assert.Equal(still, Play.Enemies().Select(e => e.transform.position).ToArray());
	}

	[Fact]
	public void J17_Placed_soldier_walks_fires_runs_and_dies_from_a_bullet()
	{
		// The soldier starts on its spot, which holds false while taken and is tagged
		// WalkingPosition.
		GameController game = Play.Level(1, true, 11);
		EnemyPositions spots = Play.Get<EnemyPositions>("EnemyPositions");
		GameObject soldier = GameObject.Find("EnemySoldier");
		EnemySoldierScript script = soldier.GetComponent<EnemySoldierScript>();
		Animator animator = soldier.GetComponent<Animator>();
		int index = soldier.GetComponent<EnemyHandler>().positionIndex;
		Assert.Equal(spots.enemyPositions[index].position.ToString(), soldier.transform.position.ToString());
		Assert.False(spots.enemyPositionsDictionary[index]);
		Assert.Equal("WalkingPosition", spots.enemyPositions[index].tag);
		Engine.Wait(1.5f);
		Assert.Equal(EnemySoldierScript.EnemyState.Walking, script.enemyCurrentState);
		Assert.True(animator.bools["Walking"]);
		Assert.Equal(2, animator.floats["AxisY"]);
		Play.ShootSky();
		Engine.Wait(1);
		Assert.Equal(EnemySoldierScript.EnemyState.Firing, script.enemyCurrentState);
		Assert.True(animator.bools["Attack1"]);
		// Up to 600 frames are allowed for the soldier to start running; one more frame sets AxisX
		// to ±1, and 1.1 s later it is back to 0.
		for (int i = 0; i < 600 && script.enemyCurrentState != EnemySoldierScript.EnemyState.Running; i++) Engine.Frame();
		Engine.Frame();
		Assert.Equal(1, System.Math.Abs(animator.floats["AxisX"]));
		Engine.Wait(1.1f);
		Assert.Equal(0, animator.floats["AxisX"]);
		int kills = game.enemiesKilled;
		// A shot kills it: its state is Die, its spot holds true again, kills grow by one, and it
		// is gone 2 s later.
		Play.Shoot(Host.Center(soldier));
		Engine.Wait(0.5f);
		Assert.Equal(EnemySoldierScript.EnemyState.Die, script.enemyCurrentState);
		Assert.True(spots.enemyPositionsDictionary[index]);
		Assert.Equal(kills + 1, game.enemiesKilled);
		Assert.True(animator.bools["Balancing"]);
		Engine.Wait(2);
		Assert.False(Play.Shown("EnemySoldier"));
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// After 3 s under fire health lies between 76 and 149, above half of 150, so half (75) more
	/// would pass 150 and the pack caps it at 150 with a full bar.
	/// </summary>
	[Fact]
	public void J18_Health_pack_heals_half_capped_at_full()
	{
		GameController game = Play.Level();
		Play.ShootSky();
		Engine.Wait(3);
		Assert.InRange(game.playerHealth, 76, 149);
		Play.Tap("HealthPackButton");
		Assert.Equal(150, game.playerHealth);
		Assert.Equal(1, GameObject.Find("HealthBar").transform.localScale.x, 3);
		Assert.True(Play.Shown("HealthPackUsed") && !Play.Shown("HealthPackFull") && !Play.Shown("HealthPackButton"));
	}

	/// <summary>
	/// Below half: 40 + 75 = 115, while the bar grows by half its width, 0.3 + 0.5 = 0.8, rather
	/// than being set from health.
	/// </summary>
	[Fact]
	public void Health_pack_below_half_heals_by_half_the_level_health()
	{
		GameController game = Play.Level();
		game.playerHealth = 40;
		GameObject.Find("HealthBar").transform.localScale = new Vector3(0.3f, 1, 1);
		Play.Tap("HealthPackButton");
		Assert.Equal(115, game.playerHealth);
		Assert.Equal(0.8f, GameObject.Find("HealthBar").transform.localScale.x, 3);
	}

	/// <summary>
	/// Pausing shows the layer, stops time and the enemy firing sound and logs an interstitial;
	/// resuming restores time, and Escape pauses again.
	/// </summary>
	[Fact]
	public void J19_Pause_freezes_and_resume_goes_on()
	{
		Play.Level();
		Play.ShootSky();
		Play.Tap("PauseButton");
		Assert.True(Play.Shown("GamePausedLayer"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Logged("Chartboost interstitial"));
		Assert.False(Play.Get<SoundManager>("SoundManager").EnemyFiringSound.isPlaying);
		Play.Tap("ResumeButton");
		Assert.False(Play.Shown("GamePausedLayer"));
		Assert.Equal(1, Time.timeScale);
		Engine.Key(KeyCode.Escape);
		Assert.True(Constants.gamePaused);
	}

	/// <summary>
	/// Twelve shots use every bullet, which ends the game with OUT OF BULLETS, the results and time
	/// stopped; the pause button then has no effect.
	/// </summary>
	[Fact]
	public void J20_Out_of_bullets_ends_the_game_and_its_buttons_lead_on()
	{
		GameController game = Play.Level();
		for (int i = 0; i < 12; i++) Play.ShootSky();
		Assert.Equal("OUT OF BULLETS", Play.Text("GameOverReason"));
		Assert.True(Play.Shown("GameOverLayer") && Play.Shown("Results"));
		Assert.True(Play.Logged("AdMob interstitial"));
		Assert.Equal(0, Time.timeScale);
		Play.Tap("PauseButton");
		Assert.False(Play.Shown("GamePausedLayer"));
		Play.Tap("RetryButton");
		Assert.Equal("Level1", Application.loadedLevelName);
		// Retry loads Level1; setting health to 0 there ends the game again so that Home can be
		// tapped.
		Engine.Frame();
		Play.Get<GameController>("GameController").playerHealth = 0;
		Engine.Frame();
		Play.Tap("HomeButton");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Play.Tap("HelpButton");
		Engine.Wait(1);
		Assert.True(Play.Text("HelpText").Length > 5);
		Play.Level();
		// On a fresh game over, Escape leads to LevelsScreen.
		Play.Get<GameController>("GameController").playerHealth = 0;
		Engine.Frame();
		Engine.Key(KeyCode.Escape);
		Assert.Equal("LevelsScreen", Application.loadedLevelName);
	}

	/// <summary>
	/// Zero health ends the game at once with an empty reason text.
	/// </summary>
	[Fact]
	public void Game_ends_on_no_health_or_the_countdown_with_no_reason()
	{
		GameController game = Play.Level();
		game.playerHealth = 0;
		Engine.Frame();
		Assert.True(Constants.gameOver);
		Assert.Equal("", Play.Text("GameOverReason"));
		game = Play.Level();
		// After a shot and hiding, the game is still on at 88 s but over by 91 s, past the
		// 90-second countdown shown as 00:00 at the start, with health and bullets left and again
		// no reason.
		Play.ShootSky();
		Play.Tap("HideViewButton");
		Engine.Wait(88);
		Assert.False(Constants.gameOver);
		Engine.Wait(3);
		Assert.Equal("00:00", Play.Text("Time"));
		Assert.True(Constants.gameOver && game.playerHealth > 0 && game.sniperBulletsCount > 0);
		Assert.Equal("", Play.Text("GameOverReason"));
	}
}
