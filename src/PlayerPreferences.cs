using UnityEngine;

/// <summary>
/// Writes the default PlayerPrefs that no other code writes, each only while its key is absent, so
/// saved values are kept.
/// </summary>
public class PlayerPreferences
{
	private static PlayerPreferences instance;

	public static PlayerPreferences Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new PlayerPreferences();
			}
			return instance;
		}
	}

	public void SetPlayerPrefernces()
	{
		// The first launch plays the tutorial.
		if (!PlayerPrefs.HasKey(Constants.PLAYER_PREF_PLAYING_FIRST_TIME))
		{
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_PLAYING_FIRST_TIME, 1);
		}
		// Level 1 is open on a fresh install.
		if (!PlayerPrefs.HasKey(Constants.PLAYER_PREF_LEVELS_UNLOCKED))
		{
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, 1);
		}
	}
}
