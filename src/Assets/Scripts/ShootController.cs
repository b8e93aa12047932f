/*
 * Spawns a bullet under the named gun child and records that gun on the bullet.
 */
using UnityEngine;

public class ShootController : MonoBehaviour {

	public GameObject bullet;
	public void Shoot(string nameOfShoot)
	{
		Transform gun = transform.FindChild(nameOfShoot);
		GameObject Bullet = Instantiate(bullet, gun.localPosition, gun.localRotation) as GameObject;
		
		Transform BulletTransform = Bullet.transform;
		// Local values are captured before parenting and reapplied afterwards, because assigning a
		// parent keeps the world pose instead.
		Vector3 pos = BulletTransform.localPosition;
		Quaternion rot = BulletTransform.localRotation;
		Vector3 sca = BulletTransform.localScale;
		
		BulletTransform.parent = gun;
		
		BulletTransform.localPosition= pos;
		BulletTransform.localRotation= rot;
		BulletTransform.localScale= sca;

		Bullet.GetComponent<BulletController>().parent = gun;
	}
}
