/*
 * Extends the berserker boss with teleport, summon and freeze skills, each stepped forward by
 * setting skillState in ReadySkill, ReleaseSkill and LoopSkill. The teleport moves the boss to the
 * active event's target position. The summon skill repeats the crazy animation once per count
 * taken from summonNum, and each repetition places two enemies beside the boss. The freeze skill
 * attaches a BossFrozenSkill effect to the boss's root bone.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossSawEvil : BossBerserker {
	
	/// <summary>
	/// 召唤数目的控制器
	/// </summary>
	protected List<int> summonNum;
	
	/// <summary>
	/// 召唤数目
	/// </summary>
	protected int sumSummon;
	
	/// <summary>
	/// 召唤的敌人
	/// </summary>
	protected GameObject  summonEnemy;	
	
	public override void Init ()
	{
		base.Init ();		
		// Assigned after base.Init, so it replaces any value base.Init sets.
		attackPercent = 0.35f;
		summonNum = new List<int>();
		// Repetition counts used front to back: 2, then 3, then 3, each repetition spawning two
		// enemies.
		summonNum.Add(2);
		summonNum.Add(3);
		summonNum.Add(3);

		summonEnemy =  Resources.Load("Prefabs_Monster/Z1_zombie_Z008") as GameObject;
	}
	
	public override void ReadySkill()
	{
		switch(currentSkillType)
		{			
		case BossSkill.SKill_One:			
			skillState = SkillState.Skill_Release;			
			break;
		case BossSkill.Skill_Two:
			bossBlood.OpenTips("召唤支援",2);
			sumSummon = summonNum[0];
			summonNum.RemoveAt(0);
			transform.LookAt(TotalManager.instance.towerPosition.position);
			skillState = SkillState.Skill_Release;
			// Invincibility covers one crazy clip plus one idle clip per repetition, so 3 × (2 s +
			// 1 s) = 9 s.
			invincibleTime = sumSummon *(animation["crazy"].length + animation["idle"].length);
			break;
		case BossSkill.Skill_Three:
			bossBlood.OpenTips("冰冻",2);
			animation.CrossFadeQueued("idle");
			skillState = SkillState.Skill_Release;
			break;
		case BossSkill.Skill_Four:
			break;
		}		
	}
	
	
	public override void ReleaseSkill()
	{
		switch(currentSkillType)
		{
		case BossSkill.SKill_One:			
			render.enabled = false;
			collider.enabled = false;		
			defense.SetActive(false);		
			currentSkill = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/95M_eff01"),transform.position + new Vector3(0,1,0),Quaternion.identity) as GameObject;
			Destroy(currentSkill,1);
			NGUITools.PlaySound(Resources.Load("Audio/Sound/zombieFlash") as AudioClip);			
			skillState = SkillState.Skill_Loop;			
			break;
		case BossSkill.Skill_Two:
			// With nothing playing, the stage passes to LoopSkill, which starts crazy; once crazy
			// passes 56% of its length, two enemies spawn and the remaining count drops by one.
			if(!animation.isPlaying)
			{
				animation.CrossFade("idle");
				skillState = SkillState.Skill_Loop;
			}
			else if(animation["crazy"].time >= animation["crazy"].length*0.56f)
			{
				animation.CrossFadeQueued("idle");
				NGUITools.PlaySound(skillSound01);
				SummonFattyEnemy();
				sumSummon --;			
				skillState = SkillState.Skill_Loop;
			}			
			break;
		case BossSkill.Skill_Three:
			Transform rootBone = (render as SkinnedMeshRenderer).rootBone;
			// Parented to the root bone so the effect follows the boss until BossFrozenSkill
			// detaches it after three seconds.
			GameObject frozenEffect = ManagerPool.Spawn(skill[1],rootBone.position,Quaternion.identity);
			frozenEffect.AddComponent<BossFrozenSkill>();
			frozenEffect.transform.parent = rootBone;
			skillState = SkillState.Skill_Loop;
			break;
		case BossSkill.Skill_Four:
			break;
		}			
	}
	
	public override void LoopSkill()
	{
		switch(currentSkillType)
		{		
		case BossSkill.SKill_One:
			alpha += Time.deltaTime*alphaSpeed;			
			defense.SetActive(false);
			if(alpha <= 0)
			{
				alpha = 1;
				// Reappears at the current event's target and shows the defense object only when
				// that event is invincible.
				transform.position = currentEvent.targetPos;
				Debug.Log(mainEnd);
				transform.LookAt(TotalManager.instance.towerPosition.position);
				currentSkill = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/95M_eff01"),transform.position + new Vector3(0,1,0),Quaternion.identity) as GameObject;
				Destroy(currentSkill,1);
				collider.enabled = true;
				render.enabled = true;
				walkTime = 1;				
				defense.SetActive(currentEvent.isInvincible);
				skillState =  SkillState.Skill_End;
				state = State.idle;
				animation.CrossFade("idle");
			}
			break;
		case BossSkill.Skill_Two:
			// Returns to ReleaseSkill while repetitions remain, so a count of 3 gives three
			// summons and six enemies.
			if(sumSummon > 0 && !animation.isPlaying)
			{
				animation.CrossFade("crazy");
				skillState = SkillState.Skill_Release;
			}
			else if(sumSummon == 0)
			{
				skillState = SkillState.Skill_End;
				state = State.idle;
				animation.CrossFade("idle");
			}         
			break;
		case BossSkill.Skill_Three:			
			// The freeze skill ends once crazy is no longer playing.
			if(!animation.IsPlaying("crazy"))
			{
				skillState = SkillState.Skill_End;
				state = State.idle;
				animation.CrossFade("idle");
			}
			break;
		case BossSkill.Skill_Four:
			break;
		}				
	}
	
	public override void EndSkill()
	{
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
	
	public void SummonFattyEnemy()
	{
		NGUITools.PlaySound(Resources.Load("Audio/Sound/cloneBoss") as AudioClip);	
		Vector3[] pos = new Vector3[2];
		// Two spawn points, two units to either side of the boss.
		pos[0] = transform.position + transform.right*2f;
		pos[1] = transform.position - transform.right*2f;		
				
		for(int i = 0;i!=2;i++)
		{
			GameObject mEnemy = Instantiate(summonEnemy) as GameObject;
			currentSkill = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/95M_eff01"),
				pos[i] + new Vector3(0,1,0),Quaternion.identity) as GameObject;
			Destroy(currentSkill,1);	
			// Keeps summons at least 3 units short of the tower along z, so with the tower at z 10
			// a spawn at z 8 moves to z 6; the flash above uses the unclamped point.
			if(pos[i].z > TotalManager.instance.towerPosition.position.z - 3)
			{
				pos[i].z = TotalManager.instance.towerPosition.position.z - 4;
			}
			mEnemy.transform.position = pos[i];
			mEnemy.transform.LookAt(TotalManager.instance.towerPosition.position);
			BaseEnemy mScript = mEnemy.GetComponent<BaseEnemy>();
			// Looks up the attribute row by prefab name and passes its columns in the order 1, 4,
			// 0, 3, 2.
			int index = bossManager.GetEnemy(summonEnemy.name);
			mScript.attributes = new BaseAttributes((int)ProduceEnemy.EnemyData[index][1],(int)ProduceEnemy.EnemyData[index][4],(int)ProduceEnemy.EnemyData[index][0],
				ProduceEnemy.EnemyData[index][3],(int)ProduceEnemy.EnemyData[index][2]);	
			Debug.Log(mScript.attributes.ToString());
			Transform currentEnd = bossManager.pathEnd.GetChild(Random.Range(0,bossManager.pathEnd.GetChildCount()));
			mScript.end = currentEnd;
			mScript.path = new Vector3[2];
			mScript.path[0] = pos[i];
			mScript.path[1] = currentEnd.position;	
			// Each summon also gets a Despair component and joins enemyArray.
			mEnemy.AddComponent<Despair>();
			ProduceEnemy.enemyArray.Add(mScript);
		}		
	}	
	
	public override void InitSound()
	{
		base.InitSound();
		openSound = Resources.Load("Audio/Sound/boss003_open") as AudioClip;
		rampageSound = Resources.Load("Audio/Sound/rampage1") as AudioClip;
		attackSound = Resources.Load("Audio/Sound/boss003_attack") as AudioClip;
		skillSound01 = Resources.Load("Audio/Sound/boss003_summon") as AudioClip;
		longAttackSound = Resources.Load("Audio/Sound/boss003_attackLong") as AudioClip;
	}
}
