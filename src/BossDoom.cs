/*
 * Drives a boss whose behaviour is a fixed chain of scripted events from the boss manager.
 * CheckState runs the chain: when an event's end condition is met it is marked ended, and every
 * unfinished event that depends on an ended event is started through ResetState. Skill events go
 * through the shared ready, release, loop and end phases. EndSkill advances a four-skill rotation
 * each time a skill ends: teleport, fading teleport, clone summon, and a fourth skill with no
 * action here. Die waits for the death clip to finish before it destroys the spawned clones and
 * clears the pending waves.
 */
using UnityEngine;
using System.Collections.Generic;
public class BossDoom : BaseBoss {
	public GameObject clone;
	/// <summary>
	/// Clones spawned by the summon skill; they are kept so Die can remove them with the boss.
	/// </summary>
	protected List<GameObject> cloneObject = new List<GameObject> ();

	void Start () {
		Init ();
		currentSkillType = BossSkill.SKill_One;
	}

	public override void Update () {
		base.Update ();
	}

	public override void Die () {
		animation.wrapMode = WrapMode.Once;
		// Cleanup waits until the death clip, now set to play once, has finished.
		if (!animation.isPlaying) {
			for (int i = 0; i != cloneObject.Count; i++) {
				Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/95M_eff01"),cloneObject[i].transform.position+new Vector3(0,1f,0), Quaternion.identity);
				Destroy (cloneObject[i]);
			}
			cloneObject.Clear ();
			if (bossManager.currentWave != null) {
				bossManager.currentWave.enemy.Clear ();
				bossManager.currentWave.enemyTime.Clear ();
			}
			// Wave data is cleared along with the current wave, so no further enemies spawn after
			// the boss dies.
			ProduceEnemy.waveData.Clear ();
			ProduceEnemy.enemyArray.Remove(this);
			ManagerPool.Destroy(gameObject);
		}
	}

	public override void UpdateSkill () {
		base.UpdateSkill ();
	}

	public override void ReadySkill () {
		switch (currentSkillType) {
		case BossSkill.SKill_One:
			skillState = SkillState.Skill_Release;
			break;
		case BossSkill.Skill_Two:
			skillState = SkillState.Skill_Release;
			break;
		case BossSkill.Skill_Three:
			transform.LookAt (TotalManager.instance.towerPosition.position);
			animation ["crazy"].wrapMode = WrapMode.Once;
			// Release is delayed until the rage clip is halfway through.
			if (animation ["crazy"].time >= animation ["crazy"].length * 0.5f) {
				bossBlood.OpenTips ("召唤分身");
				skillState = SkillState.Skill_Release;
			}
			break;
		case BossSkill.Skill_Four:
			skillState = SkillState.Skill_Release;
			break;
		}
	}

	public override void ReleaseSkill () {
		switch (currentSkillType) {
		// This case is empty, so it falls through: skills one and two share the same vanish step.
		case BossSkill.SKill_One:

		case BossSkill.Skill_Two:
			render.enabled = false;
			collider.enabled = false;
			defense.SetActive (false);
			// The effect is spawned 1 unit above the boss's position and destroyed after 1 second.
			currentSkill = Instantiate (Resources.Load ("Prefabs_Effect/Effect_Bullet/95M_eff01"), transform.position + new Vector3 (0, 1, 0), Quaternion.identity) as GameObject;
			Destroy (currentSkill, 1f);
			NGUITools.PlaySound (skillSound01);
			skillState = SkillState.Skill_Loop;
			break;
		case BossSkill.Skill_Three:
			NGUITools.PlaySound (skillSound03);
			Transform clonePoints = bossManager.transform.FindChild ("ClonePoint");
			// One clone per child of "ClonePoint". Each clone gets a projectile that tweens from
			// the boss to its point over 0.5 s.
			for (int i = 0; i != clonePoints.childCount; i++) {
				Instantiate (Resources.Load ("Prefabs_Effect/Effect_Bullet/95M_eff01"), clonePoints.GetChild (i).position + new Vector3 (0, 1f, 0), Quaternion.identity);
				GameObject go = Instantiate (clone) as GameObject;
				go.transform.position = clonePoints.GetChild (i).position;
				go.transform.LookAt (TotalManager.instance.towerPosition.position);
				go.GetComponent<CloneBossDoom> ().damage = attributes.damage;
				cloneObject.Add (go);
				GameObject bulletGo = Instantiate (skill [0], transform.position, Quaternion.identity) as GameObject;
				bulletGo.SetActive (true);
				TweenPosition.Begin (bulletGo, 0.5f, clonePoints.GetChild (i).position + new Vector3 (0, 1f, 0));
				Destroy (bulletGo, 1f);
			}
			skillState = SkillState.Skill_Loop;
			break;
		case BossSkill.Skill_Four:
			break;
		}
	}

