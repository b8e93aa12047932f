/*
 * Every TimeToSpawn seconds, spawns a randomly chosen SpaceShips prefab under this object,
 * starting after one full interval.
 */
using UnityEngine;
using System.Collections;

public class EnemySpawnController : MonoBehaviour {

	public GameObject[] SpaceShips;
	public float TimeToSpawn;
	
	void Start()
	{
		StartCoroutine(EnemySpawn());
	}

	IEnumerator EnemySpawn()
	{
		while(true)
		{
			yield return new WaitForSeconds(TimeToSpawn);
			// Integer Random.Range excludes its upper bound, so indices 0 to Length-1 can all be
			// picked.
			GameObject enemy = Instantiate(SpaceShips[Random.Range(0, SpaceShips.Length)]) as GameObject;
			enemy.transform.parent = this.transform;
		}
	}
}
