using UnityEngine;

public class RotateSample : MonoBehaviour
{
	void Start()
	{
		// RotateBy takes fractions of a full turn, so .25 spins a quarter turn per loop.
		iTween.RotateBy(this.gameObject,iTween.Hash("x",.25,"easeType", "linear", "loopType", "loop", "delay", .4));
	}
}
