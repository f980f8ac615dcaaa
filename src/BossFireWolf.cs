/*
 * Drives a boss that starts with its renderer hidden and loops through idling, walking to random
 * path end points and melee attacks. Two skills interrupt that loop, and ReadySkill, ReleaseSkill
 * and LoopSkill step each skill forward by setting skillState. A countdown in UpdateMainEvent
 * starts the second skill, a timed area effect whose damage component is added and removed by
 * animation progress. That skill is cut short when the boss loses enough health or an event is
 * active, and each of its exits resets the countdown to 10 seconds. The first skill takes counts
 * from summonNum and rings that many pooled enemies around the birth point.
 */
using UnityEngine;
using System.Collections.Generic;


public class BossFireWolf : BossBerserker{

	
	/// <summary>
	/// 召唤数目
	/// </summary>
	protected int sumSummon;
	
	/// <summary>
	/// 召唤的敌人
	/// </summary>
	protected GameObject  summonEnemy;	
	
	/// <summary>
	/// 召唤数目的控制器
	/// </summary>
	protected List<int> summonNum = new List<int>();

	
	/// <summary>
	/// Same object as bossManager, cast to ProduceBoss006 so the dog prefab and the opening dog's
	/// smoke effect can be read from it.
	/// </summary>
	protected ProduceBoss006 bossWolfManager;		
	
	protected GameObject smog;	
	/// <summary>
	/// Health fraction recorded when the second skill's effect spawns; LoopSkill compares the live
	/// fraction against it to decide whether to cancel the skill.
	/// </summary>
	private float percentBlood;	
	

	public override void Init()
	{
		InitSound();
		// Summon counts are taken front to back by ReadySkill, so the first summon spawns 5
		// enemies, the second 10 and the third 15.
		summonNum.Add(5);
		summonNum.Add(10);
		summonNum.Add(15);

		// Both casts are explicit, so ProduceEnemy.instance must really be a ProduceBoss006 or an
		// InvalidCastException is thrown.
		bossManager = (ProduceBoss)ProduceEnemy.instance;
		bossWolfManager = (ProduceBoss006)bossManager;
		// The single long-attack position is the boss birth point.
		longAttackPos = new Vector3[1];
		longAttackPos[0] = bossManager.birthPos;
		
		nextState = State.idle;
		
		summonEnemy = bossWolfManager.dog;
		smog = bossWolfManager.openDog.GetComponent<LittleBossDog>().smog;
		
		render.enabled = false;
		
		state = State.Max_;
		
		for(int i = 0;i!=skill.Length;i++)
		{
			// Pools two instances of each skill prefab up front; the die state clears these pools
			// again.
			ManagerPool.AddPool(skill[i],2);
		}
		
		currentSkillType = BossSkill.SKill_One;
		healthMax = attributes.health;
		// Routes damage and death callbacks to Hit and DieCommon.
		hitDamage = Hit;		
		dead = DieCommon;
		CheckState();
	}

	public override void Update()
	{
		base.Update();
		// While an event is active, nextState is forced to idle every frame, so a walk that
		// finishes ends in idle instead of an attack.
		if(currentEvent != null)
		{			
			nextState = State.idle;
		}		
				
		// An event arriving during the second skill destroys the live effect, jumps the skill to
		// its end stage and restarts the trigger countdown at 10 seconds.
		if(TotalManager.GAMESTATE == GameState.RUN && currentEvent!= null && currentSkillType == BossSkill.Skill_Two)
		{	
			if(currentSkill != null)
			{
				mainEventTime = 10;
				Destroy(currentSkill);
				skillState = SkillState.Skill_End;
			}
		}				
	}

