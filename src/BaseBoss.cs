/*
 * Runs a boss enemy through a scripted list of events held by the boss manager: it walks the boss
 * along generated waypoints, plays attack and skill animations, and pays out gold when it dies.
 * Start calls Init, which creates skill instances, builds the waypoint lists and sets the hit and
 * death delegates before its first CheckState. CheckState reads currentEvent with no null check,
 * so currentEvent must be assigned before Start runs. When the current event's end condition is
 * met, ResetState moves stateIndex to the next event and sets its movement target, shield and
 * animation queue. In each running frame, Update advances walkTime and UpdateBoss acts on the
 * enemy state; while the boss is alive, the skill state machine, the state check and the rampage
 * and weak effects also run.
 */
using Data;
using System;
using System.Collections.Generic;
using UnityEngine;
public class BaseBoss : BaseEnemy
{
    /// <summary>
    /// ReleaseSkill indexes the skill array with this value minus one, so SKill_One uses skill[0]
    /// and Skill_Two uses skill[1].
    /// </summary>
    public enum BossSkill
    {
        Skill_None,
        SKill_One,
        Skill_Two,
        Skill_Three,
        Skill_Four,
        Skill_Max
    }

    /// <summary>
    /// UpdateSkill steps through these phases. No case handles Skill_Max, so it is the idle value
    /// and no skill work runs until something sets Skill_Ready.
    /// </summary>
    public enum SkillState
    {
        Skill_Ready,
        Skill_Release,
        Skill_Loop,
        Skill_End,
        Skill_Max
    }

    /// <summary>
    /// The first child must carry a TrailRenderer, which UpdateBoss turns on in the attack states
    /// and off in walk and idle.
    /// </summary>
    public Transform swordPos;
    /// <summary>
    /// AttackLong spawns this at swordPos and adds a SwordCurve that carries the boss's damage.
    /// </summary>
    public GameObject longAttack;
    /// <summary>
    /// Its active state follows currentEvent.isInvincible, which is set in ResetState and again
    /// after the skill-three teleport.
    /// </summary>
    public GameObject defense;
    /// <summary>
    /// Init replaces each prefab in place with a hidden instance; skills one and two use entries 0
    /// and 1.
    /// </summary>
    public GameObject[] skill;
    public Transform skillPosition;
    public GameObject rampageEffect;
    public GameObject weakEffect;
    /// <summary>
    /// Cast from ProduceEnemy.instance, so the active producer must be a ProduceBoss; it supplies
    /// the paths, events and level.
    /// </summary>
    protected ProduceBoss bossManager;

    /// <summary>
    /// Latch that lets the hit in Attack or AttackLong land once per swing. Update clears it when
    /// the attack clip ends or stops.
    /// </summary>
    protected bool isAttack;
    protected bool isReleaseSkill;
    protected SkillState skillState = SkillState.Skill_Max;
    protected BossSkill currentSkillType;

    /// <summary>
    /// Child of the manager named "Final"; CreatePoint inserts its children into MiddleEndGroup.
    /// </summary>
    protected Transform finalPath;

    /// <summary>
    /// Walk start, recorded from the current position each time a walk or event begins.
    /// </summary>
    protected Vector3 startPos;

    protected Vector3 endPos;

    /// <summary>
    /// Final target of the current event; CheckState compares the exact position against it.
    /// </summary>
    protected Vector3 mainEnd;

    /// <summary>
    /// Fraction of the current walk from 0 upward. It grows by mainSpeed divided by the distance
    /// each second, so a walk of distance 4 at mainSpeed 2 takes two seconds.
    /// </summary>
    protected float walkTime;

    /// <summary>
    /// Next endGroup entry used by a Move_End or AttackMove_End event.
    /// </summary>
    protected int endGroupIndex;

    /// <summary>
    /// Index into bossManager.bossEvent of the current event.
    /// </summary>
    protected int stateIndex;

