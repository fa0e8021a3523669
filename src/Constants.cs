using UnityEngine;

/// <summary>
/// Holds the values used in game play e.g GameControllere reads the player health from constants file.
/// </summary>
public class Constants : MonoBehaviour {
	// Entire Game Constants
	public static string PLAYER_PREF_MAX_SCORE = "max_score";
	/// <summary>
	/// These are PlayerPrefs keys; renaming one leaves values saved under the old key unread.
	/// </summary>
	public static string PLAYER_PREF_SOUND = "sound";
	public static string PLAYER_PREF_MUSIC = "music";
	public static string PLAYER_PREF_LEVELS_UNLOCKED = "levels_unlocked";
	public static string PLAYER_PREF_PLAYING_FIRST_TIME = "playing_first_time";

	public static string GAME_PACKAGE_NAME = "com.example.citycop.snipershooter";
	public static string FLURRY_API_KEY = "YOUR_FLURRY_API_KEY";
	/// <summary>
	/// Static fields keep their values across scene loads for the whole session and change only
	/// when code assigns them.
	/// </summary>
	public static bool mainMenuAdDisplayed = false;

	/// <summary>
	/// Counts from 1. The per-level arrays below hold six entries, one for each level.
	/// </summary>
	public static int selectedLevel = 1;
	/// <summary>
	/// The player health.
	/// </summary>
	public static float playerHealth = 100;
	/// <summary>
	/// The player bullets count.
	/// </summary>
	public static int bulletsCount = 20;
	/// <summary>
	/// The game over flag.
	/// </summary>
	public static bool gameOver = false;
	/// <summary>
	/// The game paused flag.
	/// </summary>
	public static bool gamePaused = false;
	/// <summary>
	/// The level completed flag.
	/// </summary>
	public static bool levelCompleted = false;
	/// <summary>
	/// bullet damage on player per bullet hit.
	/// </summary>
	public static float enemyBulletHitPlayerFactor = 1.0f;
	/// <summary>
	/// The time purposing for how much time you should be in sight after firing the sniper before hiding.
	/// </summary>
	public static int reload = 5;
	/// <summary>
	/// Initial positions available for enemy out of Position Manager of Game level.
	/// </summary>
	public static int initialMaxEnemies = 8;
	/// <summary>
	/// The levels enemies: Number of Enmies in a level.
	/// </summary>
	public static int[] LevelsEnemiesCount = new int[]{15, 20, 25, 30, 35, 40};
	/// <summary>
	/// The levels player bullet count: How many bullets can put out in each level.
	/// </summary>
	public static int[] LevelsPlayerBulletCount = new int[]{12, 15, 18, 22, 27, 30};
	/// <summary>
	/// The levels player health: Player health in each level.
	/// </summary>
	public static int[] LevelsPlayerHealth = new int[]{150, 200, 200, 220, 230, 230};
	/// <summary>
	/// The level time: How much time each level takes.
	/// </summary>
	public static float levelTime = 90.0f;

	// Setting player bullet position on enemy to enable slow motion shot
	public static Vector3 bulletHitPoint;
	/// <summary>
	/// The headshot flag: Assigned true if Headshot happens.
	/// </summary>
	public static bool isHeadshot = false;
	/// <summary>
	/// The walking enemy flag.
	/// </summary>
	public static bool isWalkingEnemy = false;
	/// <summary>
	/// The sniper view active flag.
	/// </summary>
	public static bool isSniperViewActive = false;
	/// <summary>
	/// The firing started flag.
	/// </summary>
	public static bool IsFiringStarted = false;
	/// <summary>
	/// The first time game playing flag.
	/// </summary>
	public static bool playingFirstTime = false;
	/// <summary>
	/// The health gained.
	/// </summary>
	public static float healthGained = 0;
	
	/// <summary>
	/// All data here is static and shared, no matter how many instances exist.
	/// </summary>
	void Start () {
		
	}
	
	void Update () {
	}
}