	//对于每一帧刷新事件函数//
	public override void UpdateMainEvent()
	{		
		// mainEventTime counts down to the second skill; setting it to 999999 on trigger stops it
		// firing again until a skill exit puts it back to 10.
		mainEventTime -= Time.deltaTime;
		if(mainEventTime <= 0 && state != State.die)
		{		
			state = State.skill;
			currentSkillType = BossSkill.Skill_Two;
			skillState = SkillState.Skill_Ready;
			animation.CrossFade("skill01");
			mainEventTime = 999999f;
			// Invincible for the length of skill01, the wind-up that ReadySkill waits out before
			// going on.
			invincibleTime = animation["skill01"].length;
		}
		switch(state)
		{
		case State.walk:			
			// walkTime is the Lerp parameter, so arrival is only detected once it carries the boss
			// onto endPos.
			transform.position = Vector3.Lerp(startPos,endPos,walkTime);	
			transform.LookAt(endPos);
			if(transform.position == endPos)			
			{				
				switch(nextState)
				{
				case State.idle:					
					state = State.idle;
					animation["idle"].wrapMode = WrapMode.Loop;
					animation.CrossFade("idle");
					transform.LookAt(TotalManager.instance.towerPosition.position);
					animationTime = 3;
					break;
				case State.attack:
					mainAttackTime = 1;
					animation["attack"].wrapMode = WrapMode.Once;
					ChangeAttack();
					break;
				}
			}
			break;
		case State.idle:
			animationTime -= Time.deltaTime;
			if(animationTime <= 0)
			{
				// Integer Random.Range excludes the maximum, so with 4 pathEnd children the index
				// is 0 to 3 and any child can be picked.
				int currentIndex = Random.Range(0,bossManager.pathEnd.childCount);
				Vector3 target = bossManager.pathEnd.GetChild(currentIndex).position;
				endPos = target;
				ChangeWalk(target);
				nextState = State.attack;
			}
		break;
		case State.attack:
			Attack();
			nextState = State.idle;
			transform.LookAt(TotalManager.instance.towerPosition);
			break;
		case State.attack_long:
	
			break;
		case State.skill:
			break;
		case State.die:
			// Clears the pool of every assigned skill prefab before Die runs.
			for(int i = 0;i!=skill.Length;i++)
			{
				if(skill[i]!=null)
					ManagerPool.Clear(skill[i]);
			}
			Die();	
			break;
		case State.rampage:
			break;
		}						
	}
	
	
	///释放召唤技能前摇///
	public override void ReadySkill()
	{
		switch(currentSkillType)
		{			
		case BossSkill.SKill_One:			
			bossBlood.OpenTips("召唤分身",2);
			// Takes the next summon count and removes it, so each cast spawns the next group in
			// the list.
			sumSummon = summonNum[0];
			summonNum.RemoveAt(0);
			transform.LookAt(TotalManager.instance.towerPosition.position);
			skillState = SkillState.Skill_Release;
			// Invincibility spans both skill01 and skill02.
			invincibleTime = animation["skill01"].length + animation["skill02"].length;			
			NGUITools.PlaySound(skillSound01);
			break;
		case BossSkill.Skill_Two:			
			transform.LookAt(TotalManager.instance.towerPosition.position);
			// Waits until the skill01 wind-up started by UpdateMainEvent finishes before playing
			// skill02 and its charge effect.
			if(!animation.IsPlaying("skill01"))
			{				
				NGUITools.PlaySound(skillSound02);
				animation.CrossFade("skill02");
				skillState = SkillState.Skill_Release;
				GameObject readyEffect = ManagerPool.Spawn(skill[0],skillPosition.position,Quaternion.identity);
				readyEffect.transform.parent = skillPosition;
				// The charge effect follows skillPosition and is destroyed after one skill02
				// length.
				Destroy(readyEffect,animation["skill02"].length);
			}
			break;
		case BossSkill.Skill_Three:
			break;
		case BossSkill.Skill_Four:
			break;
		}		
	}
	
	///释放召唤技能///
	public override void ReleaseSkill()
	{
		switch(currentSkillType)
		{
		case BossSkill.SKill_One:
			// Summons once skill02 is playing and queues idle to follow it.
			if(animation.IsPlaying("skill02"))
			{				
				animation.CrossFadeQueued("idle");
				skillState = SkillState.Skill_Loop;
				SommonDogEnemy();				
			}
			break;
		case BossSkill.Skill_Two:
			// The main effect starts only after skill02 ends; it is parented to skillPosition and
			// destroyed after one skill03 length.
			if(!animation.IsPlaying("skill02"))
			{
				animation.CrossFade("skill03");
				skillState = SkillState.Skill_Loop;
				currentSkill = ManagerPool.Spawn(skill[1],skillPosition.position,skillPosition.rotation);
				currentSkill.transform.parent = skillPosition;
				Destroy(currentSkill,animation["skill03"].length);
				// Over the first 30% of skill03 the effect grows to (1, 1, 0.35), the same 30%
				// mark at which LoopSkill starts dealing damage.
				TweenScale.Begin(currentSkill,animation["skill03"].length*0.3f,new Vector3(1,1,0.35f));
				percentBlood = (float)attributes.health/(float)healthMax;
			}
			break;
		case BossSkill.Skill_Three:			
			break;
		case BossSkill.Skill_Four:
			break;
		}		
	}
		