    protected List<string> animationGroup = new List<string>();

    /// <summary>
    /// Holds the final target of each move event, in order.
    /// </summary>
    protected List<Vector3> endGroup = new List<Vector3>();

    /// <summary>
    /// Queue of intermediate walk targets, used from the front.
    /// </summary>
    protected List<Vector3> MiddleEndGroup = new List<Vector3>();

    /// <summary>
    /// Stays null until CheckRampage creates it, which keeps the effect from being created twice.
    /// </summary>
    protected GameObject rampage;

    /// <summary>
    /// Exists only while the "weak" clip plays.
    /// </summary>
    protected GameObject weak;

    protected GameObject currentSkill;

    /// <summary>
    /// Counts down from 1 during skill three; when it reaches 0 the vanish ends.
    /// </summary>
    protected float alpha = 1f;

    /// <summary>
    /// Init sets this to -1, so at one unit per second the vanish lasts about one second.
    /// </summary>
    protected float alphaSpeed;

    /// <summary>
    /// Length of the loop phase for skills one and two, set to 5 seconds.
    /// </summary>
    protected float skillTime;

    protected float currentSkillTime;

    /// <summary>
    /// Sub-level passed to CreatNewWaveData. It starts at 1 and is increased before each call, so
    /// the first summon asks for "2".
    /// </summary>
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
    /// <summary>
    /// ResetState, CheckWeak and EnemySupport call into this, so it must be set before they run.
    /// </summary>
    public ShowBossBlood bossBlood { get; set; }

    public ProduceBoss.BossStage currentStage { get; set; }

    /// <summary>
    /// The event being played. It is taken from bossManager.bossEvent as stateIndex advances.
    /// </summary>
    public ProduceBoss.BossEvent currentEvent { get; set; }

    private void Start()
    {
        Init();
    }

    public override void Init()
    {
        // Sounds are loaded first so that later steps in Init, such as CheckState through
        // ResetState, can play them.
        InitSound();
        currentSkill = null;
        alphaSpeed = -1f;
        // Each entry is overwritten by its own instance at skillPosition and hidden until
        // ReleaseSkill shows it; UpdateBoss destroys these on death.
        for (int i = 0; i != skill.Length; i++)
        {
            skill[i] = Instantiate(skill[i], skillPosition.position, Quaternion.identity) as GameObject;
            skill[i].SetActive(false);
        }
        // The first skill is the vanish-and-teleport one; EndSkill then moves to skill one, and
        // skills one and two alternate after that.
        currentSkillType = BossSkill.Skill_Three;
        bossManager = (ProduceBoss)ProduceEnemy.instance;
        // CreatePoint reads bossManager, so it must come after the assignment above.
        CreatePoint();
        // The maximum is taken from health at init time; BloodValue_End and the death gold both
        // rely on it.
        healthMax = attributes.health;
        // Hits are routed through Hit, so invincible events can refuse damage.
        hitDamage = Hit;
        dead = DieCommon;
        CheckState();
    }

    /// <summary>
    /// Fills both route lists together. endGroup gets four targets: a fixed point, a random pathEnd
    /// child, a point near the fixed one jittered by up to one unit on x and z, and another random
    /// pathEnd child. MiddleEndGroup gets the same four entries with every child of Final inserted
    /// before the last one, so a Final with two children gives it six entries.
    /// </summary>
    public virtual void CreatePoint()
    {
        Vector3 item = new Vector3(0f, 0f, 2.2f);
        endGroup.Add(item);
        MiddleEndGroup.Add(item);
       
        item = bossManager.pathEnd.GetChild(UnityEngine.Random.Range(0, bossManager.pathEnd.childCount)).position;
        endGroup.Add(item);
        MiddleEndGroup.Add(item);
        // insideUnitSphere is sampled twice, so x and z come from separate samples, each within -1
        // to 1.
        item = new Vector3(0f, 0f, 2.131557f) + new Vector3(UnityEngine.Random.insideUnitSphere.x, 0f, UnityEngine.Random.insideUnitSphere.z);
        endGroup.Add(item);
        MiddleEndGroup.Add(item);
        // If no child is named "Final", this returns null and the loop below throws.
        finalPath = bossManager.transform.FindChild("Final");
        for (int i = 0; i != finalPath.childCount; i++)
        {
            MiddleEndGroup.Add(finalPath.GetChild(i).position);
        }
        item = bossManager.pathEnd.GetChild(UnityEngine.Random.Range(0, bossManager.pathEnd.childCount)).position;
        endGroup.Add(item);
        MiddleEndGroup.Add(item);
    }

