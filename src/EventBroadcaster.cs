/*
 * Relays game-wide signals. Each public method raises exactly one static, argument-less event. UI
 * elements or other scripts call these methods, often after finding this component on the
 * EventBroadcaster object. Any component that subscribed in OnEnable then receives the signal.
 * Because the events are static, subscribers never need a reference to this instance; only raising
 * goes through the scene component.
 */
using UnityEngine;

public class EventBroadcaster : MonoBehaviour {

	/// <summary>
	/// Events carry no payload, so data travels through shared static fields instead, such as
	/// Constants.healthGained set before UpdateHealthBar is called.
	/// </summary>
	public delegate void EventAction();
	public static event EventAction TouchDown_Click_Event;
	public static event EventAction Enemy_killed_Event;
	public static event EventAction Enemy_Bullet_HitPlayerEvent;
	public static event EventAction Headshot_Event;
	public static event EventAction Fire_Button_Click_Event;
	public static event EventAction GameOver_Event;
	public static event EventAction GamePaused_Event;
	public static event EventAction GameResumed_Event;
	public static event EventAction LevelCompleted_Event;
	public static event EventAction HideButtonClicked_Event;
	public static event EventAction HealthPackButtonClicked_Event;
	/// <summary>
	/// Raised by UpdateHealthBar once GameController has applied a heal; HealthBarController
	/// listens to grow the bar.
	/// </summary>
	public static event EventAction UpadteHealthPack_Event;
	public static event EventAction SniperViewButtonClicked_Event;
	public static event EventAction GameTimeOver_Event;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void GamePaused(){
		Debug.Log ("Game Paused Event Called");
		GamePaused_Event ();
	}

	public void GameResumed(){
		GameResumed_Event ();
	}

	public void GameOver(){
		GameOver_Event ();
	}

	public void LevelCompleted(){
		LevelCompleted_Event ();
	}

	public void HeadShot(){
		Headshot_Event ();
	}

	public void FireButtonClicked(){
		Fire_Button_Click_Event ();
	}

	public void EnemyKilled(){
		Enemy_killed_Event ();
	}

	public void ButtonPressed(){
		TouchDown_Click_Event ();
	}

	public void EnemyBulletHitPlayer(){
		Enemy_Bullet_HitPlayerEvent ();
	}

	public void HideButtonClicked(){
		HideButtonClicked_Event ();
	}

	public void SniperViewClicked(){
		SniperViewButtonClicked_Event ();
	}

	public void HealthPackButtonClicked(){
		HealthPackButtonClicked_Event();
	}

	/// <summary>
	/// GameController calls this at the end of its health-pack handler, after playerHealth is
	/// already raised.
	/// </summary>
	public void UpdateHealthBar(){
		UpadteHealthPack_Event ();
	}

	public void GameTimeOver(){
		GameTimeOver_Event ();
	}
}
