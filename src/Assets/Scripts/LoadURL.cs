/*
 * Opens the configured url each time Fire1 is pressed.
 */
using UnityEngine;

public class LoadURL : MonoBehaviour {

	public string url;

	void Start () 
	{
	
	}
	
	void Update () 
	{
		if(Input.GetButtonDown("Fire1"))
		{
			Application.OpenURL(url);
		}
	}
}
