/*
 * Drives a boss that alternates between a scripted event mode and a default roaming loop. Init
 * caches the roaming points and picks the first event. After that, Update runs each frame: it
 * advances walk and invincibility timers, then calls UpdateBoss while an event is active or
 * UpdateMainEvent when none is. CheckState runs after that step every frame. It closes finished
 * events, lets CheckStage retire health stages, and selects the next event by health window and
 * level. With no event, the boss walks to a random roaming point, fires long attacks, idles, and
 * repeats.
 */
using UnityEngine;

public class BossBerserker : BaseBoss {
	/// <summary>
	/// Countdown in seconds for idle pauses; idle transitions and the Animation_End condition fire
	/// once it reaches zero.
	/// </summary>
	protected float animationTime;
	/// <summary>
	/// Seconds of damage immunity left; Hit ignores damage while it is above zero and the defense
	/// object is shown only then.
	/// </summary>
	protected float invincibleTime;
	/// <summary>
	/// Fraction of the attack clip after which a hit lands, so with a 2 s clip the hit fires at
	/// 0.76 s of each loop.
	/// </summary>
	protected float attackPercent = 0.38f;
	/// <summary>
	/// Hits left in the current roaming long-attack volley; reset to 2, 3 or 4 on each arrival.
	/// </summary>
	protected int mainAttackTime = 3;
	/// <summary>
	/// Roaming destinations: every child of the "Final" transform, plus the spawn position as the
	/// last entry.
	/// </summary>
	protected Vector3[] longAttackPos;
	protected float mainEventTime = 10f;
	/// <summary>
	/// State to enter when the roaming idle countdown ends; it alternates between attack_long and
	/// walk.
	/// </summary>
	protected State nextState;

	public override void Init () {
		InitSound ();
		bossManager = (ProduceBoss)ProduceEnemy.instance;
		finalPath = bossManager.transform.FindChild ("Final");
		// One extra slot holds the spawn position, so the boss can also return to where it
		// appeared.
		longAttackPos = new Vector3[finalPath.childCount + 1];
		for (int i = 0; i != finalPath.childCount; i++) {
			longAttackPos[i] = finalPath.GetChild (i).position;
		}
		longAttackPos [finalPath.childCount] = bossManager.birthPos;
		render.enabled = false;
		state = State.Max_;
		currentSkill = null;
		alphaSpeed = -1;
		for (int i = 0; i != skill.Length; i++) {
			ManagerPool.AddPool (skill [i], 2);
		}
		currentSkillType = BossSkill.SKill_One;
		healthMax = attributes.health;
		hitDamage = Hit;
		dead = DieCommon;
		// Runs once before the first frame so an event matching full health can start immediately.
		CheckState ();
		Debug.Log ("init the boss");
	}

	public override void Update () {
		if (TotalManager.GAMESTATE == GameState.RUN) {
			animation.enabled = true;
			// When a looping attack clip wraps, its time is reset and isAttack is cleared, so the
			// next loop can land one more hit.
			if (animation ["attack"].time >= animation ["attack"].length) {
				animation ["attack"].time = 0; 	
				isAttack = false;
			}
			// walkTime is the Lerp fraction from startPos to endPos; for example, 10 units at
			// speed 2 reaches 1 after 5 seconds, and Lerp clamps anything beyond that.
			walkTime += (mainSpeed / Vector3.Distance (startPos, endPos)) * Time.deltaTime;
			invincibleTime -= Time.deltaTime; 
			// The defense object is still active on the frame the timer runs out, so the close
			// sound plays once, just before SetActive hides it.
			if (invincibleTime <= 0f && defense.active) {
				NGUITools.PlaySound (Resources.Load ("Audio/Sound/defenseClose") as AudioClip);
			}
			defense.SetActive (invincibleTime > 0f);
			if (currentEvent != null) {
				UpdateBoss ();
			} else {
				UpdateMainEvent ();
			}
			// Skill, event and rage checks stop once dying so the die branch can finish
			// undisturbed.
			if (state != State.die) {
				UpdateSkill ();
				CheckState ();
				CheckRampage ();
				CheckWeak ();
			}
		} else {
			animation.enabled = false;
		}
	}

