using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Holds the references of Enemies positions and their availabilities.
/// </summary>
public class EnemyPositions : MonoBehaviour {

/// <summary>
/// An index into this array is the key in enemyPositionsDictionary and the value of
/// EnemyHandler.positionIndex.
/// </summary>
public Transform[] enemyPositions;
public Transform[] enemyWalkingPositions;
public Transform[] newEnemyInitialPositions;

/// <summary>
/// Dictionary containing the positions status for enemies. True means Enemy is removed from positoins in scene and false  means Enemies in Scene
/// </summary>
public Dictionary<int, bool> enemyPositionsDictionary = new Dictionary<int,bool>();

/// <summary>
/// List of available positions indexes for Enemies in case of walkingsetc type Enemies all are marked showing false even they are not killed and 
/// walking.
/// </summary>
[HideInInspector]
public List<int> enemyAvailablePositionsIndexes = new List<int>();
	// Use this for initialization
	void Start () 
	{
		// Initially all the Enemies Positions and there availability is set to true showing that they are in room
		enemyPositionsDictionary.Clear();
	// Every position starts free (true). Enemies set it to false when they take it and back to
	// true when they die. Enemies that read it in their own Start need this to have run first.
	for(int i = 0; i < enemyPositions.Length; i++)
		{
			enemyPositionsDictionary.Add(i,true);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
