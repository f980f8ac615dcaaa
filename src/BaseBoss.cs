using Data;
using System;
using System.Collections.Generic;
using UnityEngine;
public class BaseBoss : BaseEnemy
{
    public enum BossSkill
    {
        Skill_None,
        SKill_One,
        Skill_Two,
        Skill_Three,
        Skill_Four,
        Skill_Max
    }

    public enum SkillState
    {
        Skill_Ready,
        Skill_Release,
        Skill_Loop,
        Skill_End,
        Skill_Max
    }

    public Transform swordPos;
    public GameObject longAttack;
    public GameObject defense;
    public GameObject[] skill;
    public Transform skillPosition;
    public GameObject rampageEffect;
    public GameObject weakEffect;
    protected ProduceBoss bossManager;

    protected bool isAttack;
    protected bool isReleaseSkill;
    protected BaseBoss.SkillState skillState = BaseBoss.SkillState.Skill_Max;
    protected BaseBoss.BossSkill currentSkillType;

    protected Transform finalPath;

    protected Vector3 startPos;

    protected Vector3 endPos;

    protected Vector3 mainEnd;

    protected float walkTime;

    protected int endGroupIndex;

    protected int stateIndex;

    protected List<string> animationGroup = new List<string>();

    protected List<Vector3> endGroup = new List<Vector3>();

    protected List<Vector3> MiddleEndGroup = new List<Vector3>();

    protected GameObject rampage;

    protected GameObject weak;

    protected GameObject currentSkill;

    protected float alpha = 1f;

    protected float alphaSpeed;

    protected float skillTime;

    protected float currentSkillTime;

    protected int smallLevel = 1;

    protected AudioClip rampageSound;

    protected AudioClip summonSound;

    protected AudioClip weakSound;

    protected AudioClip openSound;

    protected AudioClip longAttackSound;

    protected AudioClip attackSound;

    protected AudioClip skillSound01;

    protected AudioClip skillSound02;
    protected AudioClip skillSound03;

    protected AudioClip skillSound04;

    protected AudioClip dieSound;
    public ShowBossBlood bossBlood { get; set; }

    public ProduceBoss.BossStage currentStage { get; set; }

    public ProduceBoss.BossEvent currentEvent { get; set; }

    private void Start()
    {
        this.Init();
    }

    public override void Init()
    {
        this.InitSound();
        this.currentSkill = null;
        // With alpha starting at 1, a speed of -1 makes the vanish phase of Skill_Three last one
        // second.
        this.alphaSpeed = -1f;
        // Replaces each prefab reference with a hidden scene instance. From here on, skill[] holds
        // the live objects that ReleaseSkill shows and the die state destroys.
        for (int i = 0; i != this.skill.Length; i++)
        {
            this.skill[i] = (UnityEngine.Object.Instantiate(this.skill[i], this.skillPosition.position, Quaternion.identity) as GameObject);
            this.skill[i].SetActive(false);
        }
        // The first skill used is Skill_Three (vanish and reappear). EndSkill then moves Three to
        // One, and afterwards alternates One and Two.
        this.currentSkillType = BaseBoss.BossSkill.Skill_Three;
        // ProduceEnemy.instance must be a ProduceBoss, or this cast throws.
        this.bossManager = (ProduceBoss)ProduceEnemy.instance;
        this.CreatePoint();
        base.healthMax = base.attributes.health;
        this.hitDamage = new BaseEnemy.HitDamage(this.Hit);
        this.dead = new BaseEnemy.Dead(this.DieCommon);
        // currentEvent must already be assigned when Init runs, because CheckState reads its
        // endCondition.
        this.CheckState();
    }

