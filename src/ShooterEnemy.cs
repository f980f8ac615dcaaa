/*
 * Enemy that walks its path and, on reaching the start of the last path segment, turns to the
 * tower and loops its attack animation. While attacking, each loop of the clip spawns one grenade
 * at hand with a ShooterBomb carrying attributes.damage. is_attack keeps it to one throw per loop
 * and is cleared when the clip time is rewound.
 */
using UnityEngine;

public class ShooterEnemy : BaseEnemy
{

    /// <summary>
    /// 要实例化的手雷化身
    /// </summary>
    public GameObject grenade;
    /// <summary>
    /// 实例化的位置
    /// </summary>
    public Transform hand;

    /// <summary>
    /// 判断是否扔了手雷
    /// </summary>
    bool isThrow = false;
    /// <summary>
    /// 记录攻击时间
    /// </summary>
    float time = 0;

    float end_p;

    bool is_attack;

    void Start()
    {
        Init();
        animation["hurt"].speed = 0.25F;
        // Path fraction where the last segment starts, e.g. 5 path points give 3/4 = 0.75.
        end_p = ((float)path.Length - 2) / ((float)path.Length - 1);
    }

    public override void Attack()
    {
        time += Time.deltaTime;
        // Throws at 37% of the clip, e.g. 0.74s into a 2s clip, once per loop.
        if (!is_attack && animation["attack"].time >= 0.37f * animation["attack"].length)
        {
            GameObject bomb = Instantiate(grenade, hand.position, hand.rotation) as GameObject;
            bomb.AddComponent<ShooterBomb>();
            bomb.GetComponent<ShooterBomb>().damage = attributes.damage;
            is_attack = true;
        }
        if (animation["attack"].time >= animation["attack"].length)
        {
            // Rewinding the clip by hand and clearing the flag lets the next loop throw again.
            animation["attack"].time = 0;
            is_attack = false;
        }
    }

    public override void Move()
    {
        base.Move();

        //添加了判断是否存在的条件2014年4月9日12:14:19
        if (percent >= end_p && grenade != null)
        {
            state = State.attack;
            animation["attack"].wrapMode = WrapMode.Loop;
            animation.clip = animation["attack"].clip;
            transform.LookAt(TotalManager.instance.towerPosition);
            animation.CrossFade("attack");
            grenade.SetActive(true);
            
        }

    }

    public override void Die()
    {
        base.Die();
    }

}
