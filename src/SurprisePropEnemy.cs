/*
 * 2014年5月23日16:25:21
 * 惊喜道具的分类1：PickUpProp:点击敌人的时候追踪鼠标移动的道具（武器、生命值）
 * 2：SurprisePropEnemy:怪物会降分类
 *  2.1：会随机触发武器爆炸：小范围、大范围
 *  2.2：加生命值
 *  2.3:冰：进去一段时间过后武器属性变成减速
*/
using UnityEngine;

public class SurprisePropEnemy : BaseEnemy {

    //一开始是隐显的，
    public SurpriseSimple surprise;

    //敌人存在的时间，如果这段时间敌人非常活跃，就说明离战争的告捷不远了！！
    public float disAppearTime = 5;

    float deadTime;

    public GameObject boomEffect;

    /// <summary>
    /// 行走并闪烁，存在时间耗尽后消失
    /// </summary>
    public override void Attack()
    {
        animation.CrossFade("walk");
        // Counts down at twice real time, so the default 5 runs out after 2.5 seconds.
        disAppearTime -= Time.deltaTime * 2;
        if (disAppearTime <= 0)
        {
            // Calls the base Die, not this override, so an enemy that times out drops no prop.
            base.Die();
        }
        Color fade = render.material.color;
        // Alpha is the fractional part of the countdown, e.g. 4.3 gives 0.3; it falls from 1 to 0
        // every half second, making the enemy blink.
        fade.a = Mathf.Abs(disAppearTime - (int)disAppearTime);
        render.material.color = fade;
    }

    /// <summary>
    /// 怪物死后道具做线性变换
    /// </summary>
    public override void Die()
    {
        Debug.Log(surprise.type);
        //1：先获取怪物的位置
        Vector3 start = MainCameraToNGUICamera(transform.position);
        // The type string picks the drop; any other string drops nothing, but the enemy still dies
        // below.
        switch (surprise.type)
        {
            case "Weapon":
                //3：创建对象
                boomEffect = Instantiate(boomEffect) as GameObject;
                // Placed at the enemy's position mapped into NGUI space, 0.01 less in z, then
                // flies to the gun sprite.
                boomEffect.transform.position = start-new Vector3(0,0,0.01f);
                //4：移动对象
                PickUpProp effect = boomEffect.AddComponent<PickUpProp>();
                effect.method = "PickProp";
                effect.surprise = surprise;
                effect.speed = 2.4f;
                effect.endPos = TotalManager.instance.gunSpr.transform.position;
                break;
            case "Health":
                boomEffect = Instantiate(boomEffect, transform.position, Quaternion.identity) as GameObject;
                PickUpProp effectHealth = boomEffect.AddComponent<PickUpProp>();
                effectHealth.method = "PlusHealth";
                effectHealth.surprise = surprise;
                effectHealth.speed = 5;
                // Subtracting (0, -0.5, 0.55) lifts the target 0.5 above the tower and moves it
                // 0.55 back in z.
                effectHealth.endPos = TotalManager.instance.towerPosition.position - new Vector3(0, -0.5f, 0.55f);
                break;
            case "Gastank":
                boomEffect = Instantiate(boomEffect, transform.position, Quaternion.identity) as GameObject;
                // The blast effect lasts four seconds, and enemies within 2 units take damage.
                Destroy(boomEffect,4);
                Gastank(transform.position);
                break;
            case "Slow":
                boomEffect = Instantiate(boomEffect, transform.position, Quaternion.identity) as GameObject;
                Destroy(boomEffect,2);
                SlowSurprise();
                break;
        }
        base.Die();
    }

    //敌人的position不能直接转为NGUI的position 2014年5月23日16:49:08
    public static Vector3 MainCameraToNGUICamera(Vector3 position)
    {
        // World position to screen point; z is zeroed before the NGUI camera maps it back to world
        // space.
        Vector3 p = Camera.mainCamera.WorldToScreenPoint(position);
        p.z = 0;
        Vector3 end = UICamera.currentCamera.ScreenToWorldPoint(p);
        Debug.Log(end);
        return end;
    }

    /// <summary>
    /// 加生命值
    /// </summary>
    public static void SurprisrLife()
    {
        //加血，但是加的血也不能超过上限
        if (Defense.instanse.health < Defense.instanse.healthMax)
        {
            // Adds 15 and clamps to healthMax, e.g. 95 of 100 becomes 110, then 100.
            Defense.instanse.health += 15;
            if (Defense.instanse.health > Defense.instanse.healthMax)
            {
                Defense.instanse.health = Defense.instanse.healthMax;
            }
        }
    }

    //放慢所有敌人的行走速度
    public static void SlowSurprise()
    {
        foreach (BaseEnemy enemy in ProduceEnemy.enemyArray)
        {
            // Entries in the enemy array may be null and are skipped.
            if (enemy != null)
            {
                enemy.Slow(5);
            }
        }
    }

    //燃气罐爆炸释放大范围的伤害
    public void Gastank(Vector3 boomPoint)
    {
        foreach (BaseEnemy enemy in ProduceEnemy.enemyArray)
        {
            float distance = Vector3.Distance(boomPoint, enemy.transform.position);
            if (distance <= 2.0f && enemy.hitDamage!= null)
            {
                // Damage is twice this enemy's healthMax, and only enemies with a hitDamage
                // handler take it.
                enemy.hitDamage(healthMax * 2);
            }
        }
    }
}