    /// <summary>
    /// Fills both route lists in step. endGroup holds the four main targets, indexed by
    /// endGroupIndex, one per move event. MiddleEndGroup holds the same four points with the
    /// "Final" children inserted before the last one. The walk therefore passes through those
    /// children before its final target.
    /// </summary>
    public virtual void CreatePoint()
    {
        Vector3 item = new Vector3(0f, 0f, 2.2f);
        this.endGroup.Add(item);
        this.MiddleEndGroup.Add(item);
       
        item = this.bossManager.pathEnd.GetChild(UnityEngine.Random.Range(0, this.bossManager.pathEnd.childCount)).position;
        this.endGroup.Add(item);
        this.MiddleEndGroup.Add(item);
        item = new Vector3(0f, 0f, 2.131557f) + new Vector3(UnityEngine.Random.insideUnitSphere.x, 0f, UnityEngine.Random.insideUnitSphere.z);
        this.endGroup.Add(item);
        this.MiddleEndGroup.Add(item);
        // Requires a child named "Final" under the boss manager; its children are added in
        // hierarchy order.
        this.finalPath = this.bossManager.transform.FindChild("Final");
        for (int i = 0; i != this.finalPath.childCount; i++)
        {
            this.MiddleEndGroup.Add(this.finalPath.GetChild(i).position);
        }
        item = this.bossManager.pathEnd.GetChild(UnityEngine.Random.Range(0, this.bossManager.pathEnd.childCount)).position;
        this.endGroup.Add(item);
        this.MiddleEndGroup.Add(item);
    }

    public virtual void Update()
    {
        if (TotalManager.GAMESTATE == GameState.RUN)
        {
            base.animation.enabled = true;
            // Clears the per-swing hit flag and rewinds the clip, so the next loop of the attack
            // can deal damage again.
            if (base.animation["attack"].time >= base.animation["attack"].length || !base.animation.IsPlaying("attack"))
            {
                if (this.isAttack)
                {
                    this.isAttack = false;
                    base.animation["attack"].time = 0f;
                }
            }
            // walkTime is the fraction of the current leg covered, not seconds. For example, at
            // mainSpeed 2 over a 4-unit leg it grows by 0.5 per second and reaches 1 after 2
            // seconds. Lerp clamps anything past 1 to endPos.
            this.walkTime += this.mainSpeed / Vector3.Distance(this.startPos, this.endPos) * Time.deltaTime;
            // While the tenth event (index 9) of level "1" is running, reinforcements are
            // summoned. EnemySupport marks the event ended, so this fires once.
            if (this.stateIndex == 9 && !this.currentEvent.isEnd && this.bossManager.level[0].Equals("1"))
            {
                this.EnemySupport(this.currentEvent);
            }
            if (this.currentEvent.endCondition == ProduceBoss.EndConditon.AttackMove_End)
            {
                base.animation["attack"].wrapMode = WrapMode.Once;
                // Vector3 == is Unity's approximate comparison, so the boss counts as arrived once
                // Lerp has clamped it onto endPos.
                if (this.walkTime >= 1f && this.endPos == base.transform.position && this.state == BaseEnemy.State.walk)
                {
                    base.animation.CrossFade("attack");
                    this.state = BaseEnemy.State.attack_long;
                }
                else if (!base.animation.IsPlaying("attack") && this.state == BaseEnemy.State.attack_long)
                {
                    // Bosses that have start, roop and end clips cast a skill after the long
                    // attack. Others just walk on to the next waypoint.
                    if (base.animation["roop"] != null && base.animation["start"] != null && base.animation["end"] != null)
                    {
                        base.animation["roop"].wrapMode = WrapMode.Loop;
                        base.animation["start"].wrapMode = WrapMode.Once;
                        base.animation["end"].wrapMode = WrapMode.Once;
                        base.animation.CrossFade("start");
                        base.animation.CrossFadeQueued("roop");
                        this.skillTime = 5f;
                        this.currentSkillTime = 0f;
                        this.state = BaseEnemy.State.skill;
                        this.skillState = BaseBoss.SkillState.Skill_Ready;
                    }
                    else
                    {
                        // MiddleEndGroup is consumed from the front as a queue shared with
                        // ResetState. Each removal here advances the boss one waypoint along the
                        // route.
                        Vector3 target = this.MiddleEndGroup[0];
                        this.MiddleEndGroup.RemoveAt(0);
                        this.ChangeWalk(target);
                    }
                }
                else if (!base.animation.IsPlaying("end") && !base.animation.IsPlaying("start") && !base.animation.IsPlaying("roop") && this.state == BaseEnemy.State.skill)
                {
                    Vector3 target2 = this.MiddleEndGroup[0];
                    this.MiddleEndGroup.RemoveAt(0);
                    this.ChangeWalk(target2);
                }
            }
            this.UpdateBoss();
            if (this.state != BaseEnemy.State.die)
            {
                this.UpdateSkill();
                this.CheckState();
                this.CheckRampage();
                this.CheckWeak();
            }
        }
        else
        {
            base.animation.enabled = false;
        }
    }

