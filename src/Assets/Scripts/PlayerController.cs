/*
 * Flies the player ship each frame. The stick axes tilt it and ease its rigidbody toward a bounded
 * target. Any fire button shoots from the left and right guns in turn, and each collision triggers
 * a short freeze.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour {

	public MissionController missionController;
	
	//Rotational speed in response to input
	[Space(10)]
	public float SpeedRotation;
	public float SmoothRotation;
	public float Aceleration;

	//Limits of movement on the X and Y axes
	public Vector2 PlayerMovement;
	private float tiltAroundZ,tiltAroundX;
	
	private Vector3 initialPosition;
	
	private Rigidbody playerRigidBody;
	private bool AlternateShoot;

	//METODOS INTEGRADOS DE UNITY
	void Awake()
	{
		
		Application.targetFrameRate = 60;
		
		initialPosition = transform.localPosition;
		playerRigidBody = GetComponentInChildren<Rigidbody>();
	}
	
	void LateUpdate()
	{

	     float horizontalMovement = Input.GetAxis("Horizontal");
	     float verticalMovement = Input.GetAxis("Vertical");
		 Rotation(horizontalMovement, verticalMovement);
		 Movement(horizontalMovement, verticalMovement);

		 if(Input.GetButtonDown("Jump") || Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire2") || Input.GetButtonDown("Fire3"))
		 {
		     // The guns alternate on each press, starting with ShootRight because AlternateShoot
		     // starts false.
		     string nameOfShoot = AlternateShoot?"ShootLeft":"ShootRight";
		     GetComponent<ShootController>().Shoot(nameOfShoot);
		     AlternateShoot = !AlternateShoot;
		 }


	}
	void Movement(float x, float y)
	{
		Vector3 nuevaPosicion = playerRigidBody.position;
		nuevaPosicion += Vector3.right * Input.GetAxis("Horizontal") * Time.deltaTime * Aceleration;
		// Axes run from -1 to 1, so targets stay within ±PlayerMovement. Example: with
		// PlayerMovement.x 5, full right input and a lerp factor of 0.1, x moves from 0 to 0.5
		// this frame.
		nuevaPosicion.x = Mathf.Lerp(playerRigidBody.position.x, PlayerMovement.x*x, Time.smoothDeltaTime * Aceleration);
		nuevaPosicion.y = Mathf.Lerp(playerRigidBody.position.y, PlayerMovement.y*y, Time.smoothDeltaTime * Aceleration);
		// Depth is pinned to the z recorded in Awake.
		nuevaPosicion.z = initialPosition.z;
		playerRigidBody.position = nuevaPosicion;
	}

	void Rotation()
	{
		transform.LookAt(Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.WorldToScreenPoint(transform.position).x, Camera.main.WorldToScreenPoint(transform.position).y, Camera.main.farClipPlane)));
	}

	void Rotation(float x, float y)
	{
	    // Vertical input pitches the ship, and horizontal input both yaws and rolls it by the same
	    // angle. With no input the target is identity, so the ship eases level again.
	    tiltAroundZ = x * SmoothRotation;
	    tiltAroundX = y * SmoothRotation;
	    
	    Quaternion targetRotation =
	        Quaternion.Euler(-tiltAroundX, tiltAroundZ, tiltAroundZ);
	    
	    transform.localRotation = Quaternion.Lerp(
	        transform.localRotation, targetRotation, Time.deltaTime * SpeedRotation);
	}
	
	void OnCollisionEnter(Collision other)
	{
		StartCoroutine(StopRotation());
	}

	IEnumerator StopRotation()
	{
		// One second after any collision, all rigidbody movement and rotation is frozen for two
		// end-of-frame waits and then released.
		yield return new WaitForSeconds(1.0f);
		playerRigidBody.constraints = RigidbodyConstraints.FreezeAll;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		playerRigidBody.constraints = RigidbodyConstraints.None;
	}
}
