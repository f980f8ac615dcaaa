/*
 * Drives a boss that moves by teleporting and fakes its first death. ChangeWalk starts a
 * vanish-and-reappear skill instead of walking, and UpdateMainEvent alternates that teleport with
 * a two-blade long attack. The first time health runs out, DieCommon and Die divert into a second
 * skill that spawns three clones and brings the boss back with a tenth of its maximum health.
 * isRevive then lets the next death take the base path. alpha, stepped by alphaSpeed every frame,
 * times the fades in both skills.
 */
using UnityEngine;

public class BossRigwarl : BossBerserker {

	public GameObject summonEnemy;
	
	/// <summary>
	/// Three points fixed in ReadySkill and reused by ReleaseSkill as clone spawn positions.
	/// </summary>
	private Vector3[] clonePos;	
	
	/// <summary>
	/// False until the revive completes; decides whether a death is faked or final.
	/// </summary>
	private bool isRevive;
	
	public override  void Init()
	{
		base.Init();
		isRevive = false;
		transform.rotation = Quaternion.identity;
		// Shows the first skill prefab at the birth point for seven seconds.
		GameObject effect = ManagerPool.Spawn(skill[0],bossManager.birthPos,Quaternion.identity);
		Destroy(effect,7);
		// Cancels any pending invoke of OpenShakeGround, which is also overridden below with an
		// empty body.
		CancelInvoke("OpenShakeGround");
	}
	
	public override void Update()
	{
		animation["opening"].wrapMode = WrapMode.Loop;
		// Refreshes invincibleTime to 3 every frame while the looping opening animation plays.
		if(animation.IsPlaying("opening"))
		{
			invincibleTime = 3;
		}
		base.Update();
	}
	
	public override void DieCommon()
	{
		// The first death only plays the die clip; Die then starts the revive.
		if(!isRevive)
		{
			state = State.die;
			animation.CrossFade("die");
		}
		else
		{
			base.DieCommon();
		}
	}	
	
	public override void Die ()
	{
		animation.wrapMode = WrapMode.Once;
		// Waits for the die clip to finish before hiding the boss and starting the revive skill.
		if(!animation.isPlaying)
		{
			if(!isRevive)
			{
				skillState = SkillState.Skill_Ready;
				currentSkillType = BossSkill.Skill_Two;
				render.enabled = false;
				collider.enabled = false;
				state = State.skill;
				// Resets alpha to 1 so ReadySkill's fade starts fresh.
				alpha = 1;
				GameObject effect = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/95M_eff01"),transform.position + new Vector3(0,1,0),Quaternion.identity) as GameObject;
				Destroy(effect,1);	
			}
			else
			{
				base.Die();
			}
		}				
	}
	
	public override void UpdateMainEvent()
	{		
		switch(state)
		{
		case State.idle:
			animationTime -= Time.deltaTime;
			if(animationTime <= 0)
			{
				switch(nextState)
				{
				case State.skill:
					// The teleport target is a random entry of longAttackPos.
					Vector3 target = longAttackPos[Random.Range(0,longAttackPos.Length)];
					ChangeWalk(target);
					break;
				case State.attack_long:
					mainAttackTime = 1;
					ChangeAttackLong();
					animation.CrossFade("skill");
					break;
				}
			}
			break;
		case State.skill:
			// Makes the idle that follows a teleport end in a long attack.
			nextState = State.attack_long;
			break;
		case State.attack_long:
			AttackLong();
			// Makes the idle that follows a long attack end in another teleport.
			nextState = State.skill;
			animationTime = 2;
			break;
		case State.die:
			Die();
			break;
		}
	}	
	
