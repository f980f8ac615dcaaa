// The host's part for a boss scene "Level<B>_boss" (engine scenes are not written): the battle scene that
// BattleScene builds, with the level's boss spawner in place of the wave spawner, the "BossBlood" anchor on
// the HUD, and the prefabs a boss fight instantiates (art, built here from the game's own classes).
//
// Use: BossScene.Build(bigLevel) - the spawner and boss of each level are in Spawners/Bosses; the boss prefab
// is "Prefabs_Monster/Z1_zombie_Boss<B>", its bar "Prefabs_Monster/BossBlood", the opening dogs of level 5
// "Prefabs_Monster/Boss006_Opening", the danger and boss music clips. Nothing has started yet: run frames (EngineHost.Run).
using System;
using UnityEngine;
using static TitleScene;

public static class BossScene
{
	public static readonly Type[] Spawners = { null, typeof(ProduceBoss), typeof(ProduceNewBoss), typeof(ProduceBoss003),
		typeof(ProduceBoss004), typeof(ProduceBoss006), typeof(ProduceBoss005) };
	public static readonly Type[] Bosses = { null, typeof(BaseBoss), typeof(BossDoom), typeof(BossSawEvil),
		typeof(BossBerserker), typeof(BossFireWolf), typeof(BossRigwarl) };
	public static readonly Vector3 BirthPos = new Vector3(0f, 0f, 12f);

	public static ProduceBoss Spawner;

	public static void Build(int bigLevel)
	{
		BattleScene.Build(bigLevel, 1);
		UnityEngine.Object.DestroyImmediate(BattleScene.Spawner.gameObject);
		Application.loadedLevelName = "Level" + bigLevel + "_boss";
		Prefabs(bigLevel);
		Child(BattleScene.UI, "BossBlood");

		GameObject root = new GameObject("ProduceEnemy");
		root.SetActive(false);
		GameObject ends = Child(root, "PathEnd");
		for (int i = 0; i < 5; i++)
			Child(ends, (i + 1).ToString()).transform.position = new Vector3(-4f + 2f * i, 0f, -6f);
		Transform[] paths = new Transform[BattleScene.Paths.Length];
		for (int i = 0; i < paths.Length; i++)
		{
			GameObject path = Points(root, "Path" + (i + 1), BattleScene.Paths[i]);
			path.AddComponent<PathNode>();
			paths[i] = path.transform;
		}
		Points(root, "Final", new Vector3(-3f, 0f, 3f), new Vector3(3f, 0f, 3f));
		Points(root, "ClonePoint", new Vector3(-4f, 0f, 4f), new Vector3(0f, 0f, 6f), new Vector3(4f, 0f, 4f));
		Transform begin = Points(root, "Begin", new Vector3(-6f, 0f, 14f), new Vector3(6f, 0f, 14f)).transform;
		GameObject birth = Child(root, "BirthPoint");
		birth.transform.position = BirthPos;

		Spawner = (ProduceBoss)root.AddComponent(Spawners[bigLevel]);
		Spawner.pathEnd = ends.transform;
		Spawner.PathTran = paths;
		Spawner.birthPoint = birth.transform;
		Spawner.bossName = "Z1_zombie_Boss" + bigLevel;
		Spawner.level = new string[] { bigLevel.ToString(), "1" };
		if (Spawner is ProduceBoss006)
			((ProduceBoss006)Spawner).begin = begin;
		root.SetActive(true);
	}

	static GameObject Points(GameObject parent, string name, params Vector3[] points)
	{
		GameObject group = Child(parent, name);
		for (int i = 0; i < points.Length; i++)
			Child(group, (i + 1).ToString()).transform.position = points[i];
		return group;
	}

	// ---- prefabs (art) ----

