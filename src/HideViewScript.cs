/*
 * Toggles the player between a hidden pose and a standing pose. Each toggle tweens the player
 * object down or back up by y and z, and swaps the hide and stand-up buttons. A press whose ray
 * from hudCamera hits a HideViewButton-tagged object first notifies EventBroadcaster, then
 * toggles. Each toggle also sets GameController.playerState: Hide when hiding, otherwise Firing or
 * Idle depending on Constants.IsFiringStarted.
 */
using UnityEngine;
using System.Collections;

public class HideViewScript : MonoBehaviour 
{
	public GameObject player;
	public GameObject hideButton;
	public GameObject standupButton;
	public GameObject hideWall;
	public Camera hudCamera;
	/// <summary>
	/// Only HideEnemy flips this flag, and it starts false, so the first call always hides.
	/// </summary>
	private bool isHiding = false;

	public Ray ray; 
	private RaycastHit  hit;

	/// <summary>
	/// Start raises the player by x and y. Hiding lowers it by y and z, and standing up raises it
	/// by the same y and z, so a hide followed by a stand-up moves the player by zero in total.
	/// </summary>
	public float y = 7f, x = 3f, z = 5f;

	void Start()
	{
		iTween.MoveBy(player, iTween.Hash("x", x, "y", y, "easeType", "easeInOutExpo", "loopType", "none", "delay", 0.2f));
	}
	// Update is called once per frame
	void Update () 
	{
		ray = hudCamera.ScreenPointToRay(Input.mousePosition);
		if (Input.GetMouseButtonDown(0))
		{
			if (Physics.Raycast(ray, out hit))
			{
				if (hit.transform.tag == "HideViewButton") 
				{
					GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().HideButtonClicked();
					HideEnemy();
				}
			}
		}
	}
	
	public void HideEnemy()
	{
		if (!isHiding)
		{
			GameObject.Find("GameController").GetComponent<GameController>().playerState = GameController.PlayerState.Hide;

			isHiding = true;
			standupButton.SetActive(true);
			hideButton.SetActive(false);
		
			iTween.MoveBy(player, iTween.Hash("y", -y, "z", -z , "easeType", "easeInOutExpo", "loopType", "none", "delay", 0.1f));
			iTween.ScaleTo(standupButton, iTween.Hash("scale", new Vector3(1.2f,1.2f,1.2f), "looptype", "pingpong", "speed" , 1.5f));
		}
		else
		{
			isHiding = false;
			iTween.MoveBy(player, iTween.Hash("y", y , "z", z,"easeType", "easeInOutExpo", "loopType", "none", "delay", 0.1f));
			standupButton.SetActive(false);
			hideButton.SetActive(true);
			if(Constants.IsFiringStarted)
			{
				GameObject.Find("GameController").GetComponent<GameController>().playerState = GameController.PlayerState.Firing;
			}
			else
			{
				GameObject.Find("GameController").GetComponent<GameController>().playerState = GameController.PlayerState.Idle;
			}
		}
	}

	IEnumerator ChangePlayerState()
	{
		yield return new WaitForSeconds(1.5f);

		if (Constants.IsFiringStarted)
		{
			GameObject.Find("GameController").GetComponent<GameController>().playerState = GameController.PlayerState.Firing;
		}
	}
}
