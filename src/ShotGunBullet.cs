/*
 * Runs a shotgun blast made of a parent bullet and several child BaseBullets. SetChild copies the
 * parent's stats into each child and zeroes the parent's speed. Update counts down the children's
 * destroyTime. When it runs out, Update applies one sector-shaped damage pass from the tower's
 * fire point through the outer children, spawns effects, removes the children's BaseBullet
 * components and destroys this object.
 */
using UnityEngine;

public class ShotGunBullet : MonoBehaviour {
    public BaseBullet[] childBaseBullet;
    public Vector3 firePoint;
    Vector3 leftPos = Vector3.zero;
    Vector3 rightPos = Vector3.zero;


    // Use this for initialization
    void Start() {
            firePoint = GameObject.Find("TowerPosition").transform.position;
        
    }

    // Update is called once per frame
    void Update() {
        // Only child 0's timer is tested, which works because SetChild gives every child the same
        // destroyTime.
        if (childBaseBullet[0].destroyTime > 0.0f) {
            for (int i = 0; i < childBaseBullet.Length; i++) {
                childBaseBullet[i].destroyTime -= Time.deltaTime;
            }
            return;
        }

        DamageShotGun();

        for (int i = 0; i < childBaseBullet.Length; i++) {
            GameObject effect = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/shot234"), childBaseBullet[i].transform.position,
                                                    Quaternion.identity) as GameObject;
            Destroy(effect, 0.5f);

            // This destroys the BaseBullet component, not its GameObject.
            Destroy(childBaseBullet[i]);
        }

        Destroy(gameObject);
    }

    public void SetChild() {
        BaseBullet parentScript = GetComponent<BaseBullet>();
        for (int i = 0; i < childBaseBullet.Length; i++) {
            childBaseBullet[i].moveDirection = childBaseBullet[i].gameObject.transform.forward;
            childBaseBullet[i].damage = parentScript.damage;
            childBaseBullet[i].isCrit = parentScript.isCrit;
            childBaseBullet[i].isDizzy = parentScript.isDizzy;
            childBaseBullet[i].isStrike = true;
            childBaseBullet[i].speed = parentScript.speed;
            childBaseBullet[i].weaponTypeIndex = parentScript.weaponTypeIndex;
            childBaseBullet[i].destroyTime = parentScript.destroyTime;
        }
        parentScript.speed = 0.0f;
    }
    
    /// <summary>
    /// 霰弹枪伤害
    /// </summary>
    private void DamageShotGun() {
        Vector3 posEnemy = Vector3.zero;
        float radius = 0f;

        // v1 and v2 run from the fire point to child 1 and child 0 in the XZ plane, and v3 and v4
        // turn them a quarter turn in opposite directions. If both run along +z, v3 is (-1, 0) and
        // v4 is (1, 0), so leftPos lies 1.2 units toward -x of child 1 and rightPos 1.2 toward +x
        // of child 0, widening the sector.
        Vector2 v1 = new Vector2(childBaseBullet[1].transform.position.x - firePoint.x, childBaseBullet[1].transform.position.z - firePoint.z);
        Vector2 v2 = new Vector2(childBaseBullet[0].transform.position.x - firePoint.x, childBaseBullet[0].transform.position.z - firePoint.z);
        Vector2 v3 = new Vector2(-v1.normalized.y, v1.normalized.x);
        Vector2 v4 = new Vector2(v2.normalized.y, -v2.normalized.x);

        leftPos = childBaseBullet[1].transform.position + new Vector3(1.2f * v3.x, 0.0f, 1.2f * v3.y);
        rightPos = childBaseBullet[0].transform.position + new Vector3(1.2f * v4.x, 0.0f, 1.2f * v4.y);

        for (int i = 0; i < ProduceEnemy.enemyArray.Count; i++) {
            posEnemy = ProduceEnemy.enemyArray[i].transform.position;

            // The radius reaches 1 unit past child 2. Enemy weapons use 0.5 and the unwidened
            // child positions instead.
            radius = 1.0f + Vector3.Distance(childBaseBullet[2].transform.position, firePoint);
            if (MathTool.PointInSector(posEnemy, firePoint, leftPos, rightPos, radius)
                && ProduceEnemy.enemyArray[i].hitDamage != null) {
                // With isDizzy set, each enemy in the sector is stunned before it takes child 0's
                // damage. A blood effect spawns at the enemy's XZ position, at this object's
                // height.
                if (GetComponent<BaseBullet>().isDizzy) {
                    ProduceEnemy.enemyArray[i].OnShock();
                }
                ProduceEnemy.enemyArray[i].hitDamage(childBaseBullet[0].damage);
                Vector3 pos = new Vector3(ProduceEnemy.enemyArray[i].transform.position.x,transform.position.y,ProduceEnemy.enemyArray[i].transform.position.z);
                Instantiate(Resources.Load("Prefabs_Effect/Blood"), pos, Quaternion.identity);
            }

        }

        for (int i = 0; i < ProduceEnemy.enemyWeapon.Count; i++) {
            posEnemy = ProduceEnemy.enemyWeapon[i].transform.position;

            radius = 0.5f + Vector3.Distance(childBaseBullet[2].transform.position, firePoint);
            if (MathTool.PointInSector(posEnemy, firePoint, childBaseBullet[1].transform.position, childBaseBullet[0].transform.position, radius)) {
                ProduceEnemy.enemyWeapon[i].HitWeapon(1);
            }
        }
    }
}
