using UnityEngine;

public class LevelStartAnimation : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		// The fade overlay must exist before CameraFadeFrom. It fades in from half opacity over
		// one second.
		iTween.CameraFadeAdd ();
		iTween.CameraFadeFrom(0.5f, 1f);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
