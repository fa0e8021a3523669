// Plain stand-ins of the ad SDKs (AdMob, AdNetwork, HZInterstitialAd, Chartboost.CBBinding) and of
// the sign-in and leaderboard service (GooglePlayCenterWrapper) that src/ calls: they show nothing
// and log what was asked, so the host can print it.
using UnityEngine;

public static class AdMob
{
	public static void showAdMob() { Debug.Log("Ad asked: AdMob banner"); }
	public static void showInterstitial() { Debug.Log("Ad asked: AdMob interstitial"); }
}

public static class AdNetwork
{
	public static void loadAdNetwork() { Debug.Log("Ad asked: AdNetwork load"); }
}

public static class HZInterstitialAd
{
	public static void show(string tag) { Debug.Log("Ad asked: HZInterstitialAd " + tag); }
}

namespace Chartboost
{
	public static class CBBinding
	{
		public static void showInterstitial(string location) { Debug.Log("Ad asked: Chartboost interstitial " + location); }
	}
}

/// <summary>Signs a local player in on request; the board is only logged.</summary>
public static class GooglePlayCenterWrapper
{
	public static string leaderboard_bestscore_board = "bestscore";
	static bool signedIn;

	public static bool isSignedIn() { return signedIn; }

	public static void beginSignIn()
	{
		signedIn = true;
		Debug.Log("Leaderboard: local player signed in");
	}

	public static void showLeaderboard(string board) { Debug.Log("Leaderboard shown: " + board); }
}
