/*
 * Moves a bullet each frame along moveDirection at speed units per second, counting destroyTime
 * down and destroying the object when it runs out. Start records the spawn point in prePosition,
 * where BulletCheck starts its first hit ray.
 */
using UnityEngine;

public class BaseBullet : MonoBehaviour 
{
	public Vector3 moveDirection = Vector3.zero;
	public Vector3 prePosition = Vector3.zero;
	public float destroyTime ;
	public float speed ;
	public int damage;
	public int weaponTypeIndex;
	public int weaponID;
	public bool isStrike;
	public bool isDizzy;		//能否被震晕
	public bool isCrit;			//是否触发暴击
	private GameObject RPGBulletFx;

	void Start()
	{
		prePosition = transform.position;
		//处理RPG爆炸特效
		if (weaponID == 9)		
		{
			RPGBulletFx = GameObject.Find("RPGpaodan_ani");
		}

	}
	
	// Update is called once per frame
	void Update()
	{
		MoveBullet();
	}

	void MoveBullet()
	{
		if( destroyTime > 0 )
		{
			// Bullets of the RANGE type never lose time here, so they keep moving while
			// destroyTime is above zero and this script never destroys them.
			if (weaponTypeIndex != (int)weaponVariety.RANGE)
			{
				destroyTime -= Time.deltaTime;
			}
			transform.position += moveDirection * Time.deltaTime * speed;
		}
		else if(weaponTypeIndex !=(int)weaponVariety.RANGE)
		{
			Destroy(gameObject);
		}
	}
	
	
}
