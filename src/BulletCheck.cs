/*
 * Checks a moving bullet for hits by casting a ray over the stretch it travelled since the last
 * check, then applies damage, effects and sounds to the struck enemy. It reads BaseBullet's
 * prePosition, moveDirection, damage and flags, and writes prePosition back after each check so
 * successive rays join end to end.
 */
using UnityEngine;

public class BulletCheck : MonoBehaviour {
	Ray ray;
	RaycastHit hit;
	BaseBullet bullet;
	Transform thisTransform;
	public LayerMask detecLayer;
	void Start()
	{
		bullet = GetComponent<BaseBullet>();
		thisTransform = transform;
	}
	void LateUpdate()
	{
		int equipIndex = GameData.GetInt("BarEquip" + TotalManager.barIndex.ToString());
		// Checks run only on every fifth frame, so each ray covers about five frames of travel;
		// nothing is checked while the equipped weapon's name is M870P.
		if(Time.frameCount%5 == 0 && ReaderResourcesData.weapondata[equipIndex].Name != "M870P")
			Detection();
	}
	void Detection()
	{
		ray.origin = bullet.prePosition;
		ray.direction = bullet.moveDirection;

		float checkDistance = (thisTransform.position - bullet.prePosition).magnitude;
		// A floor of 0.1 keeps the ray from having zero length when the bullet has not moved.
		if( checkDistance < 0.1f)
			checkDistance = 0.1f;
		if( Physics.Raycast(ray,out hit,checkDistance,detecLayer.value)  && hit.collider.gameObject.tag == "Zombie")
		{
			int hitDamage = 0;
			// A critical hit doubles the damage, e.g. 15 becomes 30.
			if (bullet.isCrit)
			{
				hitDamage = bullet.damage * 2;
			}
			else
				hitDamage = bullet.damage;
			BaseEnemy enemy = hit.collider.GetComponent<BaseEnemy>();
			EnchantingControl enchanting = GetComponent<EnchantingControl>();
			SwordCurve sword = hit.collider.GetComponent<SwordCurve>();

			if (enemy != null)
			{	
				if (enemy.hitDamage != null)
				{
					//处理冰冻子弹的震晕效果
					if (GetComponent<BaseBullet>().isDizzy)
					{
						enemy.OnShock();
						NGUITools.PlaySound(Resources.Load("Audio/Sound/dizzySound") as AudioClip);
					}
					// The bool returned by hitDamage picks the death sound over the hit sound.
					bool isDieNow = enemy.hitDamage(hitDamage);
					Instantiate(Resources.Load("Prefabs_Effect/Blood"),hit.point,Quaternion.identity);
					if(isDieNow)
					{
						enemy.DieSound();
					}
					else
					{
						NGUITools.PlaySound(Resources.Load("Audio/Sound/hitZombie") as AudioClip);
					}
				}
				if (enchanting != null)
				{
					enchanting.TriggerEnchanting(enemy);
				}
			}

			//if is a sword
			if (sword != null)
			{
				sword.HitWeapon(hitDamage);
			}

			// Non-striking bullets stop at the first hit. Destroy takes effect at the end of the
			// frame, so prePosition is still updated below.
			if(bullet.isStrike == false)
			{
				thisTransform.position = hit.point;
				Destroy(gameObject);
			}
			
		}
		bullet.prePosition = thisTransform.position;
	}
}
