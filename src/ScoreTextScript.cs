using UnityEngine;

/// <summary>
/// Start and Update are empty; attaching this changes nothing at runtime.
/// </summary>
public class ScoreTextScript : MonoBehaviour 
{	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
