/*
 * Tracks the mission, score and remaining time. A one-second countdown ends the game into the
 * high-score table, and each new mission tints mirillaColor, the time text and the trail in its
 * colour.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MissionController : MonoBehaviour {

	public enum MissionType{DestroyEnemies, DestroyEnemiesBlue, DestroyEnemiesGreen, DestroyEnemiesRed, DestroyEnemiesYellow};

	public MirillaColor mirillaColor;
	public TrailRenderer trail;
	public Text textTiempo;
	public MissionType ActualMission;
	private MissionType MisionAnterior;
	public int puntos;
	public int tiempo;
	private string st = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";

	MissionType misionAleatoria()
	{
		return (MissionType)Random.Range(0, System.Enum.GetNames(typeof(MissionType)).Length);
	}

	void ColorChange(Color color)
	{
		mirillaColor.SetColor = color;
		textTiempo.color = color;
		trail.material.SetColor("_TintColor", color);
	}

	public void nuevaMision()
	{
		bool Correcto = false;
		MissionType t = misionAleatoria();
		// Redraws until the result differs from the current mission; with five types, each draw
		// succeeds with chance 4/5.
		while(!Correcto)
		{
			if(t != ActualMission)
			{
				Correcto = true;
			}
			else
			{
				t = misionAleatoria();
			}
		}
		switch(t)
		{
			case MissionType.DestroyEnemies:
				ColorChange(Color.white);
				break;
			case MissionType.DestroyEnemiesBlue:
				ColorChange(Color.blue);
				break;
			case MissionType.DestroyEnemiesGreen:
				ColorChange(Color.green);
				break;
			case MissionType.DestroyEnemiesRed:
				ColorChange(Color.red);
				break;
			case MissionType.DestroyEnemiesYellow:
				ColorChange(Color.yellow);
				break;
		}
		ActualMission = t;
	}

	void Start()
	{
		StartCoroutine(corutinaTiempo());
	}
	
	IEnumerator corutinaTiempo()
	{
		while (true)
		{
			yield return new WaitForSeconds(1.0f);
			tiempo--;
			// Example: at tiempo 0, the next tick makes it -1, which saves the score and loads
			// scene 2.
			if(tiempo < 0)
			{
				SetPoints();
				Application.LoadLevel(2);
			}
		}

	}

	void SetPoints()
	{
		// Inserts puntos above the first stored score it strictly beats, shifts lower rows down
		// one slot and writes a random three-letter name. Example: with stored scores 50 and 30
		// and puntos 40, row 0 stays, 30 moves to row 2, 40 is written at row 1 and You becomes 1.
		// If nothing is beaten, You stays 11.
		for(int x = 0; x < 10; x++)
		{
			if(PlayerPrefs.GetInt("points"+x) < puntos)
			{
				for(int y = 10; y > x; y--)
				{
					PlayerPrefs.SetString("name"+y, PlayerPrefs.GetString("name"+(y-1)));
					PlayerPrefs.SetInt("points"+y, PlayerPrefs.GetInt("points"+(y-1)));
				}
				PlayerPrefs.SetString("name"+x, "" + st[Random.Range(0, st.Length)]+st[Random.Range(0, st.Length)]+st[Random.Range(0, st.Length)]);
				PlayerPrefs.SetInt("points"+x, puntos);
				PlayerPrefs.SetInt("You", x);
				break;
			}
			else
			{
				PlayerPrefs.SetInt("You", 11);
			}
		}
	}

}
