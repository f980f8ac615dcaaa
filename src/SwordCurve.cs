/*
 * Thrown weapon that flies for two seconds along a three-point iTween path from its spawn point to
 * 0.5 above the tower, bending left or right. It registers in ProduceEnemy.enemyWeapon in Start
 * and leaves it in OnDestroy. When the flight time is up, DefenseHit damages the tower and
 * destroys the weapon; HitWeapon destroys it early and plays the disappear effect. Both destroy
 * paths detach the particle emitters so their trails fade out over 1.5s. Update enables the
 * collider after 0.6s, spins or faces the flight direction, and pauses the tween while the game is
 * not running.
 */
using UnityEngine;

public class SwordCurve : MonoBehaviour
{

    //2013年11月10日16:16:09添加的曲线变量和方法
    public Vector3 startPos { get; set; } //敌人的实际位置
    public Vector3 endPos { get; set; } //目标的位置
    public Vector3 prePos;  //敌人前一刻的位置
    public enum Type { Left, Right, Max }   //枚举类型，包括左转、右转
    public Type type = Type.Max;    //默认为Max，开始时随机选择左转或右转
	/// <summary>
	/// 武器消失的特效
	/// </summary>
	protected GameObject disappearEffect;

    public float rotateSpeed = 20;//自转的速度，就是和前一帧的位置比较一下，然后展示出他的方向

    //2014年1月9日20:30:52增加武器的伤害
    //只有防御塔，所以攻击武器
    public int damage { get; set; }

    float time = 0;

    // Use this for initialization
    void Start()
    {
        //read wea effect
		disappearEffect = Resources.Load("Prefabs_Effect/WeaponDisappear") as GameObject;

        //将脚本添加到敌人的武器列表
        ProduceEnemy.enemyWeapon.Add(this);
        if (type == Type.Max)
            type = (Type)Random.Range(0, 2);
        startPos = transform.position;//开始位置，迭代中的第一点
        endPos = TotalManager.instance.towerPosition.position + new Vector3(0, 0.5f, 0);//最终到达的位置，迭代中的中心点
        // Horizontal direction perpendicular to the flight; e.g. start (0,0,0) and end (0,0.5,10)
        // give (-1,0,0).
        Vector3 sideDir = Vector3.Cross(endPos - startPos, Vector3.up).normalized;
        //中间控制点
        Vector3 middlePos = new Vector3(0, 0, 0);//迭代中的中间点
        switch (type)
        {
            case Type.Left:
                // In that example the Left control point is (0,0.25,5) + (-2,0,0) = (-2,0.25,5).
                middlePos = (endPos + startPos) / 2 + sideDir * 2;
                break;
            case Type.Right:
                middlePos = (endPos + startPos) / 2 - sideDir * 2;
                break;
        }

        //iTween核心语句
        Vector3[] path = new Vector3[3];
        path[0] = startPos;
        path[1] = middlePos;
        path[2] = endPos;
        iTween.MoveTo(gameObject, iTween.Hash("path", path,
                                          "time", 2f,
                                          "easetype", iTween.EaseType.easeInQuad));
        // Same 2s as the tween time, so the tower takes its hit when the path ends.
        Invoke("DefenseHit", 2f);
    }

    public void HitWeapon(int damage)
    {
        ParticleEmitter[] tParEmiters = GetComponentsInChildren<ParticleEmitter>();
        foreach (ParticleEmitter emiter in tParEmiters)
        {
            //原来写的那三句话是配套使用的，不能机械地复制 
            emiter.transform.parent = null;
            emiter.emit = false;
            Destroy(emiter.gameObject, 1.5f);
        }
        Destroy(gameObject);
		//消失位置播放特效
		GameObject effect = Instantiate(disappearEffect,transform.position,transform.rotation) as GameObject;
		Destroy(effect,1.5f);
    }
    //武器消失的时候将他的脚本清除掉
    void OnDestroy()
    {
        ProduceEnemy.enemyWeapon.Remove(this);
    }
    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        if (time >= 0.6f)
        {
            // The collider turns on only after 0.6s of flight and is then set again each frame.
            collider.enabled = true;
        }
        Vector3 newDir = transform.position - prePos;
        // Dropping y keeps the facing horizontal.
        newDir = new Vector3(newDir.x, 0, newDir.z);
        if (rotateSpeed == 0)   //如果自转速度为0的话，自转的时候就显示迭代中的朝向
        {
            transform.rotation = Quaternion.FromToRotation(Vector3.forward, newDir);
        }
        else  //反之，按自转速度旋转
        {
            transform.RotateAroundLocal(transform.up, rotateSpeed * Time.deltaTime);
        }
        prePos = transform.position;//将改变后的位置的也作为保留，一开始保留的是迭代开始时候的位置

        //暂停武器的运行
        if(TotalManager.GAMESTATE != GameState.RUN)
        {
            // Pausing every frame the game is not in RUN freezes the flight in place.
            iTween.Pause(gameObject);
        }
        else
        {
            iTween.Resume(gameObject);
        }
    }

    public void DefenseHit()
    {
        // Damage comes from whoever set damage before the flight ended; if it was never set, it is
        // 0.
        Defense.instanse.DefenseHit(damage);
        ParticleEmitter[] tParEmiters = GetComponentsInChildren<ParticleEmitter>();
        foreach (ParticleEmitter emiter in tParEmiters)
        {
            //原来写的那三句话是配套使用的，不能机械地复制 
            emiter.transform.parent = null;
            emiter.emit = false;
            Destroy(emiter.gameObject, 1.5f);
        }
        Destroy(gameObject);
    }
}
