/*
 * Drives the level-select screen. At Start it unlocks the first N children of levels, N being the
 * stored unlocked count, by hiding each one's first child and adding a BoxCollider so raycasts can
 * hit it. A press on a named object pages the row or picks a level, and a release on BackButton or
 * Escape returns to the main menu. Picking a level stores it in Constants.selectedLevel, shows the
 * loading view and loads that level's intro scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectLevel : MonoBehaviour 
{
	public GameObject levels;
	public GameObject LoadingView;
	public GameObject AnimationCharacter;

	public GameObject AnimaFinalPosition;
	public GameObject AnimaInitialPosition;

	/// <summary>
	/// These flags track which page is shown, so each arrow moves the row at most one page. The row
	/// starts on the left page, so only RightNavigation moves it first.
	/// </summary>
	private bool isNavLeft =true; 
	private bool isNavRight = false;

	private Ray ray;
	private RaycastHit hit;

	private int levelsUnlocked; 
	public Dictionary<int,bool> levelsDictionary = new Dictionary<int, bool>();
	// Use this for initialization
	void Start () 
	{
		Time.timeScale = 1f;
		levelsUnlocked = PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED);

		// Children at index levelsUnlocked or beyond are left unchanged; with 2 unlocked, only
		// children 0 and 1 are changed.
		for(int i=0; i<levels.transform.GetChildCount(); i++)
		{
			if(i < levelsUnlocked)
			{
				levels.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(false);
				levels.transform.GetChild(i).transform.gameObject.AddComponent<BoxCollider>();
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("MainMenu");
		}
		// Releases and presses are handled in separate branches. Back navigation runs on release;
		// paging and level picks run on press.
		if (Input.GetMouseButtonUp(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit))
			{
				if (hit.collider.transform.name == "BackButton")
				{
					Application.LoadLevel("MainMenu");
				}
			}
		}
		else if (Input.GetMouseButtonDown(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit))
			{
				if (hit.collider.transform.name == "RightNavigation" && !isNavRight)
				{
					Debug.Log("pos "+ AnimaFinalPosition.transform.position);
					
					// Shifts the row by Utils.getMultiObjPosX(7.8f) toward negative x;
					// LeftNavigation shifts it back by the same amount.
					iTween.MoveTo(levels, iTween.Hash("x", levels.transform.position.x - Utils.getMultiObjPosX(7.8f) ));
					isNavRight = true;
					isNavLeft = false;
				}
				
				if (hit.collider.transform.name == "LeftNavigation" && !isNavLeft)
				{
					iTween.MoveTo(levels, iTween.Hash("x", levels.transform.position.x + Utils.getMultiObjPosX(7.8f) ));

					isNavRight = false;
					isNavLeft = true;	
				}
				if (hit.collider.transform.name == "Level1")
				{
					Constants.selectedLevel = 1;
					ShowLoading();
				}
				if (hit.collider.transform.name == "Level2")
				{
					Constants.selectedLevel = 2;
					ShowLoading();
				}
				if (hit.collider.transform.name == "Level3")
				{
					Constants.selectedLevel = 3;
					ShowLoading();
				}
				if (hit.collider.transform.name == "Level4")
				{
					Constants.selectedLevel = 4;
					ShowLoading();
				}
				if (hit.collider.transform.name == "Level5")
				{
					Constants.selectedLevel = 5;
					ShowLoading();
				}
				if (hit.collider.transform.name == "Level6")
				{
					Constants.selectedLevel = 6;
					ShowLoading();
				}
			}
		}
	}

	void ShowLoading()
	{
		LoadingView.SetActive(true);
		LoadLevel();
	}

	public void LoadLevel()
	{
		// Levels 4 to 6 reuse the intro scenes of levels 1 to 3; other values load nothing.
		if(Constants.selectedLevel == 1)
		{
			Application.LoadLevel("IntroVideo_Level1");
		}
		else if(Constants.selectedLevel == 2)
		{
			Application.LoadLevel("IntroVideo_Level2");
		}
		else if(Constants.selectedLevel == 3)
		{
			Application.LoadLevel("IntroVideo_Level3");
		}	
		else if(Constants.selectedLevel == 4)
		{
			Application.LoadLevel("IntroVideo_Level1");
		}
		else if(Constants.selectedLevel == 5)
		{
			Application.LoadLevel("IntroVideo_Level2");
		}
		else if(Constants.selectedLevel == 6)
		{
			Application.LoadLevel("IntroVideo_Level3");
		}	
	}
}
