// Skills and diamond spends (J26), surprise pickups and money zombies (J29) and the boss stages (J30), on the
// battle scene that BattleScene builds and the boss scenes that BossScene builds.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SkillBossTests : Game
{
	// The player's fire: every half second each enemy in the field that can be hit takes a hit, the boss bossHit.
	static bool Fight(Func<bool> until, int bossHit, float seconds)
	{
		float next = 0f;
		return EngineHost.RunUntil(() =>
		{
			if (Time.time >= next)
			{
				next = Time.time + 0.5f;
				foreach (BaseEnemy enemy in ProduceEnemy.enemyArray.ToArray())
					if (enemy && enemy.gameObject.activeInHierarchy && enemy.collider.enabled && enemy.hitDamage != null)
						enemy.hitDamage(enemy is BaseBoss ? bossHit : 400);
			}
			return until();
		}, seconds);
	}

	// A boss stage: the waves come first and are fought off, then the boss comes with its bar; it is fought down
	// (watch sees each frame of the fight) until its death wins the level.
	static ProduceBoss Stage(int bigLevel, Action<BaseBoss> watch, Action waiting = null)
	{
		GameData.SetInt("health", 1000000);
		BossScene.Build(bigLevel);
		ProduceBoss stage = BossScene.Spawner;
		BaseBoss boss = stage.currentBoss;
		EngineHost.Run(1f);
		Assert.False(boss.gameObject.activeSelf);
		if (waiting != null)
			waiting();
		Assert.True(Fight(() => boss.gameObject.activeSelf, 0, 120f));
		Assert.Equal("Level" + bigLevel + "_boss", Application.loadedLevelName);
		ShowBossBlood bar = GameObject.Find("BossBlood").GetComponentInChildren<ShowBossBlood>();
		float lowest = 1f;
		Assert.True(Fight(() =>
		{
			if (boss)
				watch(boss);
			lowest = Math.Min(lowest, bar.blood.fillAmount);
			return TotalManager.GAMESTATE == GameState.WIN;
		}, 20, 300f));
		Assert.True(lowest < 0.1f);
		Assert.False(boss);
		Assert.Equal(1, GameData.GetInt("DailyBoss"));
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Exception"));
		return stage;
	}

	static int Count<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Length;
	}

	[Fact]
	public void J30_BossDoomWorksThroughItsEventsTeleportsAndSplitsIntoClones()
	{
		int clones = 0, hiddenFrames = 0;
		ProduceBoss stage = Stage(2, boss =>
		{
			clones = Math.Max(clones, Count<CloneBossDoom>());
			if (!boss.render.enabled)
				hiddenFrames++;
		});
		Assert.Equal(3, clones);
		Assert.True(hiddenFrames > 0);
		Assert.Equal(0, Count<CloneBossDoom>());
		Assert.Equal(17, stage.bossEvent.Count(e => e.isEnd));
		Assert.True(TotalManager.zombieDieCount > 6);
	}

	[Fact]
	public void J30_BossSawEvilSummonsHelpersAndFreezesTheTower()
	{
		int summoned = 0;
		bool frozen = false;
		ProduceBoss stage = Stage(3, boss =>
		{
			summoned = Math.Max(summoned, ProduceEnemy.enemyArray.Count(e => e.GetComponent<Despair>()));
			frozen |= TowerControl.isFrozen;
		});
		Assert.True(summoned >= 2);
		Assert.True(frozen);
		Assert.Equal(15, stage.bossEvent.Count(e => e.isEnd));
	}

	[Fact]
	public void J30_BossBerserkerStompsAndRaisesItsShield()
	{
		bool stomp = false, shield = false;
		ProduceBoss stage = Stage(4, boss =>
		{
			stomp |= UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Any(t => t.name.StartsWith("BossSkill2") && ((Transform)t).gameObject.activeInHierarchy);
			if (boss.defense.activeSelf)
			{
				int health = boss.attributes.health;
				boss.hitDamage(100);
				shield |= boss.attributes.health == health && GameObject.Find("PickGunMessage").GetComponent<UILabel>().text == "免伤";
			}
		});
		Assert.True(stomp);
		Assert.True(shield);
		Assert.True(stage.bossEvent.Count(e => e.isEnd) >= 13);
	}

	[Fact]
	public void J30_BossFireWolfComesAfterItsDogsSummonsDogsAndBreathesFire()
	{
		int dogs = 0;
		bool breath = false;
		Stage(5, boss =>
		{
			dogs = Math.Max(dogs, ProduceEnemy.enemyArray.Count(e => e.name.StartsWith("Z1_zombie_Z011")));
			breath |= Count<BaseBossSKill>() > 0;
		}, () => Assert.Equal(2, Count<LittleBossDog>()));
		Assert.True(dogs >= 5);
		Assert.True(breath);
	}

	[Fact]
	public void J30_BossRigwarlRisesAndRevivesOnceWithThreeClones()
	{
		bool died = false, revived = false;
		int clones = 0;
		Stage(6, boss =>
		{
			died |= boss.attributes.health <= 0;
			revived |= died && boss.attributes.health > 0;
			clones = Math.Max(clones, ProduceEnemy.enemyArray.Count(e => e.name.StartsWith("Z1_zombie_Z001")));
		});
		Assert.True(revived);
		Assert.Equal(3, clones);
	}
}
