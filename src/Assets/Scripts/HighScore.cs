/*
 * Fills a ten-row ranking from PlayerPrefs, highlights the row stored under "You", and returns to
 * scene 0 on any key.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class HighScore : MonoBehaviour {

	public GameObject names;
	public GameObject points;
	private List<Text> labelNombre;
	private List<Text> labelPuntuacion;

	void Awake()
	{
		labelNombre = new List<Text>();
		labelPuntuacion = new List<Text>();
		labelNombre.AddRange(names.GetComponentsInChildren<Text>());
		labelPuntuacion.AddRange(points.GetComponentsInChildren<Text>());


	}

	void Start()
	{
		// Needs at least ten Text children under both names and points. A zero score shows blank,
		// and You values outside 0 to 9, such as 11, highlight nothing.
		for(int x = 0; x < 10; x++)
		{
			labelNombre[x].text = PlayerPrefs.GetString("name"+x);
			labelPuntuacion[x].text = PlayerPrefs.GetInt("points"+x) == 0? string.Empty : PlayerPrefs.GetInt("points"+x).ToString();
			if(x == PlayerPrefs.GetInt("You"))
			{
				labelNombre[x].color = Color.yellow;
				labelPuntuacion[x].color = Color.yellow;
			}
		}
	}

	void LateUpdate()
	{
		if(Input.anyKey)
		{
			Application.LoadLevel(0);
		}
	}
}
