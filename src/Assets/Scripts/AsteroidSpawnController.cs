/*
 * Spawns copies of asteroid_prefab without end, one every TimeToSpawn seconds, and places each
 * copy under this object.
 */
using UnityEngine;
using System.Collections;

public class AsteroidSpawnController : MonoBehaviour {

	public GameObject asteroid_prefab;
	public float TimeToSpawn;
	
	void Start()
	{
		StartCoroutine(corutinaAsteroide());
	}

	IEnumerator corutinaAsteroide()
	{
		while(true)
		{
			// The wait comes first, so nothing appears until one full interval has passed.
			yield return new WaitForSeconds(TimeToSpawn);
			GameObject asteroid = Instantiate(asteroid_prefab) as GameObject;
			asteroid.transform.parent = this.transform;
		}
	}
}