    public virtual void ChangeWalk(Vector3 target)
    {
        this.walkTime = 0f;
        this.state = BaseEnemy.State.walk;
        base.animation.CrossFade("walk");
        base.animation["idle"].wrapMode = WrapMode.Once;
        this.startPos = base.transform.position;
        this.endPos = target;
        this.isReleaseSkill = false;
    }

    public virtual void ChangeAttack()
    {
        this.isAttack = false;
        base.animation["idle"].wrapMode = WrapMode.Once;
        this.state = BaseEnemy.State.attack;
        base.animation.CrossFade("attack");
        base.transform.LookAt(TotalManager.instance.towerPosition.position);
    }

    public virtual void ChangeAttackLong()
    {
        this.isAttack = false;
        base.animation["idle"].wrapMode = WrapMode.Once;
        this.state = BaseEnemy.State.attack_long;
        base.animation.CrossFade("attack");
        base.transform.LookAt(TotalManager.instance.towerPosition.position);
    }

    public virtual void UpdateBoss()
    {
        switch (this.state)
        {
            case BaseEnemy.State.walk:
                this.swordPos.GetChild(0).GetComponent<TrailRenderer>().enabled = false;
                base.transform.position = Vector3.Lerp(this.startPos, this.endPos, this.walkTime);
                base.transform.LookAt(this.endPos);
                break;

            case BaseEnemy.State.idle:
                base.animation.wrapMode = WrapMode.Once;
                this.swordPos.GetChild(0).GetComponent<TrailRenderer>().enabled = false;
                if (!base.animation.isPlaying && this.currentEvent.isLoop)
                {
                    this.ResetAnimation(0.1f);
                }
                break;

            case BaseEnemy.State.attack:
                base.animation["attack"].speed = 1f;
                this.swordPos.GetChild(0).GetComponent<TrailRenderer>().enabled = true;
                this.Attack();
                base.transform.LookAt(TotalManager.instance.towerPosition);
                break;

            case BaseEnemy.State.attack_long:
                base.animation["attack"].speed = 0.75f;
                this.swordPos.GetChild(0).GetComponent<TrailRenderer>().enabled = true;
                this.AttackLong();
                base.transform.LookAt(TotalManager.instance.towerPosition);
                break;

            case BaseEnemy.State.skill:
                break;

            case BaseEnemy.State.die:
                // The skill instances are scene objects created in Init, so they are destroyed
                // together with the boss.
                for (int i = 0; i != this.skill.Length; i++)
                {
                    if (this.skill[i] != null)
                    {
                        UnityEngine.Object.Destroy(this.skill[i]);
                    }
                }
                this.Die();
                break;

            case BaseEnemy.State.rampage:
                break;
        }
    }

    public override void DieCommon()
    {
        this.hitDamage = null;
        this.state = BaseEnemy.State.die;
        NGUITools.PlaySound(this.dieSound);
        base.animation.CrossFade("die");
        base.collider.enabled = false;
        int num = 1;
        // The double-gold enchantment's damage value is used as the gold multiplier; without it
        // the multiplier is 1.
        if (base.GetComponent<EnchantingDoubleGold>() != null)
        {
            num = (int)base.GetComponent<EnchantingDoubleGold>().enchanting.damage;
        }
        // Gold scales with maximum health and the "Buffer3" factor. For example, healthMax 4000
        // with Buffer3 at 1 gives 100, then multiplied by num.
        int num2 = (int)(this.healthMax / 40 * GameData.GetFloat("Buffer3"));
        GameData.SetInt("gold", GameData.GetInt("gold") + num2 * num);
        ShowAddGold.Instance.ShowAdd(base.transform.position, num2, num);
        TotalManager.zombieCoin += num2 * num;
        TotalManager.zombieDieCount++;
        TowerControl.num_doublehit++;
    }