	public override void LoopSkill () {
		switch (currentSkillType) {
		case BossSkill.SKill_One:
			// Skill one reappears immediately at the event's target point; skill two waits for the
			// fade below.
			transform.position = mainEnd;
			transform.LookAt (TotalManager.instance.towerPosition.position);
			collider.enabled = true;
			render.enabled = true;
			defense.SetActive(currentEvent.isInvincible);
			skillState = SkillState.Skill_End;
			break;
		case BossSkill.Skill_Two:
			// alpha moves by alphaSpeed per second, and the reappearance happens on the first
			// frame it is at 0.25 or below.
			alpha += Time.deltaTime * alphaSpeed;
			if (alpha <= 0.25f) {
				alpha = 1f;
				transform.position = mainEnd;
				transform.LookAt (TotalManager.instance.towerPosition.position);
				currentSkill = Instantiate (Resources.Load ("Prefabs_Effect/Effect_Bullet/95M_eff01"), transform.position + new Vector3 (0, 1, 0), Quaternion.identity) as GameObject;
				Destroy (currentSkill, 1f);
				collider.enabled = true;
				render.enabled = true;
				defense.SetActive (currentEvent.isInvincible);
				skillState = SkillState.Skill_End;
				
			}
			break;
		case BossSkill.Skill_Three:
			if (!animation.IsPlaying ("crazy")) {
				skillState = SkillState.Skill_End;
			}
			break;
		case BossSkill.Skill_Four:
			break;
		}
	}

	/// <summary>
	/// Advances the rotation One → Two → Three → Four → One. Skill_Max marks the skill as finished
	/// for the ReleaseSkill_End check.
	/// </summary>
	public override void EndSkill () {
		switch (currentSkillType) {
		case BossSkill.SKill_One:
			if (!animation.isPlaying) {
				currentSkillType = BossSkill.Skill_Two;
				skillState = SkillState.Skill_Max;
				// Setting walkTime to 1 marks the walk Lerp as complete at its end point.
				walkTime = 1f;
				animation.CrossFade ("idle");
			}
			break;
		case BossSkill.Skill_Two:
			if (!animation.isPlaying) {
				currentSkillType = BossSkill.Skill_Three;
				skillState = SkillState.Skill_Max;
				walkTime = 1f;
				animation.CrossFade("idle");
			}
			break;
		case BossSkill.Skill_Three:
			currentSkillType = BossSkill.Skill_Four;
			skillState = SkillState.Skill_Max;
			animation.CrossFade("idle");
			break;
		case BossSkill.Skill_Four:
			currentSkillType = BossSkill.SKill_One;
			skillState = SkillState.Skill_Max;
			break;
		}
		Debug.Log (currentSkillType);
	}

