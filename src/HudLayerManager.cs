/*
 * Routes left-click releases on HUD buttons, found by raycasting from hudCamera and matched by
 * tag, to scene loads or EventBroadcaster calls. Pause is ignored once Constants.gameOver is set.
 * Retry reloads the scene for Constants.selectedLevel 1 to 3, and any other value loads nothing.
 * Continue, Home, Resume and HealthPack lead to level select, the main menu, resume and a
 * health-pack event.
 */
using UnityEngine;

public class HudLayerManager : MonoBehaviour 
{
	public GameObject gameOverLayer,gamePausedLayer;
	public GameObject pauseButton;
	public GameObject healthPackButton;
	public Camera hudCamera;
	private Ray ray;
	private RaycastHit hit;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButtonUp(0))
		{
			ray = hudCamera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray,out hit))
			{
				if (hit.transform.tag == "PauseButton" &&  !Constants.gameOver)
				{
					GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().GamePaused();
				}
				if (hit.transform.tag == "RetryButton")
				{
					if(Constants.selectedLevel == 1)
					{
						Application.LoadLevel("Level1");
					}
					else if(Constants.selectedLevel == 2)
					{
						Application.LoadLevel("Level2");
					}
					else if(Constants.selectedLevel == 3)
					{
						Application.LoadLevel("Level3");
					}
				}
				if (hit.transform.tag == "ContinueButton")
				{
					Application.LoadLevel("SelectLevel");	
				}
				if (hit.transform.tag == "HomeButton")
				{
					Application.LoadLevel("MainMenu");	
				}
				if (hit.transform.tag == "ResumeButton")
				{
					GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().GameResumed();
				}
				if (hit.transform.tag == "HealthPackButton")
				{
					// The button is deactivated before the event is raised, so its collider stops
					// receiving raycasts until something reactivates it.
					healthPackButton.SetActive(false);
					GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().HealthPackButtonClicked();
				}
			}
		}
	}
}