    public override void Die()
    {
        // Cleanup waits until the die animation has finished playing. Only then are the stage, the
        // wave and the wave data cleared.
        base.animation.wrapMode = WrapMode.Once;
        if (!base.animation.isPlaying)
        {
            if (this.bossManager.bossStage != null)
            {
                this.bossManager.bossStage.Clear();
            }
            base.Die();
            if (this.bossManager.currentWave != null)
            {
                this.bossManager.currentWave.enemy.Clear();
                this.bossManager.currentWave.enemyTime.Clear();
            }
            ProduceEnemy.waveData.Clear();
        }
    }

    /// <summary>
    /// While the current event is invincible, hits deal nothing and report false.
    /// </summary>
    public override bool Hit(int damage)
    {
        if (this.currentEvent != null)
        {
            if (!this.currentEvent.isInvincible)
            {
                return base.Damage(damage);
            }
            return false;
        }
        else
        {
            return base.Damage(damage);
        }
    }

    /// <summary>
    /// The boss ignores shock, freeze and slow.
    /// </summary>
    public override void OnShock()
    {
    }

    public override void Frozen()
    {
    }

    public override void Slow(float _time)
    {
    }

    public override void Attack()
    {
        // Damage lands once per swing, when the clip passes 40% of its length. isAttack blocks
        // repeats until Update resets it after the clip finishes.
        if (base.animation["attack"].time >= base.animation["attack"].length * 0.4f && !this.isAttack)
        {
            NGUITools.PlaySound(this.attackSound);
            Defense.instanse.DefenseHit(base.attributes.damage);
            this.isAttack = true;
        }
    }

    public virtual void AttackLong()
    {
        if (base.animation["attack"].time >= base.animation["attack"].length * 0.4f && !this.isAttack)
        {
            NGUITools.PlaySound(this.longAttackSound);
            GameObject gameObject = UnityEngine.Object.Instantiate(this.longAttack, this.swordPos.position, Quaternion.identity) as GameObject;
            SwordCurve swordCurve = gameObject.AddComponent<SwordCurve>();
            swordCurve.damage = base.attributes.damage;
            this.isAttack = true;
        }
    }

    public virtual void UpdateSkill()
    {
        switch (this.skillState)
        {
            case BaseBoss.SkillState.Skill_Ready:
                this.ReadySkill();
                break;

            case BaseBoss.SkillState.Skill_Release:
                this.ReleaseSkill();
                break;

            case BaseBoss.SkillState.Skill_Loop:
                this.LoopSkill();
                break;

            case BaseBoss.SkillState.Skill_End:
                this.EndSkill();
                break;
        }
    }

    public virtual void ReadySkill()
    {
        switch (this.currentSkillType)
        {
            case BaseBoss.BossSkill.SKill_One:
            case BaseBoss.BossSkill.Skill_Two:
                this.currentSkillTime += Time.deltaTime;
                // The skill fires half a second after the start clip's length has elapsed.
                if (this.currentSkillTime >= 0.5f + base.animation["start"].length)
                {
                    this.skillState = BaseBoss.SkillState.Skill_Release;
                }
                break;

            case BaseBoss.BossSkill.Skill_Three:
                this.skillState = BaseBoss.SkillState.Skill_Release;
                break;
        }
    }

    private void SkillSound()
    {
        NGUITools.PlaySound(this.skillSound01);
    }

