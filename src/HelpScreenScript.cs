/*
 * Returns to the MainMenu scene when Escape is pressed, or when a left-click release, raycast from
 * the main camera, hits a collider tagged BackButton.
 */
using UnityEngine;

public class HelpScreenScript : MonoBehaviour 
{
	private Ray ray;
	private RaycastHit hit;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("MainMenu");
		}
		if (Input.GetMouseButtonUp(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray,out hit))
			{
			
				if(hit.collider.transform.tag == "BackButton")
				{
					Application.LoadLevel("MainMenu");	
				}
				
			}
		}
	}
}
