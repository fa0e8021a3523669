using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game the way the example does: its scenes, the engine's frames and taps.</summary>
static class Play
{
	/// <summary>A fresh install started at MainMenu, with chance fixed by the seed.</summary>
	public static void Start(int seed = 1)
	{
		Random.seed = seed;
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Constants.selectedLevel = 1;
		Constants.playingFirstTime = Constants.isHeadshot = Constants.isSniperViewActive = false;
		Constants.gameOver = Constants.gamePaused = Constants.levelCompleted = Constants.IsFiringStarted = false;
		Engine.Log.Clear();
		Engine.Errors.Clear();
		Engine.OpenedUrls.Clear();
		Engine.QuitRequested = false;
		Host.Start();
		Engine.Frame();
	}

	/// <summary>A level after the tutorial, as SelectLevel loads it.</summary>
	public static GameController Level(int level = 1, bool intro = true, int seed = 1)
	{
		Start(seed);
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_PLAYING_FIRST_TIME, 0);
		Constants.playingFirstTime = false;
		Constants.selectedLevel = level;
		Engine.LoadScene((intro ? "IntroVideo_Level" : "Level") + ((level - 1) % 3 + 1));
		Engine.Wait(0.1f);
		return Get<GameController>("GameController");
	}

	public static T Get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
	public static string Text(string name) { return Get<TextMesh>(name).text; }
	public static bool Shown(string name) { return GameObject.Find(name) != null; }
	public static bool Logged(string line) { return Engine.Log.Any(l => l.Contains(line)); }
	public static void Tap(string name) { Assert.True(Host.Tap(name), name + " is not on screen"); }

	public static List<GameObject> Enemies()
	{
		return GameObject.FindGameObjectsWithTag("Enemy").Where(e => e.GetComponent<Animation>().playing != "Death").ToList();
	}

	/// <summary>The body or head of a live enemy that the aim can reach with nothing in front.</summary>
	public static Vector3 Target(bool head = false)
	{
		foreach (GameObject e in Enemies())
		{
			GameObject part = head ? e.GetComponent<CivilFighterHandler>().head : e;
			Vector3 p = Host.Center(part);
			RaycastHit hit;
			Vector3 eye = Camera.main.transform.position;
			if (Physics.Raycast(eye, p - eye, out hit) && hit.collider.gameObject == part) return p;
		}
		Assert.Fail("no enemy in sight");
		return Vector3.zero;
	}

	/// <summary>Turns the view onto the point by dragging, as a player would.</summary>
	public static void Aim(Vector3 point)
	{
		FPSTouchRotation look = Get<FPSTouchRotation>("FPS");
		float sensitivity = Constants.isSniperViewActive ? look.sinperViewSensitivityX : look.sensitivityX;
		Vector2 a = Host.Angles(point);
		Host.Drag(a.x / sensitivity, a.y / sensitivity);
	}

	public static void Shoot(Vector3 point)
	{
		Aim(point);
		Tap("Striker");
	}

	/// <summary>A shot into the sky, which hits nothing.</summary>
	public static void ShootSky()
	{
		Shoot(Camera.main.transform.position + new Vector3(0, 60, 100));
		Engine.Wait(1);
	}
}