    public virtual void ReleaseSkill()
    {
        switch (this.currentSkillType)
        {
            case BaseBoss.BossSkill.SKill_One:
            case BaseBoss.BossSkill.Skill_Two:
                // Enum values map to skill slots by subtracting one: SKill_One (1) uses skill[0]
                // and Skill_Two (2) uses skill[1], so the skill array needs at least two entries.
                this.skill[(int)this.currentSkillType - 1].SetActive(true);
                this.skill[(int)this.currentSkillType - 1].transform.position = this.skillPosition.position;
                this.skill[(int)this.currentSkillType - 1].transform.LookAt(TotalManager.instance.towerPosition.position);
                BaseBossSKill baseBossSKill = this.skill[(int)this.currentSkillType - 1].AddComponent<BaseBossSKill>();
                baseBossSKill.intervalTime = 1f;
                baseBossSKill.damage = base.attributes.damage;
                baseBossSKill.duration = 5f;
                this.skillTime = 5f;
                this.currentSkillTime = 0f;
                // Repeats the skill sound every clip length for as long as the skill loops;
                // LoopSkill cancels it by the same method name.
                base.InvokeRepeating("SkillSound", 0.1f, this.skillSound01.length);
                this.skillState = BaseBoss.SkillState.Skill_Loop;
                break;

            case BaseBoss.BossSkill.Skill_Three:
                this.render.enabled = false;
                base.collider.enabled = false;
                this.defense.SetActive(false);
                this.skillState = BaseBoss.SkillState.Skill_Loop;
                break;

            case BaseBoss.BossSkill.Skill_Four:
                break;
        }
    }

    public virtual void LoopSkill()
    {
        switch (this.currentSkillType)
        {
            case BaseBoss.BossSkill.SKill_One:
            case BaseBoss.BossSkill.Skill_Two:
                this.currentSkillTime += Time.deltaTime;
                if (this.currentSkillTime >= this.skillTime)
                {
                    base.CancelInvoke("SkillSound");
                    base.animation.CrossFade("end");
                    this.skillState = BaseBoss.SkillState.Skill_End;
                }
                break;

            case BaseBoss.BossSkill.Skill_Three:
                // alpha serves only as a timer here; the renderer is already off. When it reaches
                // 0, the boss reappears at mainEnd.
                this.alpha += Time.deltaTime * this.alphaSpeed;
                if (this.alpha <= 0f)
                {
                    this.alpha = 1f;
                    base.transform.position = this.mainEnd;
                    Debug.Log(this.mainEnd);
                    base.transform.LookAt(TotalManager.instance.towerPosition.position);
                    this.currentSkill = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/95M_eff01"), base.transform.position + new Vector3(0f, 1f, 0f), Quaternion.identity) as GameObject);
                    UnityEngine.Object.Destroy(this.currentSkill, 1f);
                    base.collider.enabled = true;
                    this.render.enabled = true;
                    // Marks the leg as done, so the Move_End or AttackMove_End check ends the
                    // event now that the boss stands on mainEnd.
                    this.walkTime = 1f;
                    // The shield comes back only if the current event is invincible.
                    this.defense.SetActive(currentEvent.isInvincible);
                    this.skillState = BaseBoss.SkillState.Skill_End;
                }
                break;
        }
    }

    public virtual void EndSkill()
    {
        switch (this.currentSkillType)
        {
            case BaseBoss.BossSkill.SKill_One:
                if (!base.animation.IsPlaying("end"))
                {
                    this.currentSkillType = BaseBoss.BossSkill.Skill_Two;
                    // Skill_Max matches no case in UpdateSkill, so skills stay idle until
                    // ResetState sets Skill_Ready again.
                    this.skillState = BaseBoss.SkillState.Skill_Max;
                }
                break;

            case BaseBoss.BossSkill.Skill_Two:
                if (!base.animation.IsPlaying("end"))
                {
                    this.currentSkillType = BaseBoss.BossSkill.SKill_One;
                    this.skillState = BaseBoss.SkillState.Skill_Max;
                }
                break;

            case BaseBoss.BossSkill.Skill_Three:
                this.currentSkillType = BaseBoss.BossSkill.SKill_One;
                this.skillState = BaseBoss.SkillState.Skill_Max;
                break;
            case BaseBoss.BossSkill.Skill_Four:
                if (!base.animation.IsPlaying("end"))
                    currentSkillType = BaseBoss.BossSkill.SKill_One;
                break;
        }
    }

