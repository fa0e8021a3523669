/*
 * Slides this object by -1 on x and back, repeating forever, after 0.1 seconds.
 */
using UnityEngine;

public class MoveSample : MonoBehaviour
{
	void Start()
	{
		iTween.MoveBy(this.gameObject,iTween.Hash("x",-1,"easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
	}
}