	public override void UpdateBoss () {
		switch (state) {
		case State.walk:
			transform.position = Vector3.Lerp (startPos, endPos, walkTime);
			break;
		case State.idle:
			transform.LookAt (TotalManager.instance.towerPosition.position);
			animationTime -= Time.deltaTime;
			break;
		case State.attack:
			Attack ();
			transform.LookAt (TotalManager.instance.towerPosition);
			break;
		case State.attack_long:
			AttackLong ();
			transform.LookAt (TotalManager.instance.towerPosition);
			break;
		case State.skill:
			break;
		case State.rampage:
			break;
		case State.die:
			Debug.Log ("aaaaaaaaaaaaaaa");
			for (int i = 0; i != skill.Length; i++) {
				if (skill [i] != null) {
					ManagerPool.Clear(skill[i]);
				}
			}
			Die ();
			break;
		}
	}

	/// <summary>
	/// Roaming loop used when no event is active: walk, idle 3 s, a volley of long attacks, idle 2
	/// s, then walk to another random roaming point.
	/// </summary>
	public virtual void UpdateMainEvent () {
		switch (state) {
		case State.walk:
			transform.position = Vector3.Lerp (startPos, endPos, walkTime);
			transform.LookAt (endPos);
			// Exact position equality holds once walkTime reaches 1, because Lerp then returns
			// endPos itself.
			if (transform.position == endPos) {
				state = State.idle;
				animation ["idle"].wrapMode = WrapMode.Loop;
				animation.CrossFade ("idle");
				transform.LookAt (TotalManager.instance.towerPosition.position);
				animationTime = 3f;
				// Integer Random.Range excludes the upper bound, so the volley has 2 to 4 shots.
				mainAttackTime = Random.Range (2, 5);
				nextState = State.attack_long;
			}
			break;
		case State.idle:
			animationTime -= Time.deltaTime;
			if (animationTime <= 0f) {
				switch (nextState) {
				case State.walk:
					Vector3 target = longAttackPos [Random.Range (0, longAttackPos.Length)];
					ChangeWalk (target);
					break;
				case State.attack_long:
					ChangeAttackLong ();
					break;
				}
			}
			break;
		case State.attack:
			break;
		case State.attack_long:
			AttackLong ();
			// Set every frame during the volley so that the idle that AttackLong enters afterwards
			// leads to walking.
			nextState = State.walk;
			transform.LookAt (TotalManager.instance.towerPosition);
			break;
		case State.skill:
			break;
		case State.rampage:
			break;
		case State.die:
			for (int i = 0; i != skill.Length; i++) {
				if (skill [i] != null) {
					ManagerPool.Clear(skill[i]);
				}
			}
			Die ();
			break;
		}
	}

	public override void Attack () {
		if (currentEvent == null) {
			// Fires at most once per clip loop: isAttack blocks repeats until Update clears it at
			// the end of the clip.
			if (animation ["attack"].time >= animation ["attack"].length * attackPercent && !isAttack && mainAttackTime != 0) {
				NGUITools.PlaySound (attackSound);
				Defense.instanse.DefenseHit (attributes.damage);
				mainAttackTime--;
				isAttack = true;
				Debug.Log (mainAttackTime);
			} else if (mainAttackTime == 0 && !animation.isPlaying) {
				Vector3 target = longAttackPos [Random.Range (0, longAttackPos.Length)];
				ChangeWalk (target);
			}
		} else {
			if (animation ["attack"].time >= animation ["attack"].length * attackPercent && !isAttack && currentEvent.attackTime > 0) {
				NGUITools.PlaySound (attackSound);
				Defense.instanse.DefenseHit (attributes.damage);
				isAttack = true;
				currentEvent.attackTime--;
				if (currentEvent.attackTime == 0) {
					// Switching to Once lets the clip stop after this last hit, which releases the
					// idle crossfade below and the Attack_End check in CheckState.
					animation ["attack"].wrapMode = WrapMode.Once;
				}
			} 
			if (currentEvent.attackTime == 0 && !animation.isPlaying) {
				animation ["attack"].wrapMode = WrapMode.Loop;
				animation.CrossFade ("idle");
			}
		}
	}

