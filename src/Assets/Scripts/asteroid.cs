/*
 * Gives each asteroid a random start point on the far plane, a random heading, spin and size. It
 * is destroyed on any collision or when it leaves every camera's view.
 */
using UnityEngine;

public class asteroid : MonoBehaviour {

	void Start()
	{
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Random.Range(0f, Screen.width), Random.Range(0f, Screen.height), Camera.main.farClipPlane));
		transform.LookAt(Camera.main.ScreenToWorldPoint(new Vector3(Random.Range(0f, Screen.width), Random.Range(0f, Screen.height), Camera.main.nearClipPlane)));
		// Spin is up to 2 radians per second either way on each axis.
		rigidbody.angularVelocity = new Vector3(Random.Range(-2f, 2f), Random.Range(-2f, 2f), Random.Range(-2f, 2f));
		float valorAleatorio = Random.Range(0.2f, 2f);
		// Example: a base of 1.0 gives each axis a scale between 0.9 and 1.1, so the shape stays
		// roughly uniform.
		transform.localScale = new Vector3(valorAleatorio* Random.Range(0.9f, 1.1f), valorAleatorio* Random.Range(0.9f, 1.1f), valorAleatorio* Random.Range(0.9f, 1.1f));
	}

	void Update()
	{

	}

	void OnBecameInvisible()
	{
		Destroy(this.gameObject);
	}

	void OnCollisionEnter(Collision other)
	{
		Destroy(this.gameObject);
	}
}
