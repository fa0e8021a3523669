/*
 * Kills each Enemy-tagged object closer than Radius to the explosion point by calling EnemyKilled
 * on its CivilFighterHandler. With Radius 3, an enemy at 2.9 dies and one at exactly 3 survives.
 */
using UnityEngine;

public class ManageExplosionScript : MonoBehaviour 
{
	public float Radius=3f;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

		public void ManageExplosion(Vector3 position)
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

		for(int j=0;j<enemies.Length;j++)
		{
			float dist = Vector3.Distance(position,enemies[j].transform.position);

			Debug.Log("Distance"+dist);
			if(dist < Radius)
			{
				enemies[j].GetComponent<CivilFighterHandler>().EnemyKilled();
			}
		}
	}
}
