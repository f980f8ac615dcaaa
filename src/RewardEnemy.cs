/*
 * Enemy that ignores the damage amount: each hit removes a flat 10 health and shows a gold popup,
 * so starting from 1000 it dies on the hundredth hit.
 */
using UnityEngine;

public class RewardEnemy : BaseEnemy
{
 
    void Start()
    {
		Init();
		// Set after Init, which copied the previous health into healthMax.
		attributes.health = 1000;
		healthMax=1000;
    }


	public override void Init()
    {

		injuredTme = 0;
		hitDamage = Hit;
 		hitDamage +=gameObject.GetComponent<ShowEnemyBlood> ().BeginTween;
		dead = Die;
        dead += DieCommon;
         state = State.walk;
        animation.clip = animation["walk"].clip;
        collider.enabled = true;
        color = render.material.color;
        healthMax = attributes.health;

     }
  
    void Update()
    {
 
    }
  
    public void Move()
    {
    }

	public override  bool Hit(int damage)
	{
		attributes.health -= 10;
		ShowAddGold.Instance.ShowAdd(transform.position, attributes.gold,1);
		if (attributes.health <= 0)
		{
			dead();
			return true;
		}
		SetInjured(0.4f);
		return false;
	}

}
