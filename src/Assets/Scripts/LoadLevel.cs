/*
 * On a left click, casts a ray from the main camera through the cursor, and the name of the first
 * collider hit chooses the action.
 */
using UnityEngine;

public class LoadLevel : MonoBehaviour {

	private Ray pulsacion;
	private RaycastHit colision;

	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			pulsacion = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(pulsacion, out colision))
			{
				// StartCollider and ScoreCollider load the Game and Ranking scenes, and the other
				// named colliders open external web pages. A miss or any other name does nothing.
				if(colision.collider.name == "StartCollider")
				{
					Application.LoadLevel("Game");
				}
				else if(colision.collider.name == "ScoreCollider")
				{
					Application.LoadLevel("Ranking");
				}
				else if(colision.collider.name == "Twitter1Collider")
				{
					Application.OpenURL("http://twitter.com/example_studio");
				}
				else if(colision.collider.name == "Twitter2Collider")
				{
					Application.OpenURL("http://twitter.com/example_dev_one");
				}
				else if(colision.collider.name == "Twitter3Collider")
				{
					Application.OpenURL("http://twitter.com/example_dev_two");
				}
				else if(colision.collider.name == "SoundcloudCollider")
				{
					Application.OpenURL("http://soundcloud.com/example-music");
				}
			}
		}
	}

}
