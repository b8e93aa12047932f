/*
 * Shows the score and remaining time from MissionController and refreshes both every 0.05 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIController : MonoBehaviour {

	public Text puntuacion;
	public Text tiempo;
	public bool timeOut;
	public MissionController misionController;

	void Start () 
	{
		Debug.Log("UIController Iniciado");
		puntuacion.text = misionController.puntos.ToString();
		tiempo.text = "Mision 01";
		StartCoroutine(corutinaUITiempo());
	}

	IEnumerator corutinaUITiempo()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.05f);
			// Example: 12345 formats as 12,345 where the culture groups digits with commas, and is
			// then shown as 12.345.
			puntuacion.text = misionController.puntos.ToString("N0").Replace(",", ".");
			tiempo.text = misionController.tiempo.ToString();
		}
	}
}
