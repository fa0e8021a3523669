using UnityEngine;

/// <summary>
/// Start and Update are empty; this component reacts to no input.
/// </summary>
public class OnScreenTouchEvents : MonoBehaviour 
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