    public virtual void Update()
    {
        // Outside RUN, animation is disabled and walkTime does not advance, so the boss freezes in
        // place.
        if (TotalManager.GAMESTATE == GameState.RUN)
        {
            animation.enabled = true;
            // Resetting the time to 0 restarts the attack clip and clears the latch, so the next
            // swing can hit again.
            if (animation["attack"].time >= animation["attack"].length || !animation.IsPlaying("attack"))
            {
                if (isAttack)
                {
                    isAttack = false;
                    animation["attack"].time = 0f;
                }
            }
            // When startPos equals endPos the distance is zero; with a positive mainSpeed the
            // float division gives infinity, so walkTime counts as finished at once.
            walkTime += mainSpeed / Vector3.Distance(startPos, endPos) * Time.deltaTime;
            // This runs every frame while the condition holds, but EnemySupport marks the event
            // ended, so each event object summons only once.
            if (stateIndex == 9 && !currentEvent.isEnd && bossManager.level[0].Equals("1"))
            {
                EnemySupport(currentEvent);
            }
            // In this event the boss walks to endPos, throws a long attack, uses a skill if the
            // start, roop and end clips exist, and then walks to the next MiddleEndGroup entry.
            if (currentEvent.endCondition == ProduceBoss.EndConditon.AttackMove_End)
            {
                animation["attack"].wrapMode = WrapMode.Once;
                // Exact equality holds because Vector3.Lerp clamps t, so at walkTime 1 or more it
                // returns endPos itself.
                if (walkTime >= 1f && endPos == transform.position && state == State.walk)
                {
                    animation.CrossFade("attack");
                    state = State.attack_long;
                }
                else if (!animation.IsPlaying("attack") && state == State.attack_long)
                {
                    // The animation indexer returns null for a missing clip, so bosses without
                    // these clips skip the skill phase.
                    if (animation["roop"] != null && animation["start"] != null && animation["end"] != null)
                    {
                        animation["roop"].wrapMode = WrapMode.Loop;
                        animation["start"].wrapMode = WrapMode.Once;
                        animation["end"].wrapMode = WrapMode.Once;
                        animation.CrossFade("start");
                        animation.CrossFadeQueued("roop");
                        skillTime = 5f;
                        currentSkillTime = 0f;
                        state = State.skill;
                        skillState = SkillState.Skill_Ready;
                    }
                    else
                    {
                        // Takes the next waypoint from the front of the queue; this throws if the
                        // queue is empty.
                        Vector3 target = MiddleEndGroup[0];
                        MiddleEndGroup.RemoveAt(0);
                        ChangeWalk(target);
                    }
                }
                else if (!animation.IsPlaying("end") && !animation.IsPlaying("start") && !animation.IsPlaying("roop") && state == State.skill)
                {
                    Vector3 target = MiddleEndGroup[0];
                    MiddleEndGroup.RemoveAt(0);
                    ChangeWalk(target);
                }
            }
            // This runs even in the die state, so Die can wait for its clip to finish.
            UpdateBoss();
            if (state != State.die)
            {
                UpdateSkill();
                CheckState();
                CheckRampage();
                CheckWeak();
            }
        }
        else
        {
            animation.enabled = false;
        }
    }

