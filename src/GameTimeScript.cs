/*
 * Shows a mm:ss countdown from Constants.levelTime in this object's TextMesh. Ticking starts one
 * second after the first fire event and repeats each second; at zero it raises GameTimeOver once
 * through the broadcaster.
 */
using UnityEngine;

public class GameTimeScript : MonoBehaviour {

	float timer;
	float minutes;
	float seconds;
	bool isTimeOver;
	bool isTimerStarted;
	// Use this for initialization
	void Start () {
		timer = Constants.levelTime;
		minutes = Mathf.Floor((timer)/60);
		// For example, 125 seconds shows as 02:05.
		seconds = Mathf.RoundToInt(timer%60);
		GetComponent<TextMesh>().text = minutes.ToString("00")+":"+seconds.ToString("00");
	}

	void OnEnable(){
		EventBroadcaster.Fire_Button_Click_Event += HandleFire_Button_Click_Event;
	}

	void OnDisable(){EventBroadcaster.Fire_Button_Click_Event -= HandleFire_Button_Click_Event;
	}

	void HandleFire_Button_Click_Event ()
	{
		if (!isTimerStarted) {
			// The flag stops later shots from adding more repeating calls.
			InvokeRepeating ("UpdateTimer", 1, 1);
			isTimerStarted = true;
				}
	}

	void UpdateTimer() {
		if (timer > 0 ) {
			timer -= 1;
			minutes = Mathf.Floor ((timer) / 60);
			seconds = Mathf.RoundToInt (timer % 60);
	
			GetComponent<TextMesh>().text = minutes.ToString("00")+":"+seconds.ToString("00");
		} else if(!isTimeOver) {	
			GameObject.Find ("EventBroadcaster").GetComponent<EventBroadcaster>().GameTimeOver();	
			isTimeOver = true;
		}
	}


}
