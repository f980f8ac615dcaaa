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

	static BaseBoss Boss(int bigLevel)
	{
		GameData.SetInt("health", 1000000);
		BossScene.Build(bigLevel);
		EngineHost.Run(0.1f);
		TotalManager.GAMESTATE = GameState.RUN;
		BaseBoss boss = BossScene.Spawner.currentBoss;
		Assert.True(Fight(() => boss.gameObject.activeSelf, 0, 120f));
		return boss;
	}

	[Theory]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	[InlineData(5)]
	[InlineData(6)]
	public void J30_Explore(int level)
	{
		BaseBoss boss = Boss(level);
		ProduceBoss spawner = BossScene.Spawner;
		string seq = ""; int maxClones = 0; int last = -1; float t0 = Time.time;
		bool won = Fight(() => {
			int i = boss && boss.currentEvent != null ? spawner.bossEvent.IndexOf(boss.currentEvent) : -1;
			if (i != last) { seq += " " + i + ":" + typeof(BaseBoss).GetField("currentSkillType", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(boss) + "@" + (int)(Time.time - t0) + "/" + (boss ? boss.attributes.health : 0); last = i; }
			maxClones = Math.Max(maxClones, UnityEngine.Object.FindObjectsOfType(typeof(CloneBossDoom)).Length);
			return TotalManager.GAMESTATE == GameState.WIN; }, 20, 200f);
		foreach (string l in EngineHost.Log.Where(l => l.StartsWith("Exception")).Distinct().Take(3)) Console.WriteLine(l);
		Console.WriteLine(level + seq + " clones " + maxClones + " wall " + Defense.instanse.health);
		Console.WriteLine("events ended " + spawner.bossEvent.Count(e => e.isEnd) + " won " + won + " health " + boss.attributes.health);
	}
}
