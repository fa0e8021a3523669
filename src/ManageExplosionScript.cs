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

		/// <summary>
		/// Kills every Enemy-tagged object closer than Radius; a distance exactly equal to Radius
		/// is spared. Each enemy needs a CivilFighterHandler.
		/// </summary>
		public void ManageExplosion(Vector3 position)
	{
		GameObject[] enemyCount = GameObject.FindGameObjectsWithTag("Enemy");

		for(int j=0;j<enemyCount.Length;j++)
		{
			Vector3 exppos = position;
			float dist = Vector3.Distance(exppos,enemyCount[j].gameObject.transform.position);

			Debug.Log("Distance"+dist);
			if(dist < Radius)
			{
				enemyCount[j].gameObject.GetComponent<CivilFighterHandler>().EnemyKilled();
			}
		}
	}
}
