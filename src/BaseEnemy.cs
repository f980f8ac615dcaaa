/*
 * Moves an enemy along a waypoint path and, at the end, runs a timed attack loop, with frozen,
 * shock, hurt and slow effects able to interrupt it. Update dispatches on `state` each frame, but
 * only while the game state is RUN or ReStart. Init builds a rate for each path segment, and Move
 * uses them up as `percent` passes each segment boundary. When `percent` reaches 1, reachEnd
 * switches the enemy to attacking. Damage arrives through the `hitDamage` delegate, and when
 * health runs out the `dead` delegate, DieCommon by default, pays gold and updates task counters.
 * After an interruption, the enemy goes back to walking or attacking according to the name of the
 * current animation clip.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 亡僵基本控制脚本
/// 1.移动
/// 2.攻击
/// 3.被击
/// 4.死亡
/// 5.闪电
/// 6.冻结
/// </summary>

[AddComponentMenu("Zombie/Enemy/Base")]
public class BaseEnemy : MonoBehaviour, DoTask
{
    /// <summary>
    /// Update's switch has no case for attack_long, skill, rampage or Max_, so this class does
    /// nothing for those states.
    /// </summary>
    public enum State
    {
        walk,
        attack,
        attack_long,
        skill,
        rampage,
        idle,
        dizzy,
        frozen,
        die,
        hurt,
        Max_,
    }
    /// <summary>
    /// This flag is static, so it is shared by every enemy. This class only ever sets it to true,
    /// and ShockTime and ZombieInjured read it to send an enemy back into the frozen state.
    /// </summary>
    public static bool isFroze = false;

    /// <summary>
    /// 闪电判断
    /// </summary>
    private  bool is_guide = false; 
    public bool bLightningBlood { get; set; }
    public delegate bool HitDamage(int damage);
	public HitDamage hitDamage;
	public delegate void Dead();
	public Dead dead;
	public Transform head_trans;
	public Color color { get; set; }

	/// <summary>
	/// 当前状态
	/// </summary>
	public State state { get; set; }

    /// <summary>
    /// 到达入口后的目的地
    /// </summary>
    public Transform end { get; set; }

    /// <summary>
    /// 属性
    /// </summary>
    public BaseAttributes attributes { get; set; }

    public Renderer render;

    /// <summary>
    /// These hold absolute Time.time deadlines, not durations. frozenTime is set by Frozen, and the
    /// two injured times are set by SetInjured.
    /// </summary>
    protected float frozenTime = 0;
	protected float injuredTme = 0f;
	protected float injuredTmeMid = 0f;
	
	protected float attackTime = 0f;
	
	//vector
	protected Vector3[] Path;

	/// <summary>
	/// frequency is the fraction of the path covered per second, and percent is the enemy's
	/// position along the path, from 0 to 1.
	/// </summary>
	protected float frequency = 0;
	protected float percent = 0f;

    //全路径的最大血量
    public int healthMax { get; set; }

    /// <summary>
    /// 路径点
    /// </summary>
    public Vector3[] path
    {
        set { Path = value; }
        get { return Path; }
    }

    public string dieSound = "normal_femaledie,8";
	/// <summary>
	/// 眩晕判断
	/// </summary>
	protected bool is_shock = false;
	protected float shock_time = 1.5f;
	protected Vector3 head_pos = new Vector3(0,0,0);
    protected float slowPercent = 1f;

    protected bool isSlow = false;
    protected float slowTime = 0f;

    /// <summary>
    /// 主行走速度
    /// </summary>
    public float mainSpeed
    {
        // Each remaining segment rate is scaled by the ratio of the new speed to the old one. For
        // example, going from speed 2 to 3 multiplies a remaining rate of 0.05 by 1.5, giving
        // 0.075.
        set
        {
            // The remaining waypoint speeds are rescaled too, so the change holds past the next
            // waypoint.
            for (int i = 0; i < segmentFrequency.Count; i++)
                segmentFrequency[i] *= value / attributes.moveSpeed;
            attributes.moveSpeed = value;
            // The current segment's rate becomes the new speed divided by the whole path's length,
            // not the per-segment formula from Init. It keeps that value until Move reaches the
            // next waypoint.
            frequency = value / iTween.PathLength(Path);
        }
        get
        {
            return attributes.moveSpeed;
        }
    }
    void Start()
    {
        Init();
    }

    public virtual void Update()
    {
        // The guide state pauses animation, and is_guide makes sure animation is turned back on
        // once, when the guide ends.
        if (TotalManager.GAMESTATE == GameState.Guide)
        {
            is_guide = true;
            animation.enabled = false;
        }
        else if (is_guide)
        {
            animation.enabled = true;
            is_guide = false;
        }

        //游戏状态为Run或者准备状态
        if (TotalManager.GAMESTATE == GameState.RUN || TotalManager.GAMESTATE == GameState.ReStart)
        {
            animation.enabled = true;
            if (isSlow)
            {
                slowTime -= Time.deltaTime;
                if (slowTime <= 0)
                {
                    SlowEnd();
                }
            }
            switch (state)
			{
                //悬浮状态
                case State.idle:
                    if (is_shock)
                        ShockTime();
                    break;
                //走路状态
                case State.walk:
					Move();
				    break;
                //攻击状态
                case State.attack:
                    Attack();
                    break;
                //奥术爆炸状态
                case State.dizzy:
                    break;
                //冰冻状态
                case State.frozen:
					// When the freeze expires, the enemy resumes attacking or walking according to
					// its current clip. If the clip is neither of those, it stays frozen with its
					// color restored and is checked again every frame.
					if (Time.time >= frozenTime)
					{
						render.material.color = color;//与animation中的第一帧颜色相同
                        if (animation.clip.name == "attack")
                        {
                            animation.CrossFade("attack");
                            state = State.attack;
                        }
                        else if (animation.clip.name == "walk")
                        {
							animation.CrossFade("walk");
							state = State.walk;
						}
					}
				    break;
                //死亡状态
                case State.die:
					Die();
				    break;
                case State.hurt:
					ZombieInjured();
					break;
            }
        }
        else
        {
            animation.enabled = false;    
        }
    }

	/// <summary>
	/// This rebinds hitDamage to Hit plus the blood-bar tween and snaps the enemy onto the end
	/// transform. Setting percent to 1 and the state to attack stops Move from being called again.
	/// </summary>
	protected virtual void reachEnd()
	{
        hitDamage = Hit;
        hitDamage += GetComponent<ShowEnemyBlood>().BeginTween;
        transform.position = end.position;
		transform.rotation = end.rotation;

        animation.clip = animation["attack"].clip;
        animation.CrossFade("attack");
		percent = 1f;
		// A frozen enemy keeps its frozen state. Because the clip has already been set to attack,
		// the frozen case in Update later resumes it as an attacker.
		if(state != State.frozen)
		{
			state = State.attack;
			attackTime = 0f;
		}
		else
		{
			animation.Stop();
		}
	}
    /// <summary>
    /// Dead enemies are not recolored or stopped, but the shared flag is still set. The freeze
    /// length comes from the GameData value "frost_time".
    /// </summary>
    public virtual void Frozen()
    {
        isFroze = true;
        if (state != State.die)
        {
            render.material.color = Color.cyan;
            frozenTime = Time.time + GameData.GetFloat("frost_time");

            state = State.frozen;
            animation.Stop();
        }
    }
	/// <summary>
	/// This returns true when the hit kills the enemy, or when health was already zero or below.
	/// `dead` is invoked only on the hit that crosses from positive health to zero or below.
	/// </summary>
	public bool Damage(int damage)
	{
		if (attributes.health > 0)
		{
			attributes.health -= damage;

			//判断僵尸是否需要死亡
			if (attributes.health <= 0)
			{
                collider.enabled = false;

				dead();
                return true;
			}
            return false;
        }
        return true;
    }
	/// <summary>
	/// 击中伤害
	/// </summary>
	/// <returns><c>true</c>, if damage was shotted, <c>false</c> otherwise.</returns>
	public virtual bool Hit(int damage)
	{
        return Damage(damage);
	}
	/// <summary>
	/// 眩晕
	/// </summary>
	public virtual void OnShock()
	{
		// The is_shock guard means a second shock does not extend the first one. The Update idle
		// case keeps calling ShockTime until the 1.5-second deadline passes.
		if (!is_shock)
		{
            head_pos = head_trans.position;
			shock_time = Time.time + 1.5f;
			state = State.idle;
			animation.CrossFade("idle");
			Shock.instance.CreateShock(head_pos, 1.5f);
			is_shock = true;
		}
	}
	public virtual void ShockTime()
	{
		// If a freeze has happened anywhere, the shock ends in the frozen state, and that state
		// then waits on the frozenTime set by Frozen.
		if(isFroze)
		{
			render.material.color = Color.cyan;
			state = State.frozen;
			is_shock = false;
		}

		if(Time.time >= shock_time)
		{
			is_shock = false;
			render.material.color = color;
			if(animation.clip.name == "attack")
			{
				animation.CrossFade("attack");
				state = State.attack;
			}
			else if(animation.clip.name == "walk")
			{
				animation.CrossFade("walk");
				state = State.walk;
			}
		}
	}
	/// <summary>
	/// Update calls this every frame while the state is die. The base version removes the enemy
	/// from enemyArray and passes the object to ManagerPool.Destroy right away.
	/// </summary>
	public virtual void Die()
	{
		ProduceEnemy.enemyArray.Remove(this);
		ManagerPool.Destroy(gameObject);
    }

    public virtual void DieCommon()
    {
	
		// Clearing hitDamage removes both Hit and the blood-bar tween. doTask(0) counts the kill
		// for the generic daily kill task.
		hitDamage = null;
        state = State.die;
        if (animation["die"] != null)
        {
            animation.CrossFade("die");
        }
		collider.enabled = false;
        doTask(0);
        if (is_shock)
        {
            Shock.instance.Disappear(head_pos);
        }
        // The BufferEnemy counter stops rising once it reaches UIRage.MaxBufferEnemy.
        if (GameData.GetInt("BufferEnemy") < UIRage.MaxBufferEnemy)
        {
            GameData.SetInt("BufferEnemy", GameData.GetInt("BufferEnemy") + 1);
        } 

        // For example, with attributes.gold 10 and Buffer3 1.5, the base gold is 15. An
        // EnchantingDoubleGold whose damage is 2 gives a factor of 2, so 30 is added. ShowAdd
        // receives 15 and 2 separately.
        int goldFactor = 1;

        if (GetComponent<EnchantingDoubleGold>() != null)
        {
            goldFactor = (int)GetComponent<EnchantingDoubleGold>().enchanting.damage;
        }
        int gold = (int)(attributes.gold * GameData.GetFloat("Buffer3"));
        GameData.SetInt("gold", GameData.GetInt("gold") + (gold * goldFactor));
        ShowAddGold.Instance.ShowAdd(transform.position, gold,goldFactor);

        TotalManager.zombieCoin += gold * goldFactor;
        TotalManager.zombieDieCount++;

        //通过Doublehit总击杀数　用来记数
        TowerControl.num_doublehit++;

    }

	/// <summary>
	/// 攻击
	/// </summary>
	public virtual void Attack()
	{
        render.material.color = color;
        attackTime += Time.deltaTime;
		// Init sets the attack speed so that one clip takes 2 seconds. The first hit lands at 1
		// second, attackTime drops to -1, and the next hit lands at 3 seconds. A slowed enemy uses
		// a 4-second cycle.
		if(attackTime >= animation["attack"].length / animation["attack"].speed * 0.5f)
		{
            // When DefenseHit returns a nonzero value, that amount is dealt back to this enemy
            // through hitDamage.
            int reflected = Defense.instanse.DefenseHit(attributes.damage);
            if (reflected != 0)
            {
                hitDamage(reflected);
            }
			attackTime -= animation["attack"].length / animation["attack"].speed;
		}
	}
	/// <summary>
	/// 移动
	/// </summary>
	public virtual void Move()
	{
		// Speeds are changed at each waypoint boundary, so every segment takes the same share of
		// time no matter how long it is; a slowed enemy takes half the new speed.
		if(segmentStart.Count > 0 && percent >= segmentStart[0])
		{
			frequency = isSlow ? segmentFrequency[0] / 2 : segmentFrequency[0];
            segmentFrequency.RemoveAt(0);
            segmentStart.RemoveAt(0);
        }

	    // MoveTowards clamps at exactly 1, so the equality check below can succeed.
	    percent = Mathf.MoveTowards(percent, 1, frequency * Time.deltaTime);
        Vector3 pos = iTween.PointOnPath(Path, percent);
        transform.LookAt(pos);
        transform.position = pos;
		if(percent == 1 && !IsInvoking("Attack"))
		{
			reachEnd();
		}
	}
    /// <summary>
    /// These hold the rates and start fractions of the segments not yet reached. Each list loses
    /// its first entry as Move passes that boundary.
    /// </summary>
    List<float> segmentFrequency = new List<float>();
    List<float> segmentStart = new List<float>();
	public virtual void Init()
    {
        segmentFrequency.Clear();
        segmentStart.Clear();
        // For example, three points 10 and 20 units apart, at speed 2, give rates 2/10/2 = 0.1 and
        // 2/20/2 = 0.05, with starts 0 and 0.5. The first half of `percent` takes 5 seconds, which
        // matches 10 units at speed 2.
        for (int i = 0; i < Path.Length - 1; i++)
        {
            segmentFrequency.Add(attributes.moveSpeed / Vector3.Distance(Path[i], Path[i+1]) / (Path.Length - 1));
            segmentStart.Add((float)i / (float)(Path.Length - 1));
        }
        bLightningBlood = false;
        // Path must have at least two points here, or reading entry 0 throws. The first segment's
        // rate is taken now and removed from the lists.
        frequency = segmentFrequency[0];
        segmentFrequency.RemoveAt(0);
        segmentStart.RemoveAt(0);

		injuredTme = 0f;
		injuredTmeMid = 0f;
        hitDamage = Hit;
        hitDamage += GetComponent<ShowEnemyBlood>().BeginTween;
		dead = DieCommon;
        state = State.walk;
		animation.clip = animation["walk"].clip;
        collider.enabled = true;

        color = render.material.color;

        healthMax = attributes.health;

        // This makes one attack clip last length / speed = 2 seconds, and Attack's timing builds
        // on that.
        animation["attack"].speed = animation["attack"].length / 2f;
    }
	void MoveToPosition()
	{
	}
	/// <summary>
	/// excel,每日任务计数
	/// </summary>
	/// <param name="n">N.</param>
	public void doTask(int n)
	{
        // Every call adds to the daily kill counter at index n. Only n == 0 also updates the
        // lucky-enemy count and the military milestone flags.
        GameData.SetInt(TaskData.Instance().DialyKill[n] , GameData.GetInt(TaskData.Instance().DialyKill[n]) + 1);
	
	if (n == 0)
	{
        if (GameData.GetInt("LuckyEnemy") < TowerControl.Max_LuckyEnemy)
        {
            GameData.SetInt("LuckyEnemy", GameData.GetInt("LuckyEnemy") + 1);
	    }
		//军队任务=triggerType 27的任务
		if(TowerControl.is_doublehit)
		{
			// Each flag is set once, and only while double-hit mode is on. DieCommon raises
			// num_doublehit only after this runs.
			if(TowerControl.num_doublehit >= 10 && GameData.GetInt("Military_02") == 0)	{GameData.SetInt("Military_02",1);}
			if(TowerControl.num_doublehit >= 100 && GameData.GetInt("Military_03") == 0)	{GameData.SetInt("Military_03",1);}
			if(TowerControl.num_doublehit >= 200 && GameData.GetInt("Military_04") == 0)	{GameData.SetInt("Military_04",1);}			
		}
		
		//killEnemyAll累积击杀数
		int killTotal = GameData.GetInt("Kill_EnemyMax") + 1;
        GameData.SetInt("Kill_EnemyMax", killTotal);
	{
		// These checks use equality on the running total, so each flag is set only on the kill
		// that lands exactly on its count.
		if(killTotal == 100 && GameData.GetInt("Military_26") == 0) 	{GameData.SetInt("Military_26",1);}
		if(killTotal == 500 && GameData.GetInt("Military_27") == 0)	{GameData.SetInt("Military_27",1);}
		if(killTotal == 1000 && GameData.GetInt("Military_28") == 0)	{GameData.SetInt("Military_28",1);}
		if(killTotal == 3000 && GameData.GetInt("Military_29") == 0) {GameData.SetInt("Military_29",1);}
		if(killTotal == 10000 && GameData.GetInt("Military_30") == 0){GameData.SetInt("Military_30",1);}	
	}
	
	}
	}

    /// <summary>
    /// For example, SetInjured(2) at time 10 shows yellow until 11 and red until 12, and then
    /// ZombieInjured resumes the enemy.
    /// </summary>
    public void SetInjured(float injuredTime)
    {
        render.material.color = Color.yellow;
        injuredTme = Time.time + injuredTime;
        injuredTmeMid = Time.time + 0.5f * injuredTime;
        state = State.hurt;
        // A hurt clip that is already playing is stopped first, so the cross-fade starts it again.
        // Without a hurt clip, animation simply stops.
        if (animation.IsPlaying("hurt"))
        {
            animation.Stop();
        }
        if (animation["hurt"] != null)
        {
            animation.CrossFade("hurt");
        }else
            animation.Stop();
    }
	
	public void ZombieInjured()
	{
		if(Time.time >= injuredTmeMid)
		{
			render.material.color = Color.red;
		}
		if(Time.time >= injuredTme)
		{
			// A hurt that ends also cancels any pending shock. Freezing takes priority over
			// resuming.
			is_shock = false;
			render.material.color = color;
            if (isFroze)
            {
                render.material.color = Color.cyan;
                state = State.frozen;
            }
            else if (animation.clip.name == "attack")
			{
				animation.CrossFade("attack");
				state = State.attack;
			}
			else if(animation.clip.name == "walk")
			{
				animation.CrossFade("walk");
				state = State.walk;
			}
		}
	}
    /// <summary>
    /// Durations add up, so Slow(2) followed by Slow(3) lasts 5 seconds. Speeds are halved only
    /// once, and Update counts slowTime down to SlowEnd.
    /// </summary>
    public virtual void Slow(float _time)
    {
        slowTime += _time;

        if (!isSlow)
        {
            isSlow = true;
            frequency /= 2;
            animation["walk"].speed /= 2;
            animation["attack"].speed /= 2;
        }
    }
    public void SlowEnd()
    {
        isSlow = false;
        // Doubles the current frequency back; a waypoint crossed during the slow set it at half
        // speed.
        frequency = frequency * 2; ;
        animation["walk"].speed *= 2;
        animation["attack"].speed *= 2;
    }

    public virtual void DieSound()
    {
        // dieSound has the form "name,count". The number chosen runs from 1 to count, so
        // "normal_femaledie,8" plays one of normal_femaledie1 through normal_femaledie8.
        string[] parts = dieSound.Split(',');

        int number = Random.Range(0, int.Parse(parts[1])) + 1;

        string clipName = parts[0] + number.ToString();

        AudioClip clip = ProduceEnemy.instance.dieSoundAssets.Load(clipName, typeof(AudioClip)) as AudioClip;

        Debug.Log(clipName + "  ,  " + clip.name);

        NGUITools.PlaySound(clip);
    }
}