    public virtual void ChangeWalk(Vector3 target)
    {
        // Restarting walkTime from the current position gives the new leg its own 0-to-1 progress.
        walkTime = 0f;
        state = State.walk;
        animation.CrossFade("walk");
        animation["idle"].wrapMode = WrapMode.Once;
        startPos = transform.position;
        endPos = target;
        isReleaseSkill = false;
    }

    public virtual void ChangeAttack()
    {
        // Clearing the latch lets the next pass over 40% of the clip land a hit.
        isAttack = false;
        animation["idle"].wrapMode = WrapMode.Once;
        state = State.attack;
        animation.CrossFade("attack");
        transform.LookAt(TotalManager.instance.towerPosition.position);
    }

    public virtual void ChangeAttackLong()
    {
        isAttack = false;
        animation["idle"].wrapMode = WrapMode.Once;
        // UpdateBoss plays this state's clip at speed 0.75, which slows the throw.
        state = State.attack_long;
        animation.CrossFade("attack");
        transform.LookAt(TotalManager.instance.towerPosition.position);
    }

    public virtual void UpdateBoss()
    {
        switch (state)
        {
            case State.walk:
                swordPos.GetChild(0).GetComponent<TrailRenderer>().enabled = false;
                transform.position = Vector3.Lerp(startPos, endPos, walkTime);
                transform.LookAt(endPos);
                break;

            case State.idle:
                animation.wrapMode = WrapMode.Once;
                swordPos.GetChild(0).GetComponent<TrailRenderer>().enabled = false;
                // When the queued clips have all finished and the event loops, the animation group
                // is replayed.
                if (!animation.isPlaying && currentEvent.isLoop)
                {
                    ResetAnimation(0.1f);
                }
                break;

            case State.attack:
                animation["attack"].speed = 1f;
                swordPos.GetChild(0).GetComponent<TrailRenderer>().enabled = true;
                Attack();
                transform.LookAt(TotalManager.instance.towerPosition);
                break;

            case State.attack_long:
                animation["attack"].speed = 0.75f;
                swordPos.GetChild(0).GetComponent<TrailRenderer>().enabled = true;
                AttackLong();
                transform.LookAt(TotalManager.instance.towerPosition);
                break;

            case State.skill:
                break;

            // This runs every frame until Die finishes. Destroyed objects then compare equal to
            // null, so each one is destroyed only once.
            case State.die:
                for (int i = 0; i != skill.Length; i++)
                {
                    if (skill[i] != null)
                    {
                        Destroy(skill[i]);
                    }
                }
                Die();
                break;

            case State.rampage:
                break;
        }
    }

    public override void DieCommon()
    {
        hitDamage = null;
        state = State.die;
        NGUITools.PlaySound(dieSound);
        animation.CrossFade("die");
        collider.enabled = false;
        // The multiplier defaults to 1. An EnchantingDoubleGold component replaces it with its
        // enchanting damage, truncated to an int.
        int multiple = 1;
        if (GetComponent<EnchantingDoubleGold>() != null)
        {
            multiple = (int)GetComponent<EnchantingDoubleGold>().enchanting.damage;
        }
        // Gold scales with maximum health and the "Buffer3" factor. For example, healthMax 4000
        // with Buffer3 at 1 gives 100, then multiplied by multiple.
        int gold = (int)(healthMax / 40 * GameData.GetFloat("Buffer3"));
        // The same product is added to the saved gold, shown on screen and added to zombieCoin.
        GameData.SetInt("gold", GameData.GetInt("gold") + gold * multiple);
        ShowAddGold.Instance.ShowAdd(transform.position, gold, multiple);
        TotalManager.zombieCoin += gold * multiple;
        TotalManager.zombieDieCount++;
        TowerControl.num_doublehit++;
    }