	///召唤技能后摇///
	public override void LoopSkill()
	{
		switch(currentSkillType)
		{
		case BossSkill.SKill_One:
			skillState = SkillState.Skill_End;
			animation.CrossFade("idle");
			state = State.idle;
			break;
		case BossSkill.Skill_Two:
			BaseBossSKill skillScript = null;
			UITweener tween = null;
			if(currentSkill != null)
			{
				// Keeps only the effect's yaw so it lies level whatever the parent's pitch or
				// roll.
				currentSkill.transform.eulerAngles = new Vector3(0,currentSkill.transform.eulerAngles.y,0);
			}
			float currentPercentBlood = (float)attributes.health/(float)healthMax;
			if(animation.IsPlaying("skill03"))
			{
				skillScript = currentSkill.GetComponent<BaseBossSKill>();
				tween = currentSkill.GetComponent<UITweener>();
				// Between 30% and 80% of skill03 a damage component is attached once, the null
				// check stopping duplicates; for a 2 s clip it lasts 1 s and ticks every 0.3 s for
				// damage/5, so 100 damage gives 20 per tick.
				if(animation["skill03"].time < animation["skill03"].length*0.8f &&
					animation["skill03"].time>=animation["skill03"].length*0.3f && skillScript == null)
				{
					skillScript = currentSkill.AddComponent<BaseBossSKill>();
					skillScript.duration = animation["skill03"].length*0.5f;
					skillScript.intervalTime = 0.3f;
					skillScript.damage = attributes.damage/5;
				}
				else if(animation["skill03"].time >= animation["skill03"].length*0.8f && !tween.enabled)
				{
					// Past 80% of skill03 and after the grow tween stops, the damage component is
					// removed and the effect shrinks to nothing over 0.22 s.
					if(skillScript != null)
							Destroy(skillScript);
					TweenScale.Begin(currentSkill,0.22f,new Vector3(0,0,0));	
				}	
				// Losing at least five percentage points of health since the effect started, such
				// as 0.60 at release and 0.55 now, cancels it; the boss plays hurt, the countdown
				// restarts at 10 and break leaves the switch.
				if(percentBlood - currentPercentBlood >= 0.05f)
				{	
					if(currentSkill != null)
							Destroy(currentSkill);
					animation.CrossFade("hurt");
					animationTime = animation["hurt"].length;
					mainEventTime = 10;
					skillState = SkillState.Skill_End;
					animation.CrossFadeQueued("idle");
					state = State.idle;
					break;
				}
			}
			else
			{
				// Once skill03 is over and nothing is playing, the skill ends normally with the
				// same 10-second restart.
				if(!animation.isPlaying)
				{
					mainEventTime = 10;
					skillState = SkillState.Skill_End;
					animation.CrossFade("idle");
					state = State.idle;
				}
			}		
			break;
		case BossSkill.Skill_Three:			
			break;
		case BossSkill.Skill_Four:
			break;
		}
	}
	
	///结束技能///
	public override void EndSkill()
	{
		// Every case is empty; both skills finish inside LoopSkill.
		switch(currentSkillType)
		{
		case BossSkill.SKill_One:			
			break;
		case BossSkill.Skill_Two:			
			break;		
		case BossSkill.Skill_Three:
			break;
		case BossSkill.Skill_Four:
			break;
		}
	}

	
	///召唤敌人///
	public void SommonDogEnemy()
	{
		NGUITools.PlaySound(Resources.Load("Audio/Sound/cloneBoss") as AudioClip);	
		// Spaces sumSummon enemies evenly on a radius-2 circle around the birth point; with 5 they
		// sit 72 degrees apart, and i = 1 gives an offset of about (1.90, 0, 0.62).
		for(int i = 0;i!=sumSummon;i++)
		{
			float eachAngle = (360.0f/sumSummon) * Mathf.Deg2Rad * i;
			Vector3 pos = bossManager.birthPos + 
				new Vector3(Mathf.Sin(eachAngle)*2,0,Mathf.Cos(eachAngle)*2);
			GameObject mEnemy = ManagerPool.Spawn(summonEnemy,pos,Quaternion.identity);
			// Each spawn gets a smoke effect that is removed after one second.
			GameObject smogEffect = Instantiate(smog,pos,Quaternion.identity) as GameObject;
			Destroy(smogEffect,1);
			BaseEnemy mScript = mEnemy.GetComponent<BaseEnemy>();
			// Attributes come from the last row of ProduceEnemy.EnemyData, passing its columns in
			// the order 1, 4, 0, 3, 2.
			int index = ProduceEnemy.EnemyData.Count - 1;
			mScript.attributes = new BaseAttributes((int)ProduceEnemy.EnemyData[index][1],(int)ProduceEnemy.EnemyData[index][4],(int)ProduceEnemy.EnemyData[index][0],
				ProduceEnemy.EnemyData[index][3],(int)ProduceEnemy.EnemyData[index][2]);
			Debug.Log(mScript.attributes.ToString());
			// Each summon walks a two-point path from its spawn point to a random pathEnd child
			// and is registered in enemyArray.
			Transform currentEnd = bossManager.pathEnd.GetChild(Random.Range(0,bossManager.pathEnd.GetChildCount()));
			mScript.end = currentEnd;
			mScript.path = new Vector3[2];
			mScript.path[0] = pos;
			mScript.path[1] = currentEnd.position;			
			ProduceEnemy.enemyArray.Add(mScript);
		}
	}	
	
	public override void InitSound()
	{
		base.InitSound();
		skillSound01 = Resources.Load("Audio/Sound/summonSound") as AudioClip;
		skillSound02 = Resources.Load("Audio/Sound/boss005_skill") as AudioClip;
		rampageSound = Resources.Load("Audio/Sound/bossDie5") as AudioClip;
	}
}
