using UnityEngine;

/// <summary>
/// Grenade that flies straight at the base at constant speed and damages it on arrival.
/// </summary>
public class ShooterBomb : MonoBehaviour {

    /// <summary>
    /// 手雷的速度
    /// </summary>
    Vector3 speed;
    /// <summary>
    /// 伤害
    /// </summary>
    public int damage { get; set; }
	// Use this for initialization
	void Start () {
        // Not normalized, so the flight always takes about one second whatever the distance.
        speed = TotalManager.instance.towerPosition.position - transform.position;//设置手雷速度的方向
        transform.rotation = Quaternion.FromToRotation(Vector3.forward, speed);
	}
	
	// Update is called once per frame
	void Update () {
        // Movement freezes while the game is not running.
        if (TotalManager.GAMESTATE == GameState.RUN)
        {
            transform.position += speed * Time.deltaTime;
            //如果手雷到达距离大本1米以内的时候，手雷销毁，大本血量下降
            if (Vector3.Distance(transform.position, TotalManager.instance.towerPosition.position) < 1f)
            {
                Defense.instanse.DefenseHit(damage);
                Destroy(this.gameObject);
            }
        }
	}
}