    public virtual void CheckState()
    {
        switch (this.currentEvent.endCondition)
        {
            case ProduceBoss.EndConditon.AppearEnemy_End:
                if (currentEvent.isEnd)
                    ResetState();
                break;

            case ProduceBoss.EndConditon.Animation_End:
                if (!base.animation.isPlaying)
                {
                    this.currentEvent.isEnd = true;
                    this.ResetState();
                }
                break;

            case ProduceBoss.EndConditon.Move_End:
                if (base.transform.position == this.mainEnd && this.walkTime >= 1f)
                {
                    this.currentEvent.isEnd = true;
                    this.ResetState();
                }
                break;

            case ProduceBoss.EndConditon.AttackMove_End:
                if (base.transform.position == this.mainEnd && this.walkTime >= 1f)
                {
                    this.currentEvent.isEnd = true;
                    this.ResetState();
                }
                break;

            case ProduceBoss.EndConditon.BloodValue_End:
                // Remaining health as a percentage. For example, 300 of 1000 gives 30, and the
                // event ends once this is at or below endBlood.
                float num = (float)base.attributes.health / (float)base.healthMax * 100f;
                if (num <= this.currentEvent.endBlood)
                {
                    this.currentEvent.isEnd = true;
                    this.ResetState();
                }
                break;
        }
    }

    public virtual void ResetState()
    {
        base.collider.enabled = true;
        this.isAttack = false;
        base.animation["attack"].wrapMode = WrapMode.Loop;
        base.animation["walk"].wrapMode = WrapMode.Loop;
        base.animation["roop"].wrapMode = WrapMode.Loop;
        this.stateIndex++;
        Debug.Log(this.stateIndex);
        // After the last event the index keeps rising, but currentEvent stays on the final event.
        if (this.stateIndex < this.bossManager.bossEvent.Count)
        {
            this.currentEvent = this.bossManager.bossEvent[this.stateIndex];
        }
        this.walkTime = 0f;
        this.state = this.currentEvent.state;
        this.startPos = base.transform.position;
        // The close sound plays only when a shield that is up goes down. The open tip and sound
        // play whenever the new event is invincible.
        if (this.defense.active && !this.currentEvent.isInvincible)
        {
            NGUITools.PlaySound(Resources.Load("Audio/Sound/defenseClose") as AudioClip);
        }
        else if (this.currentEvent.isInvincible)
        {
            this.bossBlood.OpenTips("免伤");
            NGUITools.PlaySound(Resources.Load("Audio/Sound/defenseOpen") as AudioClip);
        }
        this.defense.SetActive(this.currentEvent.isInvincible);
        if (this.state == BaseEnemy.State.skill)
        {
            this.skillState = BaseBoss.SkillState.Skill_Ready;
        }
        this.ResetAnimation(0.2f);
        switch (this.currentEvent.endCondition)
        {
            case ProduceBoss.EndConditon.AppearEnemy_End:
                this.EnemySupport(this.currentEvent);
                break;

            case ProduceBoss.EndConditon.Animation_End:
                // For a stationary event the leg is zero-length and mainEnd is the current spot.
                this.mainEnd = (this.endPos = this.startPos);
                break;

            case ProduceBoss.EndConditon.Move_End:
                // Each move event takes the next main target and the front waypoint. endGroup has
                // four entries, so at most four move events can be indexed.
                this.mainEnd = (this.currentEvent.targetPos = this.endGroup[this.endGroupIndex]);
                this.endPos = this.MiddleEndGroup[0];
                this.MiddleEndGroup.RemoveAt(0);
                this.endGroupIndex++;
                break;

            case ProduceBoss.EndConditon.BloodValue_End:
                this.mainEnd = (this.endPos = base.transform.position);
                break;

            case ProduceBoss.EndConditon.AttackMove_End:
                this.mainEnd = (this.currentEvent.targetPos = this.endGroup[this.endGroupIndex]);
                this.endPos = this.MiddleEndGroup[0];
                this.MiddleEndGroup.RemoveAt(0);
                this.endGroupIndex++;
                break;
        }
    }

    public void CheckRampage()
    {
        if (this.currentEvent != null && this.currentEvent.isRampage && this.rampage == null)
        {
            base.Invoke("RampageSound", 0.4f);
            this.rampage = (UnityEngine.Object.Instantiate(this.rampageEffect, base.transform.position, base.transform.rotation) as GameObject);
            this.rampage.transform.parent = base.transform;
            // Clearing the prefab, together with the rampage null check, spawns the effect only
            // once per boss.
            this.rampageEffect = null;
        }
    }

