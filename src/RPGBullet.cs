/*
 * Detects the impact of a rocket-style bullet each frame and deals area damage on a hit.
 * LateUpdate casts a ray along BaseBullet's moveDirection from its previous position, over the
 * distance moved since the last check. Hitting a Zombie- or Ground-tagged collider plays an
 * explosion, moves the bullet to the hit point and calls DamageRPG. DamageRPG damages everything
 * in range and destroys the bullet.
 */
using UnityEngine;

public class RPGBullet : MonoBehaviour {
    private Ray ray;
    private RaycastHit hit;
    private BaseBullet bullet;

    private bool isBoom;
    private Transform thisTransform;		//子弹位置

    public LayerMask detecLayer;
    public float DamageRangeRPG = 5.0f;

    // Use this for initialization
    void Start()
    {
        thisTransform = transform;
        bullet = GetComponent<BaseBullet>();
    }

    void LateUpdate() {
        Detection();
    }

    /// <summary>
    /// 光线探测
    /// </summary>
    private void Detection() {
        ray.origin = bullet.prePosition;
        ray.direction = bullet.moveDirection;

        // Casting over the distance travelled, at least 0.1, lets a fast bullet hit colliders it
        // would otherwise skip between frames.
        float length = (thisTransform.position - bullet.prePosition).magnitude;
        if (length < 0.1f)
            length = 0.1f;

        if (Physics.Raycast(ray.origin, ray.direction, out hit, length, detecLayer.value)) {
            if (hit.collider.gameObject.tag == "Zombie" || hit.collider.gameObject.tag == "Ground") {
                GameObject effect=null;
                if(bullet.weaponID==7) {
                    // Unparenting a child removes it from childCount, so index 0 always names the
                    // next child and the loop ends when none remain. Each detached child stops
                    // emitting and is destroyed after a second.
                    for(int i=0;i!=thisTransform.childCount;) {
                        Destroy(thisTransform.GetChild(i).gameObject,1.0f);
                        Debug.Log(thisTransform.childCount);
                        thisTransform.GetChild(i).GetComponent<ParticleSystem>().emissionRate=0f;
                        thisTransform.GetChild(i).parent=null;
                    }
                    NGUITools.PlaySound(Resources.Load("Audio/Sound/longtoupao") as AudioClip);
                     effect = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/yearWeaponEffect03"), hit.point,
                                        Quaternion.identity) as GameObject;
                }
                else {
                    NGUITools.PlaySound(Resources.Load("Audio/Sound/RPGBoom") as AudioClip);
                     effect = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/RPG_eff03"), hit.point,
                                        Quaternion.identity) as GameObject;
                }
                
                Destroy(effect, 1.0f);
                isBoom = true;
                thisTransform.position = hit.point;
                DamageRPG();
            }
        }
        // Storing the position after the check makes the next frame's ray start where this one
        // ended.
        bullet.prePosition = thisTransform.position;
    }

    private void DamageRPG() {
        for (int i = 0; i < ProduceEnemy.enemyArray.Count; i++) {
            Vector3 posBullet = thisTransform.position;
            Vector3 posEnemy = ProduceEnemy.enemyArray[i].transform.position;
            float dis = Vector3.Distance(posBullet, posEnemy);

            // Enemies within DamageRangeRPG, 5 by default, take the bullet's damage, doubled on
            // crit: 40 becomes 80.
            if (dis <= DamageRangeRPG && ProduceEnemy.enemyArray[i].hitDamage != null) {
                if (bullet.isCrit) {
                    ProduceEnemy.enemyArray[i].hitDamage(2 * bullet.damage);
                } else {
                    ProduceEnemy.enemyArray[i].hitDamage(bullet.damage);
                }
            }
        }

        for (int i = 0; i < ProduceEnemy.enemyWeapon.Count; i++) {
            Vector3 posBullet = transform.position;
            Vector3 posEnemy = ProduceEnemy.enemyWeapon[i].transform.position;
            float dis = Vector3.Distance(posBullet, posEnemy);

            // Enemy weapons within the same radius take a single hit each.
            if (dis <= DamageRangeRPG) {
                ProduceEnemy.enemyWeapon[i].HitWeapon(1);
            }
        }

        Destroy(this.gameObject);
    }
}
