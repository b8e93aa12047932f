/*
 * Places each enemy on the far clip plane and aims it toward the near plane. Any collision
 * destroys it, and a collision with the object named Player also costs 5 seconds.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour {

	public MissionController missionController;
	public int tipo;

	void Start()
	{
		// Both points stay within 20 to 80 percent of the screen's width and height.
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Random.Range(Screen.width*0.2f, Screen.width*0.8f), Random.Range(Screen.height*0.2f, Screen.height*0.8f), Camera.main.farClipPlane));
		transform.LookAt(Camera.main.ScreenToWorldPoint(new Vector3(Random.Range(Screen.width*0.2f, Screen.width*0.8f), Random.Range(Screen.height*0.2f, Screen.height*0.8f), Camera.main.nearClipPlane)));
		tipo = 0;

	}

	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.name == "Player")
		{
			missionController.tiempo -= 5;
		}
		Destroy(this.gameObject);
	}

}
