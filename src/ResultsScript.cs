using UnityEngine;

public class ResultsScript : MonoBehaviour 
{
	public GameObject results;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// This is checked every frame, so clearing both flags hides the results again.
		if(Constants.gameOver || Constants.levelCompleted)
		{
			results.SetActive(true);
		}
		else
		{
			results.SetActive(false);
		}
	}
}