    /// <summary>
    /// UpdateBoss calls this every frame. Clearing happens only once the die clip stops, which the
    /// Once wrap mode guarantees.
    /// </summary>
    public override void Die()
    {
        animation.wrapMode = WrapMode.Once;
        if (!animation.isPlaying)
        {
            if (bossManager.bossStage != null)
            {
                bossManager.bossStage.Clear();
            }
            base.Die();
            if (bossManager.currentWave != null)
            {
                bossManager.currentWave.enemy.Clear();
                bossManager.currentWave.enemyTime.Clear();
            }
            // The manager's wave queue and the global wave data are cleared, so no more enemies
            // come after the boss.
            ProduceEnemy.waveData.Clear();
        }
    }

    /// <summary>
    /// While the current event is invincible, damage is refused and false is returned; with no
    /// event, damage always applies.
    /// </summary>
    public override bool Hit(int damage)
    {
        if (currentEvent != null)
        {
            if (!currentEvent.isInvincible)
            {
                return Damage(damage);
            }
            return false;
        }
        else
        {
            return Damage(damage);
        }
    }

    /// <summary>
    /// The three empty overrides below make shock, freezing and slowing do nothing to the boss.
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
        // The hit lands once the clip passes 40% of its length, so a 1.5 second swing hits at 0.6
        // seconds.
        if (animation["attack"].time >= animation["attack"].length * 0.4f && !isAttack)
        {
            NGUITools.PlaySound(attackSound);
            Defense.instanse.DefenseHit(attributes.damage);
            isAttack = true;
        }
    }

    public virtual void AttackLong()
    {
        if (animation["attack"].time >= animation["attack"].length * 0.4f && !isAttack)
        {
            NGUITools.PlaySound(longAttackSound);
            // The thrown sword is a new object, and the SwordCurve added to it receives the boss's
            // damage.
            GameObject sword = Instantiate(longAttack, swordPos.position, Quaternion.identity) as GameObject;
            SwordCurve swordCurve = sword.AddComponent<SwordCurve>();
            swordCurve.damage = attributes.damage;
            isAttack = true;
        }
    }

    public virtual void UpdateSkill()
    {
        // Skill_Max matches no case, so nothing runs between skills.
        switch (skillState)
        {
            case SkillState.Skill_Ready:
                ReadySkill();
                break;

            case SkillState.Skill_Release:
                ReleaseSkill();
                break;

            case SkillState.Skill_Loop:
                LoopSkill();
                break;

            case SkillState.Skill_End:
                EndSkill();
                break;
        }
    }

    public virtual void ReadySkill()
    {
        switch (currentSkillType)
        {
            case BossSkill.SKill_One:
            case BossSkill.Skill_Two:
                // Skills one and two wait 0.5 seconds past the start clip's length; with a start
                // clip of 1.2 seconds, release comes at 1.7 seconds.
                currentSkillTime += Time.deltaTime;
                if (currentSkillTime >= 0.5f + animation["start"].length)
                {
                    skillState = SkillState.Skill_Release;
                }
                break;

            case BossSkill.Skill_Three:
                // Skill three needs no wind-up and releases on the next frame.
                skillState = SkillState.Skill_Release;
                break;
        }
    }

    private void SkillSound()
    {
        NGUITools.PlaySound(skillSound01);
    }

    public virtual void ReleaseSkill()
    {
        switch (currentSkillType)
        {
            case BossSkill.SKill_One:
            case BossSkill.Skill_Two:
                // The reused instance is moved back to skillPosition and aimed at the tower each
                // time it is shown.
                skill[(int)currentSkillType - 1].SetActive(true);
                skill[(int)currentSkillType - 1].transform.position = skillPosition.position;
                skill[(int)currentSkillType - 1].transform.LookAt(TotalManager.instance.towerPosition.position);
                BaseBossSKill baseBossSKill = skill[(int)currentSkillType - 1].AddComponent<BaseBossSKill>();
                baseBossSKill.intervalTime = 1f;
                baseBossSKill.damage = attributes.damage;
                baseBossSKill.duration = 5f;
                skillTime = 5f;
                currentSkillTime = 0f;
                // The sound repeats with a period equal to its own length until LoopSkill cancels
                // it.
                InvokeRepeating("SkillSound", 0.1f, skillSound01.length);
                skillState = SkillState.Skill_Loop;
                break;

            case BossSkill.Skill_Three:
                // The vanish phase starts: the boss is hidden, cannot be hit, and has no shield.
                render.enabled = false;
                collider.enabled = false;
                defense.SetActive(false);
                skillState = SkillState.Skill_Loop;
                break;

            case BossSkill.Skill_Four:
                break;
        }
    }

    public virtual void LoopSkill()
    {
        switch (currentSkillType)
        {
            case BossSkill.SKill_One:
            case BossSkill.Skill_Two:
                currentSkillTime += Time.deltaTime;
                // After skillTime (5 seconds), the repeating sound is cancelled and the end clip
                // begins.
                if (currentSkillTime >= skillTime)
                {
                    CancelInvoke("SkillSound");
                    animation.CrossFade("end");
                    skillState = SkillState.Skill_End;
                }
                break;

            case BossSkill.Skill_Three:
                // The boss reappears when alpha drops to 0, about one second after it vanished.
                alpha += Time.deltaTime * alphaSpeed;
                if (alpha <= 0f)
                {
                    alpha = 1f;
                    // Teleporting to mainEnd and setting walkTime to 1 below lets a move event's
                    // check in CheckState end the event on this same frame.
                    transform.position = mainEnd;
                    Debug.Log(mainEnd);
                    transform.LookAt(TotalManager.instance.towerPosition.position);
                    currentSkill = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/95M_eff01"), transform.position + new Vector3(0f, 1f, 0f), Quaternion.identity) as GameObject;
                    // The arrival effect is removed after one second.
                    Destroy(currentSkill, 1f);
                    collider.enabled = true;
                    render.enabled = true;
                    walkTime = 1f;
                    defense.SetActive(currentEvent.isInvincible);
                    skillState = SkillState.Skill_End;
                }
                break;
        }
    }

    public virtual void EndSkill()
    {
        switch (currentSkillType)
        {
            // Skills one and two alternate once the end clip stops, and the machine returns to
            // idle through Skill_Max.
            case BossSkill.SKill_One:
                if (!animation.IsPlaying("end"))
                {
                    currentSkillType = BossSkill.Skill_Two;
                    skillState = SkillState.Skill_Max;
                }
                break;

            case BossSkill.Skill_Two:
                if (!animation.IsPlaying("end"))
                {
                    currentSkillType = BossSkill.SKill_One;
                    skillState = SkillState.Skill_Max;
                }
                break;

            case BossSkill.Skill_Three:
                // Skill three hands over to skill one straight away, since it has no end clip.
                currentSkillType = BossSkill.SKill_One;
                skillState = SkillState.Skill_Max;
                break;
            case BossSkill.Skill_Four:
                if (!animation.IsPlaying("end"))
                    currentSkillType = BossSkill.SKill_One;
                break;
        }
    }

    public virtual void CheckState()
    {
        // Each condition decides when the current event is over; when it is, ResetState moves on
        // to the next one.
        switch (currentEvent.endCondition)
        {
            case ProduceBoss.EndConditon.AppearEnemy_End:
                // ResetState calls EnemySupport for this condition, which sets isEnd, so the event
                // ends on the following check.
                if (currentEvent.isEnd)
                    ResetState();
                break;

            case ProduceBoss.EndConditon.Animation_End:
                // The event ends once every queued clip has finished.
                if (!animation.isPlaying)
                {
                    currentEvent.isEnd = true;
                    ResetState();
                }
                break;

            case ProduceBoss.EndConditon.Move_End:
                // Both move conditions need the boss to sit exactly on mainEnd with the walk
                // complete.
                if (transform.position == mainEnd && walkTime >= 1f)
                {
                    currentEvent.isEnd = true;
                    ResetState();
                }
                break;

            case ProduceBoss.EndConditon.AttackMove_End:
                if (transform.position == mainEnd && walkTime >= 1f)
                {
                    currentEvent.isEnd = true;
                    ResetState();
                }
                break;

            case ProduceBoss.EndConditon.BloodValue_End:
                // The health percentage is compared with endBlood; 1500 of 5000 gives 30, which
                // ends an event whose endBlood is 30.
                float healthPercent = (float)attributes.health / healthMax * 100f;
                if (healthPercent <= currentEvent.endBlood)
                {
                    currentEvent.isEnd = true;
                    ResetState();
                }
                break;
        }
    }

    public virtual void ResetState()
    {
        collider.enabled = true;
        isAttack = false;
        // Wrap modes changed to Once during events are restored to Loop for the next event.
        animation["attack"].wrapMode = WrapMode.Loop;
        animation["walk"].wrapMode = WrapMode.Loop;
        animation["roop"].wrapMode = WrapMode.Loop;
        stateIndex++;
        Debug.Log(stateIndex);
        // After the last event, currentEvent stays the same and its settings are applied again.
        if (stateIndex < bossManager.bossEvent.Count)
        {
            currentEvent = bossManager.bossEvent[stateIndex];
        }
        walkTime = 0f;
        state = currentEvent.state;
        startPos = transform.position;
        // The closing sound plays only when a raised shield drops; an invincible event plays the
        // opening sound and shows a tip.
        if (defense.active && !currentEvent.isInvincible)
        {
            NGUITools.PlaySound(Resources.Load("Audio/Sound/defenseClose") as AudioClip);
        }
        else if (currentEvent.isInvincible)
        {
            bossBlood.OpenTips("免伤");
            NGUITools.PlaySound(Resources.Load("Audio/Sound/defenseOpen") as AudioClip);
        }
        defense.SetActive(currentEvent.isInvincible);
        if (state == State.skill)
        {
            skillState = SkillState.Skill_Ready;
        }
        // The queued clips for the new event are set up, with a 0.2 second offset used when timing
        // the rampage sound.
        ResetAnimation(0.2f);
        switch (currentEvent.endCondition)
        {
            case ProduceBoss.EndConditon.AppearEnemy_End:
                EnemySupport(currentEvent);
                break;

            case ProduceBoss.EndConditon.Animation_End:
                // Setting both ends to the start keeps the boss standing still while the clips
                // play.
                mainEnd = endPos = startPos;
                break;

            case ProduceBoss.EndConditon.Move_End:
                // The first move event sets mainEnd to endGroup[0] and endPos to
                // MiddleEndGroup[0], which is the same fixed point.
                mainEnd = currentEvent.targetPos = endGroup[endGroupIndex];
                endPos = MiddleEndGroup[0];
                MiddleEndGroup.RemoveAt(0);
                endGroupIndex++;
                break;

            case ProduceBoss.EndConditon.BloodValue_End:
                mainEnd = endPos = transform.position;
                break;

            case ProduceBoss.EndConditon.AttackMove_End:
                mainEnd = currentEvent.targetPos = endGroup[endGroupIndex];
                endPos = MiddleEndGroup[0];
                MiddleEndGroup.RemoveAt(0);
                endGroupIndex++;
                break;
        }
    }

    public void CheckRampage()
    {
        // rampageEffect is set to null after use and rampage stays set, so the effect is created
        // only once per boss; its sound follows 0.4 seconds later.
        if (currentEvent != null && currentEvent.isRampage && rampage == null)
        {
            Invoke("RampageSound", 0.4f);
            rampage = Instantiate(rampageEffect, transform.position, transform.rotation) as GameObject;
            // The effect is parented to the boss so it moves with it.
            rampage.transform.parent = transform;
            rampageEffect = null;
        }
    }

    public void CheckWeak()
    {
        // The effect sits 0.2 units above head_trans and is destroyed once the weak clip stops.
        if (animation.IsPlaying("weak") && weak == null)
        {
            NGUITools.PlaySound(weakSound);
            bossBlood.OpenTips("虚弱");
            weak = Instantiate(weakEffect, head_trans.position + new Vector3(0f, 0.2f, 0f), Quaternion.identity) as GameObject;
        }
        else if (!animation.IsPlaying("weak") && weak != null)
        {
            Destroy(weak);
        }
    }

    /// <summary>
    /// Splits the event's comma-separated animationName. The first clip is played, or cross-faded
    /// if it is not "opening", and the rest are queued. RampageSound is scheduled for the moment
    /// "crazy" starts. For "opening,crazy" with a 3 second opening and time 0.2, the shake comes at
    /// 0.3 seconds, the sound at 3.2 seconds, and the return value is 3 plus the crazy clip's
    /// length.
    /// </summary>
    public float ResetAnimation(float time)
    {
        animationGroup.Clear();
        string[] names = currentEvent.animationName.Split(',');
        for (int i = 0; i != names.Length; i++)
        {
            animationGroup.Add(names[i]);
        }
        float length = 0f;
        // If the first clip is missing, length stays 0 but the remaining clips are still queued.
        if (animationGroup[0] != null && animation[animationGroup[0]] != null)
        {
            if (animationGroup[0].Equals("opening"))
            {
                animation.Play(animationGroup[0]);
                Invoke("OpenShakeGround", animation["opening"].length * 0.1f);
            }
            else
            {
                animation.CrossFade(animationGroup[0]);
            }
            if (animationGroup[0].Equals("crazy"))
            {
                Invoke("RampageSound", length + time);
            }
            length += animation[animationGroup[0]].length;
        }
        for (int j = 1; j != animationGroup.Count; j++)
        {
            if (animationGroup[j] != null)
            {
                animation.CrossFadeQueued(animationGroup[j]);
                if (animationGroup[j].Equals("crazy"))
                {
                    Invoke("RampageSound", length + time);
                }
                length += animation[animationGroup[j]].length;
            }
        }
        return length;
    }

    public virtual void OpenShakeGround()
    {
        // Shakes the main camera for 1.2 seconds and plays the opening sound.
        iTween.ShakePosition(Camera.mainCamera.gameObject, new Vector3(0.5f, 0.8f, 0.5f), 1.2f);
        NGUITools.PlaySound(openSound);
    }

    public virtual void RampageSound()
    {
        NGUITools.PlaySound(rampageSound);
    }

    public virtual void EnemySupport(ProduceBoss.BossEvent tempEvent)
    {
        // Plays the summon sound, shows a two-second tip, and asks the manager for wave data at
        // the current level and the next sub-level.
        NGUITools.PlaySound(summonSound);
        bossBlood.OpenTips("召唤支援", 2f);
        smallLevel++;
        bossManager.CreatNewWaveData(bossManager.level[0], smallLevel.ToString());
        // Marking the event ended keeps Update's summon check and CheckState from firing again for
        // this event.
        tempEvent.isEnd = true;
    }

    public virtual void InitSound()
    {
        // Resources.Load returns null for a missing path, and the as cast keeps the result null.
        rampageSound = Resources.Load("Audio/Sound/rampage") as AudioClip;
        weakSound = Resources.Load("Audio/Sound/weak") as AudioClip;
        summonSound = Resources.Load("Audio/Sound/summonSound") as AudioClip;
        openSound = Resources.Load("Audio/Sound/bossOpen") as AudioClip;
        dieSound = Resources.Load("Audio/Sound/bossDie") as AudioClip;
        attackSound = Resources.Load("Audio/Sound/bossAttack") as AudioClip;
        longAttackSound = Resources.Load("Audio/Sound/throwsSword") as AudioClip;
        skillSound01 = Resources.Load("Audio/Sound/boss002_skill") as AudioClip;
    }
}
