/*
 * Drives one fired bullet: it starts at its gun's pose and plays a shot sound. When it hits an
 * enemy, it explodes the enemy and scores the hit against MissionController's current mission. The
 * trail extension clears a trail when a bullet is re-armed.
 */
using UnityEngine;
using System.Collections;

public static class TrailRendererExtensions
{
	public static void Reset(this TrailRenderer trail, MonoBehaviour instance)
	{
		instance.StartCoroutine(ResetTrail(trail));
	}

	static IEnumerator ResetTrail(TrailRenderer trail)
	{
		// Zeroing time for one frame drops the existing trail points, and restoring the saved
		// length lets the trail grow normally again.
		float trailTime = trail.time;
		trail.time = 0;
		yield return 0;
		trail.time = trailTime;
	}
}

public class BulletController : MonoBehaviour {

	public PlayerController player;
	public MissionController missionController;
	public Transform parent;

	public AudioClip[] audioShoot;
	public AudioClip[] audioExplosion;
	public AudioClip audioWin;
	public AudioClip audioLose;
	/// <summary>
	/// Index 0 plays the shot, 1 the explosion and 2 the hit or miss result, so three sources are
	/// needed.
	/// </summary>
	public AudioSource[] audioSources;

	public GameObject ExplosionObject;
	
	void Start()
	{
		Reposition();
		audioSources[0].clip = audioShoot[Random.Range(0, audioShoot.Length)];
		audioSources[0].Play();
	}

	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.name.Contains("Enemy"))
		{
			audioSources[1].clip = audioExplosion[Random.Range(0, audioExplosion.Length)];
			audioSources[1].Play();
			GameObject enemyExplosion = Instantiate(ExplosionObject, other.transform.position, other.transform.rotation) as GameObject;
			// Example: with mission DestroyEnemiesRed, a hit on an object named EnemyBlue calls
			// Error and costs 5 seconds, though the explosion below still turns blue.
			switch(missionController.ActualMission)
			{
				case MissionController.MissionType.DestroyEnemies:
					if(other.gameObject.name.Contains("Enemy"))
					{
						Acierto();
					}
					else
					{
						Error();
					}
					break;
				case MissionController.MissionType.DestroyEnemiesBlue:
					if(other.gameObject.name.Contains("Blue"))
					{
						Acierto();
					}
					else
					{
						Error();
					}
					break;
				case MissionController.MissionType.DestroyEnemiesGreen:
					if(other.gameObject.name.Contains("Green"))
					{
						Acierto();
					}
					else
					{
						Error();
					}
					break;
				case MissionController.MissionType.DestroyEnemiesRed:
					if(other.gameObject.name.Contains("Red"))
					{
						Acierto();
					}
					else
					{
						Error();
					}
					break;
				case MissionController.MissionType.DestroyEnemiesYellow:
					if(other.gameObject.name.Contains("Yellow"))
					{
						Acierto();
					}
					else
					{
						Error();
					}
					break;
			}
			// The tint follows the colour word in the hit collider's name, and a name with none
			// keeps the prefab's colour.
			if(other.collider.name.Contains("Blue"))
			{
				enemyExplosion.particleSystem.startColor = Color.blue;

			}
			else if(other.collider.name.Contains("Green"))
			{
				enemyExplosion.particleSystem.startColor = Color.green;
			}
			else if(other.collider.name.Contains("Red"))
			{
				enemyExplosion.particleSystem.startColor = Color.red;
			}
			else if(other.collider.name.Contains("Yellow"))
			{
				enemyExplosion.particleSystem.startColor = Color.yellow;
			}
			Destroy(other.gameObject);
		}
	}

	/// <summary>
	/// A hit rolls a different mission, then adds 10 points and 2 seconds.
	/// </summary>
	void Acierto()
	{
		missionController.nuevaMision();
		missionController.puntos += 10;
		missionController.tiempo += 2;
		audioSources[2].clip = audioWin;
		audioSources[2].Play();
	}

	void Error()
	{
		missionController.tiempo -= 5;
		audioSources[2].clip = audioLose;
		audioSources[2].Play();
	}

	void OnBecameInvisible()
	{
		Destroy(this.gameObject);
	}

	/// <summary>
	/// If the bullet has no parent it attaches to the gun recorded by ShootController. It zeroes
	/// its local pose to sit on the gun, then detaches, so it keeps that world pose without
	/// following the ship.
	/// </summary>
	void Reposition()
	{
		if(transform.parent == null)
		{
			transform.parent = parent;
		}
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.parent = null;
	}

	public void EnableComponents()
	{
		// Clearing the trail first keeps a reused bullet from drawing a streak from its last
		// position.
		GetComponent<TrailRenderer>().Reset(this);
		Reposition();
	}
	
}