	/// <summary>
	/// Same timing scheme as Attack, but each hit spawns a sword projectile that carries the damage
	/// instead of hitting the defense directly.
	/// </summary>
	public override void AttackLong () {
		if (currentEvent == null) {
			if (animation ["attack"].time >= animation ["attack"].length * attackPercent && !isAttack && mainAttackTime != 0) {
				NGUITools.PlaySound (longAttackSound);
				GameObject go = Instantiate (longAttack, swordPos.position, Quaternion.identity) as GameObject;
				SwordCurve curve = go.AddComponent<SwordCurve> ();
				curve.damage = attributes.damage;
				// Zero rotation speed keeps the spawned projectile from spinning.
				curve.rotateSpeed = 0f;
				isAttack = true;
				mainAttackTime--;
				if (mainAttackTime == 0) {
					animation ["attack"].wrapMode = WrapMode.Once;
				}
			} else if (mainAttackTime == 0 && !animation.isPlaying) {
				state = State.idle;
				animation ["attack"].wrapMode = WrapMode.Loop;
				animation ["idle"].wrapMode = WrapMode.Loop;
				animation.CrossFade ("idle");
				transform.LookAt (TotalManager.instance.towerPosition.position);
				// Shorter pause than after walking; UpdateMainEvent then follows nextState, which
				// is already walk.
				animationTime = 2f;
			}
		} else {
			if (animation ["attack"].time >= animation ["attack"].length * attackPercent && !isAttack && currentEvent.attackTime > 0) {
				NGUITools.PlaySound (longAttackSound);
				GameObject go = Instantiate (longAttack, swordPos.position, Quaternion.identity) as GameObject;
				SwordCurve curve = go.AddComponent<SwordCurve> ();
				curve.damage = attributes.damage;
				curve.rotateSpeed = 0f;
				isAttack = true;
				currentEvent.attackTime--;
				if (currentEvent.attackTime == 0) {
					animation ["attack"].wrapMode = WrapMode.Once;
				}
			}
			if (currentEvent.attackTime == 0 && !animation.isPlaying) {
				animation ["attack"].wrapMode = WrapMode.Loop;
				animation.CrossFade ("idle");
			}
		}
	}

	public override bool Hit (int damage) {
		// Returns false without applying damage while immune; otherwise the result comes from
		// Damage.
		if (invincibleTime <= 0) {
			return Damage (damage);
		}
		return false;
	}

	public override void ReadySkill () {
		switch (currentSkillType) {
		case BossSkill.SKill_One:
			skillState = SkillState.Skill_Release;
			break;
		case BossSkill.Skill_Two:
			break;
		case BossSkill.Skill_Three:
			skillState = SkillState.Skill_Release;
			break;
		case BossSkill.Skill_Four:
			break;
		}
	}

	public override void ReleaseSkill () {
		switch (currentSkillType) {
		case BossSkill.SKill_One:
			// The stomp lands halfway through the skill clip, and it only hurts the tower if the
			// impact point is within 3 units.
			if (animation ["skill"].time >= animation ["skill"].length * 0.5f) {
				NGUITools.PlaySound (skillSound01);
				if (Vector3.Distance (skillPosition.position, TotalManager.instance.towerPosition.position) <= 3f) {
					Defense.instanse.DefenseHit (8);
				}
				GameObject go = ManagerPool.Spawn (skill [1], skillPosition.position, Quaternion.identity);
				// The pooled effect is destroyed by timer after 3 seconds.
				Destroy (go, 3f);
				skillState = SkillState.Skill_Loop;
			}
			break;
		case BossSkill.Skill_Two:
			break;
		case BossSkill.Skill_Three:
			skillState = SkillState.Skill_Release;
			break;
		case BossSkill.Skill_Four:
			break;
		}
	}