	static void Prefabs(int bigLevel)
	{
		GameObject bar = EngineHost.Prefab("Prefabs_Monster/BossBlood");
		ShowBossBlood blood = bar.AddComponent<ShowBossBlood>();
		blood.blood = EngineHost.PrefabChild(bar, "Fill").AddComponent<UISprite>();
		blood.tips = EngineHost.PrefabChild(bar, "Tips").AddComponent<UILabel>();

		foreach (string music in new string[] { "danger", "IngameBgBoss1" })
			EngineHost.Register("Audio/Music/" + music, new AudioClip { name = music });
		GameObject b = Body("Prefabs_Monster/Z1_zombie_Boss" + bigLevel, Bosses[bigLevel]);
		BaseBoss boss = b.GetComponent<BaseBoss>();
		boss.swordPos = EngineHost.PrefabChild(b, "SwordPos").transform;
		EngineHost.PrefabChild(boss.swordPos.gameObject, "Trail").AddComponent<TrailRenderer>();
		boss.skillPosition = EngineHost.PrefabChild(b, "SkillPos").transform;
		boss.defense = EngineHost.PrefabChild(b, "Defense");
		boss.defense.SetActive(false);
		boss.longAttack = EngineHost.Prefab("Prefabs_Monster/BossSword");
		boss.longAttack.AddComponent<BoxCollider>().enabled = false;
		// the second skill effect holds the freezing balls that BossFrozenSkill sends to the tower
		GameObject second = EngineHost.Prefab("Prefabs_Effect/BossSkill2");
		EngineHost.PrefabChild(second, "Ball1").transform.localPosition = new Vector3(-1f, 1f, 0f);
		EngineHost.PrefabChild(second, "Ball2").transform.localPosition = new Vector3(1f, 1f, 0f);
		boss.skill = new GameObject[] { EngineHost.Prefab("Prefabs_Effect/BossSkill1"), second };
		boss.rampageEffect = EngineHost.Prefab("Prefabs_Effect/Rampage");
		boss.weakEffect = EngineHost.Prefab("Prefabs_Effect/Weak");
		if (boss is BossDoom)
		{
			GameObject c = Body("Prefabs_Monster/Boss2Clone", typeof(CloneBossDoom));
			CloneBossDoom clone = c.GetComponent<CloneBossDoom>();
			clone.longAttack = boss.longAttack;
			clone.swordPos = EngineHost.PrefabChild(c, "SwordPos").transform;
			clone.effect = new GameObject[] { EngineHost.PrefabChild(c, "Appear") };
			clone.effect[0].SetActive(false);
			((BossDoom)boss).clone = c;
		}
		if (boss is BossRigwarl)
			((BossRigwarl)boss).summonEnemy = Resources.Load("Prefabs_Monster/Z1_zombie_Z001") as GameObject;

		GameObject dog = Body("Prefabs_Monster/Boss006_Opening", typeof(LittleBossDog));
		dog.GetComponent<LittleBossDog>().smog = EngineHost.Prefab("Prefabs_Effect/DogSmog");
		ShowEnemyBlood dogBlood = dog.AddComponent<ShowEnemyBlood>();
		dogBlood.showBlood = new GameObject[] { EngineHost.PrefabChild(dog, "BloodFill"), EngineHost.PrefabChild(dog, "BloodBack") };
		dogBlood.top = EngineHost.PrefabChild(dog, "BloodTop");
	}

	// A body that the battle can hit: its class, a box collider tagged "Zombie", its animation, a skinned body
	// with a root bone, and a head.
	static GameObject Body(string path, Type type)
	{
		GameObject go = EngineHost.Prefab(path);
		go.tag = "Zombie";
		go.layer = BattleScene.ZombieLayer;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, 1.5f, 0f);
		box.size = new Vector3(2f, 3f, 2f);
		go.AddComponent<Animation>();
		BaseEnemy enemy = (BaseEnemy)go.AddComponent(type);
		SkinnedMeshRenderer body = EngineHost.PrefabChild(go, "Body").AddComponent<SkinnedMeshRenderer>();
		body.rootBone = EngineHost.PrefabChild(go, "Root").transform;
		body.rootBone.localPosition = new Vector3(0f, 1f, 0f);
		enemy.render = body;
		enemy.head_trans = EngineHost.PrefabChild(go, "Head").transform;
		enemy.head_trans.localPosition = new Vector3(0f, 3f, 0f);
		return go;
	}
}