	/// <summary>
	/// Requires currentEvent to be set. After the end check, the whole event list is scanned;
	/// several dependents can start in the same frame, and the last non-summon one becomes
	/// currentEvent.
	/// </summary>
	public override void CheckState () {
		switch (currentEvent.endCondition) {
		case ProduceBoss.EndConditon.Animation_End:
			if (!animation.isPlaying) {
				currentEvent.isEnd = true;
			}
			break;
		case ProduceBoss.EndConditon.Move_End:
			if (transform.position == mainEnd && walkTime >= 1f) {
				currentEvent.isEnd = true;
			}
			break;
		case ProduceBoss.EndConditon.AttackMove_End:
			if (transform.position == mainEnd && walkTime >= 1f) {
				currentEvent.isEnd = true;
			}
			break;
		case ProduceBoss.EndConditon.BloodValue_End:
			if ((((float)attributes.health / (float)healthMax) * 100) <= currentEvent.endBlood) {
				currentEvent.isEnd = true;
			}
			break;
		case ProduceBoss.EndConditon.ReleaseSkill_End:
			// Skill_Max is also accepted, because EndSkill moves the skill state straight to it.
			if (skillState == SkillState.Skill_End || skillState == SkillState.Skill_Max) {
				if (animation.IsPlaying ("idle")) {
					currentEvent.isEnd = true;
				}
			}
			break;
		}
		
		for (int i = 0; i != bossManager.bossEvent.Count; i++) {
			ProduceBoss.BossEvent tempEvent = bossManager.bossEvent [i];
			if (tempEvent.relyEvent != null && tempEvent.relyEvent.isEnd && !tempEvent.isEnd && tempEvent != currentEvent) {
				ResetState (tempEvent);
			} 
		}
	}

	public void ResetState (ProduceBoss.BossEvent tempEvent) {
		if (tempEvent.endCondition != ProduceBoss.EndConditon.AppearEnemy_End) {
			isReleaseSkill = false;
			isAttack = false;
			currentEvent = tempEvent;
			collider.enabled = true;
			animation ["attack"].wrapMode = WrapMode.Loop;
			animation ["walk"].wrapMode = WrapMode.Loop;
			walkTime = 0f;
			state = tempEvent.state;
			startPos = transform.position;
			ResetAnimation (0f);
			// The close sound plays only when immunity is turned off; the open sound and tip play
			// whenever the new event is invincible.
			if (defense.active && !currentEvent.isInvincible) {
				NGUITools.PlaySound (Resources.Load ("Audio/Sound/defenseClose") as AudioClip);
			} else if (currentEvent.isInvincible) {
				bossBlood.OpenTips ("免伤");
				NGUITools.PlaySound (Resources.Load ("Audio/Sound/defenseOpen") as AudioClip);
			}
			defense.SetActive (currentEvent.isInvincible);
			if (state == State.skill) {
				skillState = SkillState.Skill_Ready;
			}
		}
		switch (tempEvent.endCondition) {
		case ProduceBoss.EndConditon.AppearEnemy_End:
			EnemySupport (tempEvent);
			break;
		case ProduceBoss.EndConditon.Animation_End:
			mainEnd = endPos = startPos;
			break;
		case ProduceBoss.EndConditon.Move_End:
			// The boss walks to the first intermediate point of MiddleEndGroup and consumes it.
			// mainEnd holds the next endGroup entry as the final target.
			mainEnd = tempEvent.targetPos = endGroup[endGroupIndex];
			endPos = MiddleEndGroup[0];
			MiddleEndGroup.RemoveAt(0);
			endGroupIndex++;
			break;
		case ProduceBoss.EndConditon.BloodValue_End:
			mainEnd = endPos = transform.position;
			break;
		case ProduceBoss.EndConditon.AttackMove_End:
			mainEnd = tempEvent.targetPos = endGroup [0];
			// The final intermediate slot is overwritten with endGroup[0], so this route ends back
			// at the first end point.
			MiddleEndGroup[MiddleEndGroup.Count -1] = endGroup[0];
			endPos = MiddleEndGroup[0];
			MiddleEndGroup.RemoveAt(0);
			endGroupIndex ++;
			break;
		}
	}
	
	public override void InitSound () {
		base.InitSound ();
		skillSound01 = Resources.Load ("Audio/Sound/zombieFlash") as AudioClip;
		longAttackSound = Resources.Load ("Audio/Sound/boss001_long")as AudioClip;
		rampageSound = Resources.Load ("Audio/Sound/rampage1") as AudioClip;
		skillSound03 = Resources.Load ("Audio/Sound/cloneBoss") as AudioClip;
	}
}