	public override void LoopSkill () {
		switch (currentSkillType) {
		case BossSkill.SKill_One:
			if (!animation.IsPlaying ("skill")) {
				skillState = SkillState.Skill_End;
				animation.CrossFade ("idle");
				state = State.idle;
			}
			break;
		case BossSkill.Skill_Two:
			break;
		case BossSkill.Skill_Three:
			skillState = SkillState.Skill_Release;
			break;
		case BossSkill.Skill_Four:
			break;
		}
	}

	public override void EndSkill () {
		switch (currentSkillType) {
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

	/// <summary>
	/// Event selection: finish the current event, let CheckStage retire stages, then scan the
	/// current stage for an event whose health window contains the current percentage.
	/// </summary>
	public override void CheckState () {
		ProduceBoss.BossEvent previousEvent = currentEvent;
		// Percent of starting health, taken before any stage or event change this frame; for
		// example, 450 of 1000 gives 45.
		float healthPercent = ((float)attributes.health / (float)healthMax) * 100;
		if (currentEvent != null) {
			switch (currentEvent.endCondition) {
			case ProduceBoss.EndConditon.AppearEnemy_End:
				currentEvent.isEnd = true;
				break;
			case ProduceBoss.EndConditon.Animation_End:
				if (animationTime <= 0f && animation.IsPlaying ("idle")) {
					currentEvent.isEnd = true;
				}
				break;
			case ProduceBoss.EndConditon.Move_End:
				if (walkTime >= 1f && transform.position == mainEnd) {
					currentEvent.isEnd = true;
				}
				break;
			case ProduceBoss.EndConditon.ReleaseSkill_End:
				if (skillState == SkillState.Skill_End && animation.IsPlaying ("idle")) {
					currentEvent.isEnd = true;
				}
				break;
			case ProduceBoss.EndConditon.Attack_End:
				if (currentEvent.attackTime <= 0 && animation.IsPlaying ("idle")) {
					currentEvent.isEnd = true;
				}
				break;
			}
			if (currentEvent.isEnd) {
				currentEvent = null;
			}
		}
		CheckStage ();
		ProduceBoss.BossEvent select = null;
		for (int i = 0; i != currentStage.bossEvent.Count; i++) {
			ProduceBoss.BossEvent tempEvent = currentStage.bossEvent[i];
			// Window check, inclusive at both ends: an event with startBlood 60 and endBlood 40 is
			// eligible at 45.
			if (healthPercent >= tempEvent.endBlood && healthPercent <= tempEvent.startBlood && !tempEvent.isEnd) {
					// When idle, the first eligible event in list order wins at once.
					if (currentEvent == null && state != State.skill) {
							select = tempEvent;
							break;
					} else {
						// When an event is running, only a higher eventLevel can preempt it, and
						// any dependency must already be finished. The loop does not break, so the
						// last qualifying entry wins.
						if (currentEvent != tempEvent && state != State.skill) {
							if (tempEvent.relyEvent != null) {
								if(tempEvent.relyEvent.isEnd && tempEvent.eventLevel > currentEvent.eventLevel) {
									select = tempEvent;
									Debug.Log(tempEvent.ToString());
			}
						} else if (tempEvent.relyEvent == null && tempEvent.eventLevel > currentEvent.eventLevel) {
									select = tempEvent;
									Debug.Log(tempEvent.ToString());
								}
							}
						}
					
			}
		}
		if (select != null && state != State.skill) {
			ResetState (select);
		} else if (previousEvent != null && currentEvent == null) {
			Vector3 target = longAttackPos [Random.Range (0, longAttackPos.Length)];
			ChangeWalk (target);
		}
	}

	void OnGUI () {
		GUILayout.Label (((float)attributes.health / (float)healthMax * 100).ToString ());
	}

	/// <summary>
	/// Starts an event. AppearEnemy_End events only summon support and never become currentEvent.
	/// Every other kind resets timers and flags and keeps the boss in place, unless it is a move.
	/// </summary>
	public void ResetState (ProduceBoss.BossEvent tempEvent) {
		if (tempEvent.endCondition == ProduceBoss.EndConditon.AppearEnemy_End) {
			EnemySupport (tempEvent);
		} else {
			render.enabled = true;
			currentEvent = tempEvent;
			walkTime = 0f;
			isReleaseSkill = false;
			isAttack = false;
			collider.enabled = true;
			animation.wrapMode = WrapMode.Once;
			animation ["walk"].wrapMode = WrapMode.Loop;
			animation ["attack"].wrapMode = WrapMode.Loop;
			state = tempEvent.state;
			startPos = transform.position;
			animationTime = ResetAnimation (0.4f);
			// Start and end are the same point, so a walk state stands still unless Move_End
			// replaces the target below.
			endPos = mainEnd = transform.position;
			if (tempEvent.isInvincible) {
				NGUITools.PlaySound (Resources.Load ("Audio/Sound/defenseOpen") as AudioClip);
				invincibleTime = 5f;
				bossBlood.OpenTips ("免伤",invincibleTime);
			}
			switch (tempEvent.endCondition) {
			case ProduceBoss.EndConditon.Attack_End:
				// An attackTime of -1 means no limit was set; it is replaced by 5 long shots or 3
				// melee hits. The event object itself is changed, so the default stays on it.
				if (tempEvent.attackTime == -1) {
					if(tempEvent.state == State.attack_long) {
						tempEvent.attackTime = 5;
					}else{
						tempEvent.attackTime = 3;
					}
				}
				break;
			case ProduceBoss.EndConditon.Move_End:
				endPos = mainEnd = currentEvent.targetPos;
				transform.LookAt (endPos);
				break;
			case ProduceBoss.EndConditon.ReleaseSkill_End:
				skillState = SkillState.Skill_Ready;
				if (tempEvent.skillType != BossSkill.Skill_Max) {
					currentSkillType = tempEvent.skillType;
				}
				break;
			case ProduceBoss.EndConditon.Animation_End:
				animation.CrossFadeQueued ("idle");
				break;
			}
		}
	}

	/// <summary>
	/// Retires health stages. When health falls to a stage's endBlood or below, all of its events
	/// are marked ended, it is dropped, and the next stage is checked the same way.
	/// </summary>
	public virtual void CheckStage () {
		if (bossManager.bossStage.Count != 0) {
			float healthPercent = ((float)attributes.health / (float)healthMax) * 100;
			// Recursion lets one large hit skip several stages: with stage ends at 70 and 40,
			// dropping to 30 removes both.
			if (healthPercent <= currentStage.endBlood && state != State.skill) {
				for (int i = 0; i != currentStage.bossEvent.Count; i++) {
					currentStage.bossEvent[i].isEnd = true;
				}
				bossManager.bossStage.Remove (currentStage);
				if (bossManager.bossStage.Count != 0) {
					currentStage = bossManager.bossStage [0];
				}
				CheckStage ();
			} else if (state != State.skill) {
				bool allEnded = true;
				for (int i = 0; i != currentStage.bossEvent.Count; i++) {
					if (!currentStage.bossEvent [i].isEnd) {
						allEnded = false;
						break;
					}
				}
				// A stage whose events have all finished is also removed, even above its endBlood.
				if (allEnded) {
					for (int i = 0; i != currentStage.bossEvent.Count; i++) {
						currentStage.bossEvent [i].isEnd = true;
					}
					Debug.Log ("end a stage");
					bossManager.bossStage.Remove (currentStage);
					if (bossManager.bossStage.Count != 0) {
						currentStage = bossManager.bossStage [0];
					}
				}
			}
		}
	}

	public override void InitSound () {
		base.InitSound ();
		rampageSound = Resources.Load ("Audio/Sound/rampage1") as AudioClip;
		skillSound01 = Resources.Load ("Audio/Sound/tread") as AudioClip;
	}
}
