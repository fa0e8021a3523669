using UnityEngine;
using System.Collections;

/// <summary>
/// Reveals the text in the TextMesh one character every 0.05 s.
/// </summary>
public class TypeWritterText : MonoBehaviour {
	
	string text = "This is a test Text 123.";

	// Use this for initialization
	void Start () {
		// The text set in the scene is kept, then cleared so the letters build up from nothing.
		text = GetComponent<TextMesh>().text;
		GetComponent<TextMesh>().text = string.Empty;
		
		StartCoroutine(TypeText());
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	IEnumerator TypeText(){
		foreach( char letter in text.ToCharArray())
		{
			GetComponent<TextMesh>().text += letter;
			yield return new WaitForSeconds(0.05f);
		}
	}
}
