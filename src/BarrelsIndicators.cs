using UnityEngine;

public class BarrelsIndicators : MonoBehaviour {
public float y = 0.3f;	
	// Use this for initialization
	void Start () {
		// Moves up by y and back forever; pingpong reverses direction at each end.
		iTween.MoveBy(gameObject, iTween.Hash("y", y, "looptype", 
				"pingpong", "easetype", "linear" ));
	}
	
	// Update is called once per frame
	void Update () {
		
	
	}
	
	
}
