/*
 * Drives a lightning bullet that damages whatever lies along a fixed-length segment ahead of it.
 * Start marks every enemy listed at that moment for lightning blood. Every eighth frame, Update
 * applies damage inside the segment, then raycasts forward to stretch the beam to the ground and
 * spawn an impact effect.
 */
using UnityEngine;
/// <summary>
/// 闪电枪子弹
/// </summary>
public class LightningBullet : MonoBehaviour {
    private const float bulletSize = 10f;

    private Ray ray;
    private RaycastHit hit;

    public LayerMask detecLayer;
    private Vector3 pEnd;
    private int FrameCount = 0;

    private bool bGround = true;

    // Use this for initialization
    void Start() {
        for (int i = 0; i < ProduceEnemy.enemyArray.Count; ++i) {
            ProduceEnemy.enemyArray[i].bLightningBlood = true;
        }
    }

    // Update is called once per frame
    void Update() {
        // The segment always runs bulletSize, 10 units, forward from the current position.
        pEnd = transform.position + transform.TransformDirection(Vector3.forward).normalized * bulletSize;

        FrameCount++;
        // FrameCount runs 1..7 and then wraps to 0, so the body runs on every eighth Update,
        // starting with the eighth.
        if (FrameCount >= 8)
            FrameCount = 0;
        if (FrameCount % 8 == 0) {
            DamageLightning();
            Detection();
        }
    }

    private void DamageLightning() {
        Vector3 posIndex = Vector3.zero;
        float radius = 0.8f;
        for (int i = 0; i < ProduceEnemy.enemyArray.Count; i++) {
            posIndex = ProduceEnemy.enemyArray[i].transform.position;

            // Each enemy inside the quad of radius 0.8 around the segment takes a flat 100 damage
            // per tick, and each enemy weapon there takes one hit.
            if (MathTool.PointInQuad(posIndex, transform.position, pEnd, radius)
                && ProduceEnemy.enemyArray[i] != null && ProduceEnemy.enemyArray[i].hitDamage != null) {
                ProduceEnemy.enemyArray[i].hitDamage(100);
            }
        }

        for (int i = 0; i < ProduceEnemy.enemyWeapon.Count; i++) {
            posIndex = ProduceEnemy.enemyWeapon[i].transform.position;

            if (MathTool.PointInQuad(posIndex, transform.position, pEnd, radius)) {
                ProduceEnemy.enemyWeapon[i].HitWeapon(1);
            }
        }
    }


    /// <summary>
    /// 子弹发散光线探测
    /// </summary>
    private void Detection() {
        ray.origin = transform.position;
        ray.direction = transform.TransformDirection(Vector3.forward);

        if (Physics.Raycast(ray, out this.hit, 10000f, detecLayer.value)) {
            if (hit.collider.gameObject.tag == "Ground") {
                // Sets the z scale to one tenth of the distance to the ground hit, e.g. 25 units
                // gives 2.5.
                float length = Vector3.Distance(hit.point, ray.origin) / 10.0f;
                transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, length);
                GameObject effect = null;

                effect = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/M82A1_eff03"), hit.point, Quaternion.identity) as GameObject;
                Destroy(effect, 1.0f);
            }
        }
    }
}
