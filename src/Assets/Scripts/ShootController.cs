using UnityEngine;

public class ShootController : MonoBehaviour {

	public GameObject bullet;
	public void Shoot(string nameOfType)
	{
		Transform player = transform.FindChild(nameOfType);
		GameObject Bullet = Instantiate(bullet, player.localPosition, player.localRotation) as GameObject;
		
		Transform BulletTransform = Bullet.transform;
		Vector3 pos = BulletTransform.localPosition;
		Quaternion rot = BulletTransform.localRotation;
		Vector3 sca = BulletTransform.localScale;
		
		BulletTransform.parent = player;
		
		BulletTransform.localPosition= pos;
		BulletTransform.localRotation= rot;
		BulletTransform.localScale= sca;

		Bullet.GetComponent<BulletController>().parent = player;
	}
}