	public override void ReadySkill()
	{
		switch(currentSkillType)
		{			
		case BossSkill.SKill_One:			
			skillState = SkillState.Skill_Release;			
			break;
		case BossSkill.Skill_Two:
			// With alphaSpeed at -1, as ChangeWalk sets it, alpha falls from 1 to 0 in about a
			// second. Then three points 120 degrees apart at radius 2 around the boss are fixed; i
			// = 1 gives an offset of about (1.73, 0, -1.0).
			alpha += Time.deltaTime*alphaSpeed;
			if(alpha <= 0)
			{
				clonePos = new Vector3[3];
				for(int i = 0;i!=3;i++)
				{
					float eachAngle = (360.0f/3) * Mathf.Deg2Rad * i;
					clonePos[i] = transform.position + 
						new Vector3(Mathf.Sin(eachAngle)*2,0,Mathf.Cos(eachAngle)*2);
					GameObject effect = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/95M_eff01"),clonePos[i] + new Vector3(0,1,0),Quaternion.identity) as GameObject;
					Destroy(effect,1);	
				}
				alpha = 1;
				skillState = SkillState.Skill_Release;
			}
			break;
		case BossSkill.Skill_Three:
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
			// Hides the boss, disables its collider and defense object, and plays a flash to begin
			// the teleport.
			render.enabled = false;
			collider.enabled = false;		
			defense.SetActive(false);		
			currentSkill = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/95M_eff01"),transform.position + new Vector3(0,1,0),Quaternion.identity) as GameObject;
			Destroy(currentSkill,1);
			NGUITools.PlaySound(Resources.Load("Audio/Sound/zombieFlash") as AudioClip);	
			skillState = SkillState.Skill_Loop;
			break;
		case BossSkill.Skill_Two:
			alpha += Time.deltaTime*alphaSpeed;
			// Once alpha drops to 0.5, three clones appear, each given healthMax * 0.1 as its
			// first attribute value (500 when healthMax is 5000) and a path to a random pathEnd
			// child.
			if(alpha<=0.5f)
			{
				for(int i = 0;i != 3;i++)
				{
					GameObject clone = Instantiate(summonEnemy,clonePos[i],Quaternion.identity) as GameObject;
					BaseEnemy logic = clone.GetComponent<BaseEnemy>();
					logic.attributes = new BaseAttributes((int)(healthMax * 0.1f),5,0,1.5f,0);
					Transform currentEnd = bossManager.pathEnd.GetChild(Random.Range(0,bossManager.pathEnd.GetChildCount()));
					logic.end = currentEnd;
					logic.path = new Vector3[2];
					logic.path[0] = clonePos[i];
					logic.path[1] = currentEnd.position;			
					ProduceEnemy.enemyArray.Add(logic);
				}											
				skillState = SkillState.Skill_Loop;
				alpha = 1;
			}
			break;
		case BossSkill.Skill_Three:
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
			// After the fade the boss reappears at the endPos stored by ChangeWalk, facing the
			// tower.
			if(alpha <= 0)
			{
				alpha = 1;
				transform.position = endPos;
				transform.LookAt(TotalManager.instance.towerPosition.position);
				currentSkill = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/95M_eff01"),transform.position + new Vector3(0,1,0),Quaternion.identity) as GameObject;
				Destroy(currentSkill,1);
				collider.enabled = true;
				render.enabled = true;
				walkTime = 1;				
				skillState =  SkillState.Skill_End;
				state = State.idle;
				animation.CrossFade("idle");
			}
			break;
		case BossSkill.Skill_Two:
			alpha += Time.deltaTime*alphaSpeed;
			if(alpha <= 0)
			{				
				GameObject effect = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/95M_eff01"),transform.position + new Vector3(0,1,0),Quaternion.identity) as GameObject;
				Destroy(effect,1);		
				render.enabled = true;
				collider.enabled = true;
				// Revives with 10% of maximum health, and setting isRevive makes the next death
				// final.
				attributes.health = (int)(healthMax * 0.1f);
				isRevive = true;
				skillState = SkillState.Skill_End;
				state = State.idle;
				animation.CrossFade("crazy");
				NGUITools.PlaySound(Resources.Load("Audio/Sound/boss006_Revive") as AudioClip);
			}			
			break;
		case BossSkill.Skill_Three:			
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
	
	public override void ChangeWalk (Vector3 target)
	{
		// Sets up the teleport skill instead of walking: alpha counts down from 1 at -1 per
		// second, and endPos holds the destination LoopSkill uses.
		alpha = 1;
		alphaSpeed = -1;
		state = State.skill;
		skillState = SkillState.Skill_Ready;
		currentSkillType = BossSkill.SKill_One;
		startPos = transform.position;
		endPos = target;
		animation.CrossFade("idle");
	}

	public override void AttackLong ()
	{
		
		// Fires once the skill clip passes 60% of the attack clip's length; isAttack blocks
		// repeats and mainAttackTime counts the volleys left.
		if(animation["skill"].time >= animation["attack"].length*0.6f && !isAttack && mainAttackTime != 0)
		{
			NGUITools.PlaySound(longAttackSound);
			for(int i = 0;i!=2;i++)
			{
				GameObject blade = Instantiate(longAttack,swordPos.position,Quaternion.identity) as GameObject;
				SwordCurve sc = blade.AddComponent<SwordCurve>();
				// The two blades get SwordCurve types 0 and 1, each dealing half the boss damage.
				sc.type = (SwordCurve.Type)i;
				sc.damage = attributes.damage/2;
			}												
			isAttack = true;
			mainAttackTime --;
		}
		// With no volleys left and the animation stopped, the boss idles for 2 s.
		if(mainAttackTime == 0 && !animation.isPlaying)
		{
			state = State.idle;			
			animation["idle"].wrapMode = WrapMode.Loop;
			animation.CrossFade("idle");
			transform.LookAt(TotalManager.instance.towerPosition.position);
			animationTime = 2;					
		}
	}	

	public override void OpenShakeGround ()
	{

	}	
	
	public override void InitSound()
	{
		base.InitSound();
		longAttackSound = Resources.Load("Audio/Sound/boss006_attack") as AudioClip;
		dieSound = Resources.Load("Audio/Sound/boss006_Die") as AudioClip;
	}
	
}
