// The level scene, one builder for IntroVideo_Level1..3 and Level1..3: a street seen from a roof,
// the player's rig, the HUD on its own camera far below the world, and the prefabs.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds every object of the level in one pass and wires each script by assigning its fields
	/// right after the objects they point at exist. isIntro is read nowhere here except where it is
	/// handed to GameController, so the IntroVideo_LevelN and LevelN scenes differ only in that
	/// flag. The ButtonPressScript loop reaches only buttons created above it.
	/// </summary>
	static void Level(bool isIntro)
	{
		// Buttons is a static list shared by every scene builder. Clearing it first keeps the
		// previous scene's buttons out of the ButtonPressScript loop below and out of Host's tap
		// and drag checks.
		Buttons.Clear();
		Obj("EventBroadcaster", null, 0, 0, 0).AddComponent<EventBroadcaster>();
		Sounds("SoundManager");

		// The player's rig; the raycasters' left axis is the view.
		GameObject player = Obj("Player", null, 0, 0, 0);
		player.AddComponent<Rigidbody>();
		player.AddComponent<MouseLook>();
		// The camera, both raycasters and the gun are children of FPS, so any rotation of FPS
		// carries all of them with it.
		GameObject fps = Obj("FPS", player, 0, 0, 0);
		fps.AddComponent<FPSTouchRotation>();
		Camera main = Cam("Main Camera", fps, 0, 0, 0, "MainCamera");
		GameObject raycaster = Obj("Raycaster", fps, 0, 0, 0);
		// A turn of 90° about y points local +z along the parent's +x and local −x along the
		// parent's +z, the camera's forward.
		raycaster.transform.localEulerAngles = new Vector3(0, 90, 0);
		GameObject raycasterSniper = Obj("RaycasterSniperView", fps, 0, 0, 0);
		raycasterSniper.transform.localEulerAngles = new Vector3(0, 90, 0);
		// The gun hangs half a unit right of the camera, half a unit down and one unit ahead, in
		// FPS's local axes.
		GameObject gun = Obj("Gun", fps, 0.5f, -0.5f, 1);
		gun.AddComponent<FPSGunRotation>();
		GameObject sniper = Obj("Sniper", gun, 0, 0, 0);
		sniper.AddComponent<Animation>();
		GunAnimationScript gunAnimation = sniper.AddComponent<GunAnimationScript>();
		// Host.Show looks up SniperModel by name to report the sniper as the gun shown.
		gunAnimation.gun = Obj("SniperModel", sniper, 0, 0, 0);
		// AK47 stays active until its muzzle child is made further down, where it is switched off.
		GameObject ak47 = Obj("AK47", gun, 0, 0, 0);

		// The HUD, seen only by its own camera.
		Camera hud = Cam("HUD Camera", null, 0, -1000, 0);
		// The HUD root is 1000 units below the world and 10 units ahead of the HUD camera along
		// +z, the direction a camera faces by default. HUD children at z 0 are therefore 10 units
		// from the camera, and a negative z brings a child nearer.
		GameObject h = Obj("HUD", null, 0, -1000, 10);
		// The right-hand column stacks at x 6.5: Striker at y −3.5, GunChangeButton at −1 and
		// SniperViewButton at 1.5. SniperViewButton is the only one of the three without a tag.
		GameObject striker = Button("Striker", h, 6.5f, -3.5f, 0, "Striker");
		GameObject changeGun = Button("GunChangeButton", h, 6.5f, -1, 0, "GunChangeButton");
		GameObject sniperViewButton = Button("SniperViewButton", h, 6.5f, 1.5f, 0);
		GameObject hideButton = Button("HideViewButton", h, -6.5f, -3.5f, 0, "HideViewButton");
		// StandUpButton takes the same spot and tag as HideViewButton but starts inactive.
		// HideViewScript receives both buttons below.
		GameObject standUp = Hidden(Button("StandUpButton", h, -6.5f, -3.5f, 0, "HideViewButton"));
		GameObject pause = Button("PauseButton", h, 7.5f, 4.8f, 0, "PauseButton");
		GameObject healthPackButton = Button("HealthPackButton", h, -6.5f, -1, 0, "HealthPackButton");
		// Each overlay layer is a text one unit nearer the HUD camera than the buttons, and it
		// starts inactive, so its child buttons are inactive with it. Those buttons are still in
		// Buttons and get ButtonPressScript in the loop below.
		GameObject pausedLayer = Hidden(Text("GamePausedLayer", h, 0, 2, -1, "PAUSED").gameObject);
		Button("ResumeButton", pausedLayer, 0, 0, 0, "ResumeButton");
		GameObject overLayer = Hidden(Text("GameOverLayer", h, 0, 3, -1, "GAME OVER").gameObject);
		Button("RetryButton", overLayer, -2, -2, 0, "RetryButton");
		Button("HomeButton", overLayer, 2, -2, 0, "HomeButton");
		// This text starts empty and is handed to GameController as gameOverReasonText.
		TextMesh reason = Text("GameOverReason", overLayer, 0, 2, 0);
		GameObject completedLayer = Hidden(Text("LevelCompletedLayer", h, 0, 3, -1, "LEVEL COMPLETED").gameObject);
		Button("ContinueButton", completedLayer, 0, -2, 0, "ContinueButton");
		// Results is left active, half a unit nearer the camera than the overlay layers. The four
		// result texts made near the end hang under it.
		GameObject results = Obj("Results", h, 0, 0, -1.5f);
		// Every object Button added since the clear gets a ButtonPressScript pointed at the HUD
		// camera, including buttons under inactive layers. A button made after this line would get
		// none.
		foreach (GameObject b in Buttons) b.AddComponent<ButtonPressScript>().hudCamera = hud;

		// The top row at y 5 reads, left to right: bullets at x −7, targets at −4, score at 0 and
		// time at 4.
		TextMesh bullets = Text("BulletsCount", h, -7, 5, 0);
		TextMesh target = Text("TargetCount", h, -4, 5, 0);
		TextMesh score = Text("Score", h, 0, 5, 0);
		Text("Time", h, 4, 5, 0).gameObject.AddComponent<GameTimeScript>();
		GameObject healthBar = Obj("HealthBar", h, -6, 4, 0);
		healthBar.AddComponent<Renderer>();
		// The plain crosshair and its hidden on-target twin share the HUD centre. Crosshair
		// receives both, along with the two raycasters.
		GameObject crosshair = Text("Crosshair", h, 0, 0, 0, "+").gameObject;
		GameObject onTarget = Hidden(Text("OnTargetCrosshair", h, 0, 0, 0, "(+) on target").gameObject);
		GameObject overlay = Hidden(Text("SniperViewOverlay", h, 0, -0.5f, 0.5f, "(scope)").gameObject);
		GameObject headshotImage = Hidden(Text("HeadshotImage", h, 0, 2, 0, "HEADSHOT").gameObject);
		// The Renderer matters to Host.Show, which lists a text only while its renderer is absent
		// or its material alpha is above 0.05.
		headshotImage.AddComponent<Renderer>();
		GameObject blood = Hidden(Text("OnScreenBlood", h, 0, 1, 0.2f, "(blood)").gameObject);
		blood.AddComponent<Renderer>();
		GameObject pack = Obj("HealthPack", h, -6.5f, 0, 0.5f);
		HealthPack healthPack = pack.AddComponent<HealthPack>();
		healthPack.healthPack_default = Text("HealthPackFull", pack, 0, 0, 0, "Health pack").gameObject;
		// The used-pack text starts hidden, at the same spot as the full one.
		healthPack.healthPack_used = Hidden(Text("HealthPackUsed", pack, 0, 0, 0, "Health pack used").gameObject);

		// The world: a street between two buildings, cars, low blockers, barrels.
		GameObject positions = Obj("EnemyPositions", null, 0, 0, 0);
		EnemyPositions enemyPositions = positions.AddComponent<EnemyPositions>();
		// Four positions stand close around each barrel, so that one blast can take several enemies.
		float[,] spots = { { -20, 40 }, { -7.5f, 37 }, { -4.5f, 37 }, { -6.8f, 38.2f }, { -5.2f, 38.2f }, { 7.5f, 53 }, { 10.5f, 53 }, { 8.2f, 54.2f }, { 9.8f, 54.2f }, { 15, 70 } };
		// There are ten positions, one per row of spots, with x first and z second; y is 0 for
		// each.
		enemyPositions.enemyPositions = new Transform[spots.GetLength(0)];
		for (int i = 0; i < spots.GetLength(0); i++)
			enemyPositions.enemyPositions[i] = Obj("Position" + i, positions, spots[i, 0], 0, spots[i, 1], i % 3 == 0 ? "WalkingPosition" : null).transform;
		// Only Position0 at (−20, 0, 40) and Position3 are handed over as walking positions.
		// Position0 lies between the two EnemyMovementPosition boxes at z 38.5 and 41.5.
		enemyPositions.enemyWalkingPositions = new Transform[] { enemyPositions.enemyPositions[0], enemyPositions.enemyPositions[3] };
		// There are three spawn points further down the street: one on each side at x ±24, z 60,
		// and one in the centre at z 80.
		enemyPositions.newEnemyInitialPositions = new Transform[] {
			Obj("NewEnemyPosition0", positions, -24, 0, 60).transform, Obj("NewEnemyPosition1", positions, 24, 0, 60).transform, Obj("NewEnemyPosition2", positions, 0, 0, 80).transform };
		// The tutorial spot at (3, 0, 32) is a root object, not under EnemyPositions, and goes to
		// TutorialScript.
		GameObject tutorialSpot = Obj("EnemyPositionTutorial", null, 3, 0, 32);
		Box("EnemyMovementPosition1", null, -20, 1, 38.5f, new Vector3(1, 2, 0.2f));
		Box("EnemyMovementPosition2", null, -20, 1, 41.5f, new Vector3(1, 2, 0.2f));
		// The side walls are 4 thick at x ±32, so their inner faces at ±30 meet the street's
		// edges. Being 90 deep around z 50, they span z 5 to 95.
		Box("BuildingLeft", null, -32, 10, 50, new Vector3(4, 20, 90), "Building");
		Box("BuildingRight", null, 32, 10, 50, new Vector3(4, 20, 90), "Building");
		// The back wall at z 92 is 68 wide, spanning x −34 to 34, so it covers the outer faces of
		// both side walls.
		Box("BuildingBack", null, 0, 10, 92, new Vector3(68, 20, 4), "Building");
		// A box is centred on its position, so the 1.5-high car centred at y 0.75 rests on y 0.
		Box("Car", null, -25, 0.75f, 20, new Vector3(2, 1.5f, 4), "Car");
		// Centred at y −3 and 2 high, the blocker spans y −4 to −2, below the street surface,
		// across 64 units at z 14.
		Box("BlockerFront", null, 0, -3, 14, new Vector3(64, 2, 1), "Blocker");
		// The slab is 1 thick and centred at y −0.5, so its top is y 0, where every position
		// stands. It spans x −30 to 30 and z 10 to 90.
		Box("Street", null, 0, -0.5f, 50, new Vector3(60, 1, 80));
		GameObject fires = Obj("Fires", null, 0, 0, 0);
		FiresScript firesScript = fires.AddComponent<FiresScript>();
		for (int i = 1; i <= 2; i++)
		{
			// Barrel1 stands at (−6, 36), next to spots 1 to 4 around x −6. Barrel2 stands at (9,
			// 52), next to spots 5 to 8 around x 9.
			float x = i == 1 ? -6 : 9, z = i == 1 ? 36 : 52;
			GameObject barrel = Box("Barrel" + i, null, x, 0.75f, z, new Vector3(1, 1.5f, 1), "Barrel");
			barrel.AddComponent<Rigidbody>();
			barrel.AddComponent<ConstantForce>();
			// The indicator floats at y 2.5, one unit above a barrel's top at 1.5.
			Obj("Indicator" + i, null, x, 2.5f, z).AddComponent<BarrelsIndicators>();
			// Fires sits at the origin, so a fire position's local x and z equal the barrel's
			// world x and z.
			Transform firePosition = Obj("FirePosition" + i, fires, x, 0, z).transform;
			if (i == 1) firesScript.fire1Position = firePosition;
			else firesScript.fire2Position = firePosition;
		}
		firesScript.fire_prefab = Effect("Fire");

		// Prefabs.
		GameObject timer = Engine.Prefab("Timer");
		timer.AddComponent<Timer>();
		// One Blood emitter prefab serves the civil fighters, the soldier and the gun script.
		ParticleEmitter bloodPrefab = Engine.Prefab("Blood").AddComponent<ParticleEmitter>();
		GameObject enemy = Engine.Prefab("Enemy");
		enemy.tag = "Enemy";
		// The body collider is 2 high and centred at y 1, so it covers y 0 to 2 from the feet.
		enemy.AddComponent<BoxCollider>().center = new Vector3(0, 1, 0);
		enemy.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		enemy.AddComponent<Animation>();
		CivilFighterHandler fighter = enemy.AddComponent<CivilFighterHandler>();
		// The bones stack Hips at 1, Spine at 1.3, Chest at 1.6, Neck at 1.9 and HeadBone at 2.1.
		// The 0.5 Head box therefore centres at 2.25 and spans 2.0 to 2.5, just above the body
		// collider. Its Head tag is what Host.Show looks for among the enemy's colliders.
		GameObject bone = Obj("Hips", enemy, 0, 1, 0);
		// This line assigns Spine to enemySpine and also makes it the parent for the next bone in
		// the chain.
		fighter.enemySpine = bone = Obj("Spine", bone, 0, 0.3f, 0);
		bone = Obj("Neck", Obj("Chest", bone, 0, 0.3f, 0), 0, 0.3f, 0);
		fighter.head = Box("Head", Obj("HeadBone", bone, 0, 0.2f, 0), 0, 0.15f, 0, new Vector3(0.5f, 0.5f, 0.5f), "Head");
		fighter.muzzleFlash = Obj("MuzzleFlash", enemy, 0, 1.4f, 0.6f).AddComponent<ParticleSystem>();
		fighter.blood = bloodPrefab;
		fighter.prefab_timer = timer;

		// The soldier placed in the scene, after EnemyPositions.
		GameObject soldier = Box("EnemySoldier", null, 0, 0, 60, Vector3.one);
		soldier.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);
		soldier.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		// Host.Show reads EnemySoldierScript from every object that carries an Animator, so these
		// two components must stay together.
		soldier.AddComponent<Animator>();
		soldier.AddComponent<EnemySoldierScript>().prefab_timer = timer;
		EnemyHandler handler = soldier.AddComponent<EnemyHandler>();
		handler.blood = bloodPrefab;
		GameObject flash = Obj("SoldierMuzzleFlash", soldier, 0, 1.4f, 0.6f);
		handler.muzzleFlash = flash.AddComponent<Renderer>();
		// The soldier's muzzle flash renderer starts switched off.
		handler.muzzleFlash.enabled = false;

		// The game controller and the HUD scripts, which find each other on it.
		GameObject controller = Obj("GameController", null, 0, 0, 0);
		GameController game = controller.AddComponent<GameController>();
		// This is the only use of the isIntro parameter.
		game.isIntro = isIntro;
		game.enemyPrefab = enemy;
		game.onScreenBlood = blood;
		game.gamePausedLayer = pausedLayer;
		game.gameOverLayer = overLayer;
		game.gameOverReasonText = reason;
		game.levelCompletedLayer = completedLayer;
		game.results = results;
		game.headShotAnimationImage = headshotImage;
		// The same healthBar object also goes to TutorialScript below.
		controller.AddComponent<HealthBarController>().healthBar = healthBar;
		OnScreenTexts texts = controller.AddComponent<OnScreenTexts>();
		texts.bulletsCountText = bullets;
		texts.targetText = target;
		texts.scoreText = score;
		// The four result texts stack down under Results at y 1, 0.5, 0 and −0.5.
		texts.scoreText_Result = Text("ScoreResult", results, 0, 1, 0);
		texts.enemiesKilledText_Result = Text("KillsResult", results, 0, 0.5f, 0);
		texts.headshotsText_Result = Text("HeadshotsResult", results, 0, 0, 0);
		texts.accuracyText_Result = Text("AccuracyResult", results, 0, -0.5f, 0);
		GunSelectionScript selection = controller.AddComponent<GunSelectionScript>();
		selection.hudCamera = hud;
		selection.changeGunButton = changeGun;
		selection.Sniper = sniper;
		selection.AK47 = ak47;
		GunFireScript fire = controller.AddComponent<GunFireScript>();
		fire.HudCamera = hud;
		fire.striker = striker;
		fire.gun = gun;
		fire.mainCamera = main;
		fire.raycaster = raycaster;
		fire.raycasterSniperView = raycasterSniper;
		// Both bullet prefabs carry the SniperBullet tag; see Bullet below.
		fire.sniperBullet = Bullet("SniperBullet");
		fire.sniperBulletHeadShot = Bullet("SniperBulletHeadShot");
		// Gun smoke sits one unit ahead of the gun.
		fire.dustParticle = Obj("GunSmoke", gun, 0, 0, 1).AddComponent<ParticleSystem>();
		fire.concereteImpactParticleSystem = Effect("Dust");
		fire.metalImpactParticleSystem = Effect("MetalImpact");
		fire.blast = Effect("Blast");
		fire.blood = bloodPrefab;
		fire.Sniper_muzzle = Obj("SniperMuzzle", sniper, 0, 0, 1).AddComponent<ParticleSystem>();
		fire.muzzle = Obj("AK47Muzzle", ak47, 0, 0, 1).AddComponent<ParticleSystem>();
		// AK47 is switched off only here, after its muzzle was made. GameObject.Find skips
		// inactive objects, so Host.Show reports the Sniper as the gun shown.
		ak47.SetActive(false);
		controller.AddComponent<ManageExplosionScript>();
		SniperView view = controller.AddComponent<SniperView>();
		view.HudCamera = hud;
		view.sniperViewButton = sniperViewButton;
		view.SniperViewOverlay = overlay;
		view.changeGunButton = changeGun;
		HudLayerManager layers = controller.AddComponent<HudLayerManager>();
		layers.gameOverLayer = overLayer;
		layers.gamePausedLayer = pausedLayer;
		layers.pauseButton = pause;
		layers.healthPackButton = healthPackButton;
		layers.hudCamera = hud;
		HideViewScript hide = controller.AddComponent<HideViewScript>();
		hide.player = player;
		hide.hideButton = hideButton;
		hide.standupButton = standUp;
		// The hide wall is 6 wide and 1.5 high at (3, 0.75, 2), so it rests on y 0 like the other
		// boxes.
		hide.hideWall = Box("HideWall", null, 3, 0.75f, 2, new Vector3(6, 1.5f, 0.5f));
		hide.hudCamera = hud;
		TutorialScript tutorial = controller.AddComponent<TutorialScript>();
		tutorial.pauseBtn = pause;
		tutorial.healthBar = healthBar;
		tutorial.score = score.gameObject;
		tutorial.bulletsCounterArea = bullets.gameObject;
		tutorial.enemiesCounterArea = target.gameObject;
		// Both tutorial banners and the TargetBanner below share the spot at y 8, and all three
		// start active.
		tutorial.animationContainer = Text("TutorialBanner", h, 0, 8, 0, "Training").gameObject;
		tutorial.tutorialCompletedAnimationContainer = Text("TutorialCompletedBanner", h, 0, 8, 0, "Training completed").gameObject;
		// The three instructions share y −2 and start hidden.
		tutorial.instruction1 = Hidden(Text("Instruction1", h, 0, -2, 0, "Tap Striker to shoot the enemy, or hide twice").gameObject);
		tutorial.instruction2 = Hidden(Text("Instruction2", h, 0, -2, 0, "Use the sniper view to aim closer").gameObject);
		tutorial.instruction3 = Hidden(Text("Instruction3", h, 0, -2, 0, "Drag to aim, then tap Striker").gameObject);
		tutorial.EnemyPosition = tutorialSpot;
		tutorial.Player = player;
		controller.AddComponent<ResultsScript>().results = results;
		Crosshair cross = controller.AddComponent<Crosshair>();
		cross.crosshair = crosshair;
		cross.onTargetCrosshair = onTarget;
		cross.targetRaycaster = raycaster;
		cross.targetRaycasterSniperView = raycasterSniper;
		controller.AddComponent<LevelStartAnimation>();
		// The target banner's two texts sit half a unit apart.
		GameObject banner = Obj("TargetBanner", h, 0, 8, 0);
		GameStartTargetAnimation bannerScript = banner.AddComponent<GameStartTargetAnimation>();
		bannerScript.Text1 = Text("TargetBannerText", banner, 0, 0, 0);
		bannerScript.Text2 = Text("TargetBannerText2", banner, 0, -0.5f, 0);
	}

	/// <summary>
	/// Makes one bullet prefab. The sniper and headshot variants differ only in name: both are
	/// tagged SniperBullet, with a 0.2 trigger cube, a Rigidbody and a BulletHandler. The handler's
	/// follow camera is a child 1 unit right and 0.3 up, and it starts inactive.
	/// </summary>
	static GameObject Bullet(string name)
	{
		GameObject bullet = Engine.Prefab(name);
		bullet.tag = "SniperBullet";
		BoxCollider box = bullet.AddComponent<BoxCollider>();
		// As a trigger, the collider reports overlaps without a physical collision response.
		box.isTrigger = true;
		box.size = new Vector3(0.2f, 0.2f, 0.2f);
		bullet.AddComponent<Rigidbody>();
		BulletHandler handler = bullet.AddComponent<BulletHandler>();
		handler.SmoothFollowCamera = Hidden(Obj("BulletCamera", bullet, 1, 0.3f, 0)).AddComponent<Camera>();
		return bullet;
	}
}