    public void CheckWeak()
    {
        if (base.animation.IsPlaying("weak") && this.weak == null)
        {
            NGUITools.PlaySound(this.weakSound);
            this.bossBlood.OpenTips("虚弱");
            this.weak = (UnityEngine.Object.Instantiate(this.weakEffect, this.head_trans.position + new Vector3(0f, 0.2f, 0f), Quaternion.identity) as GameObject);
        }
        else if (!base.animation.IsPlaying("weak") && this.weak != null)
        {
            // A destroyed Unity object compares equal to null. The next weak animation can
            // therefore spawn the effect again.
            UnityEngine.Object.Destroy(this.weak);
        }
    }

    /// <summary>
    /// animationName is a comma-separated list. The first clip starts at once and the rest are
    /// queued. The return value is the total length, for example clips of 1.2 and 0.8 give 2.0.
    /// RampageSound is timed to the start of any "crazy" clip plus the fade time.
    /// </summary>
    public float ResetAnimation(float time)
    {
        this.animationGroup.Clear();
        string[] array = this.currentEvent.animationName.Split(new char[]
        {
            ','
        });
        for (int i = 0; i != array.Length; i++)
        {
            this.animationGroup.Add(array[i]);
        }
        float num = 0f;
        if (this.animationGroup[0] != null && base.animation[this.animationGroup[0]] != null)
        {
            if (this.animationGroup[0].Equals("opening"))
            {
                base.animation.Play(this.animationGroup[0]);
                // Camera shake and sound start 10% into the opening clip.
                base.Invoke("OpenShakeGround", base.animation["opening"].length * 0.1f);
            }
            else
            {
                base.animation.CrossFade(this.animationGroup[0]);
            }
            if (this.animationGroup[0].Equals("crazy"))
            {
                base.Invoke("RampageSound", num + time);
            }
            num += base.animation[this.animationGroup[0]].length;
        }
        for (int j = 1; j != this.animationGroup.Count; j++)
        {
            if (this.animationGroup[j] != null)
            {
                base.animation.CrossFadeQueued(this.animationGroup[j]);
                if (this.animationGroup[j].Equals("crazy"))
                {
                    base.Invoke("RampageSound", num + time);
                }
                num += base.animation[this.animationGroup[j]].length;
            }
        }
        return num;
    }

    public virtual void OpenShakeGround()
    {
        iTween.ShakePosition(UnityEngine.Camera.mainCamera.gameObject, new Vector3(0.5f, 0.8f, 0.5f), 1.2f);
        NGUITools.PlaySound(this.openSound);
    }

    public virtual void RampageSound()
    {
        NGUITools.PlaySound(this.rampageSound);
    }

    public virtual void EnemySupport(ProduceBoss.BossEvent tempEvent)
    {
        NGUITools.PlaySound(this.summonSound);
        this.bossBlood.OpenTips("召唤支援", 2f);
        // Each summon asks for the next sub-wave of the current level, starting from 2.
        this.smallLevel++;
        this.bossManager.CreatNewWaveData(this.bossManager.level[0], this.smallLevel.ToString());
        tempEvent.isEnd = true;
    }

    public virtual void InitSound()
    {
        this.rampageSound = (Resources.Load("Audio/Sound/rampage") as AudioClip);
        this.weakSound = (Resources.Load("Audio/Sound/weak") as AudioClip);
        this.summonSound = (Resources.Load("Audio/Sound/summonSound") as AudioClip);
        this.openSound = (Resources.Load("Audio/Sound/bossOpen") as AudioClip);
        this.dieSound = (Resources.Load("Audio/Sound/bossDie") as AudioClip);
        this.attackSound = (Resources.Load("Audio/Sound/bossAttack") as AudioClip);
        this.longAttackSound = (Resources.Load("Audio/Sound/throwsSword") as AudioClip);
        this.skillSound01 = (Resources.Load("Audio/Sound/boss002_skill") as AudioClip);
    }
}
