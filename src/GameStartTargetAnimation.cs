/*
 * Outside the tutorial, writes the level's enemy count into Text1 and slides this object down 5
 * units after 1.5 s; EndAnimation then slides it back up after a further 2.5 s.
 */
using UnityEngine;

public class GameStartTargetAnimation : MonoBehaviour {

	public TextMesh Text1;
	public TextMesh Text2;
	// Use this for initialization
	void Start () {
		if (!Constants.playingFirstTime) {
			Text1.text = "There are "+Constants.LevelsEnemiesCount [Constants.selectedLevel - 1]+" Enemies.";
			iTween.MoveBy (gameObject, iTween.Hash ("y", -5f, "easeType", "spring", "loopType", "none", "delay", 1.5f, "speed", 6f, "oncomplete", "EndAnimation"));
				}
	}

	void EndAnimation(){
		iTween.MoveBy (gameObject, iTween.Hash ("y", 5f, "easeType", "spring", "loopType", "none", "delay", 2.5f));	
	}
	// Update is called once per frame
	void Update () {
	
	}
}
