/*
 * Loads the Ranking scene whenever Fire1 is pressed.
 */
using UnityEngine;

public class LoadRanking : MonoBehaviour {

	void Start () 
	{
	
	}
	
	void Update () 
	{
		if(Input.GetButtonDown("Fire1"))
		{
			Application.LoadLevel("Ranking");
		}
	}
}
