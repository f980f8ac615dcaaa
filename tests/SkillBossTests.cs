// Skills and diamond spends (J26), surprise pickups and money zombies (J29) and the boss stages (J30), on the
// battle scene that BattleScene builds and the boss scenes that BossScene builds.
using System;
using System.Linq;
using UnityEngine;
using static TitleScene;
using Xunit;

public class SkillBossTests : Game
{
	// The player's fire: every half second each enemy in the field that can be hit takes a hit, the boss bossHit.
	static bool Fight(Func<bool> until, int bossHit, float seconds)
	{
		// next starts at 0, so the first frame already fires a volley. Later volleys wait until
		// Time.time passes the half-second mark.
		float next = 0f;
		return EngineHost.RunUntil(() =>
		{
			if (Time.time >= next)
			{
				next = Time.time + 0.5f;
				// ToArray iterates a copy, so enemyArray may change while hits are dealt. The bool
				// test on enemy skips destroyed Unity objects.
				foreach (BaseEnemy enemy in ProduceEnemy.enemyArray.ToArray())
					if (enemy && enemy.gameObject.activeInHierarchy && enemy.collider.enabled && enemy.hitDamage != null)
						enemy.hitDamage(enemy is BaseBoss ? bossHit : 400);
			}
			// The stop condition is checked every frame, not only on volley frames.
			return until();
		}, seconds);
	}

	static UISprite Sprite(GameObject parent, string name)
	{
		return Child(parent, name).AddComponent<UISprite>();
	}

	// A skill button of the HUD under its slot: its name sprite first, the cooldown cover (with the ready
	// flash of skillOk), the background and the countdown; the buttons are built inactive and woken together.
	static T SkillButton<T>(GameObject slot, string name) where T : MonoBehaviour
	{
		// The button stays inactive while it is assembled, so the skill's start-up code sees every
		// field set once the caller activates it.
		GameObject button = Child(slot, name);
		button.SetActive(false);
		Sprite(button, "Name");
		GameObject power = Child(button, "Power");
		skillOk ok = power.AddComponent<UISprite>().gameObject.AddComponent<skillOk>();
		ok.sprites_obj = Child(button, "Ready");
		ok.skill_name = Sprite(ok.sprites_obj, "Flash");
		Sprite(button, "Background").spriteName = "jinenglan";
		GameObject time = Child(button, "Time");
		UILabel label = time.AddComponent<UILabel>();
		T skill = button.AddComponent<T>();
		// Power and background are set by field name, so T must declare public fields with exactly
		// these names; otherwise GetField returns null and SetValue throws.
		typeof(T).GetField("Power").SetValue(skill, power);
		typeof(T).GetField("background").SetValue(skill, button.transform.FindChild("Background").gameObject);
		// Every public UILabel field gets the Time label, and every GameObject field still null
		// gets the Time object. Power and background are already set by then, so they are not
		// overwritten.
		foreach (var f in typeof(T).GetFields())
			if (f.FieldType == typeof(UILabel))
				f.SetValue(skill, label);
			else if (f.FieldType == typeof(GameObject) && f.GetValue(skill) == null)
				f.SetValue(skill, time);
		return skill;
	}

	/// <summary>
	/// A fill of 0 means the cooldown has run out; 1 means the skill was just used.
	/// </summary>
	static UISprite Cover(Component skill)
	{
		return skill.transform.FindChild("Power").GetComponent<UISprite>();
	}

	[Fact]
	public void J26_FireFreezeAndNukeAreCastOnceTheirCooldownsRunOut()
	{
		GameData.SetFloat("qiuck_equip", 22f);
		BattleScene.Build(1, 1);
		// The target prefab finds the ground through a mask holding only the ground layer bit.
		EngineHost.Prefab("Prefabs_Avatar/target").AddComponent<TargetMove>().detecLayer = 1 << BattleScene.GroundLayer;
		EngineHost.Prefab("Prefabs_Avatar/Fire").AddComponent<FireBoom>();
		GameObject slots = GameObject.Find("Skills");
		skillOne fire = SkillButton<skillOne>(Child(slots.transform.FindChild("FireBall").gameObject, "FireSkill"), "Button");
		skillTwo frost = SkillButton<skillTwo>(slots.transform.FindChild("Frost").gameObject, "Button");
		skillThree boom = SkillButton<skillThree>(slots.transform.FindChild("Boom").gameObject, "Button");
		foreach (Component button in new Component[] { fire, frost, boom })
			button.gameObject.SetActive(true);
		// The 0.01 s step keeps the cooldown fill checks below precise.
		EngineHost.Run(0.5f, 0.01f);

		// Pressed while still cooling down, the skill is not selected and skillName stays empty.
		fire.SendMessage("OnPressed");
		Assert.Equal("", TotalManager.skillName);
		Assert.True(EngineHost.RunUntil(() => Cover(fire).fillAmount == 0f, 5f, 0.01f));
		EngineHost.Run(0.1f);
		Assert.True(fire.transform.FindChild("Ready").gameObject.activeSelf);
		fire.SendMessage("OnPressed");
		// Only a press after the cooldown selects the skill. The hold and release aim it, and
		// OnRelease casts it at the held point, matched to one decimal place.
		Assert.Equal("FireSkill", TotalManager.skillName);
		BattleScene.Hold(new Vector3(1f, 0f, 2f));
		EngineHost.Run(0.2f);
		BattleScene.Release();
		EngineHost.Step(0.05f);
		fire.SendMessage("OnRelease");
		GameObject flame = GameObject.Find("Fire(Clone)");
		Assert.Equal(1f, flame.transform.position.x, 1);
		Assert.Equal(2f, flame.transform.position.z, 1);
		Assert.Equal("", TotalManager.skillName);
		Assert.Equal(1, FireBoom.fireCount);
		// The cover stays full for at least 3 s while the fire burns. By 5.5 s the fire is gone,
		// fireCount is back to 0 and the cover has begun refilling.
		EngineHost.Run(3f, 0.01f);
		Assert.Equal(1f, Cover(fire).fillAmount);
		EngineHost.Run(2.5f, 0.01f);
		Assert.False(GameObject.Find("Fire(Clone)"));
		Assert.Equal(0, FireBoom.fireCount);
		Assert.True(Cover(fire).fillAmount < 1f);

		// Frost is cast only once it is ready and at least one enemy exists, so the freeze has
		// targets.
		Assert.True(EngineHost.RunUntil(() => Cover(frost).fillAmount == 0f && ProduceEnemy.enemyArray.Count > 0, 10f, 0.01f));
		Click(frost.gameObject);
		Assert.NotNull(GameObject.Find("Frozen(Clone)"));
		Assert.True(BaseEnemy.isFroze);
		Assert.All(ProduceEnemy.enemyArray, e => Assert.Equal(BaseEnemy.State.frozen, e.state));
		// The freeze outlasts 4 s with the cover held full, and it has ended by 5.5 s.
		EngineHost.Run(4f, 0.01f);
		Assert.Equal(1f, Cover(frost).fillAmount);
		EngineHost.Run(1.5f, 0.01f);
		Assert.False(BaseEnemy.isFroze);
		Assert.True(Cover(frost).fillAmount < 1f);

		// A click while Nbomb is cooling down spawns nothing. Once ready, it drops the bomb at the
		// fixed point (0, 5, 3) and refills the cover to 1.
		Click(boom.gameObject);
		Assert.Null(GameObject.Find("Nbomb(Clone)"));
		Assert.True(EngineHost.RunUntil(() => Cover(boom).fillAmount == 0f, 10f, 0.01f));
		Click(boom.gameObject);
		Assert.Equal(new Vector3(0f, 5f, 3f), GameObject.Find("Nbomb(Clone)").transform.position);
		Assert.Equal(1f, Cover(boom).fillAmount);
	}

	/// <summary>
	/// Layer index for the mine strip; the mine button's detection mask includes it alongside the
	/// ground.
	/// </summary>
	const int MineLayer = 13;
	/// <summary>
	/// The second waypoint of the first path, so zombies sent along that path walk over a mine laid
	/// here.
	/// </summary>
	static readonly Vector3 MineSpot = BattleScene.Paths[0][1];

	// The diamond buttons of the HUD: heal, shield (its bubble) and mine (its marker, and the strip beside the
	// path where a mine can lie); the mine prefab blows up the zombies that step on it.
	static void DiamondButtons()
	{
		GameObject ui = BattleScene.UI;
		Child(ui, "Heal").AddComponent<DiamondLife>();
		GameObject shield = Child(ui, "Shield");
		shield.SetActive(false);
		InvincibleSkill bubble = shield.AddComponent<InvincibleSkill>();
		bubble.invincible = EngineHost.Prefab("Prefabs_Avatar/Invincible");
		bubble.sprite = Sprite(shield, "Cover");
		shield.SetActive(true);
		GameObject mines = Child(ui, "Mine");
		mines.SetActive(false);
		CreateLandMine mine = Child(mines, "Button").AddComponent<CreateLandMine>();
		mine.obj = Child(ui, "MineRoad");
		mine.sprite = Sprite(mine.gameObject, "Cover");
		// Combining the two layer bits lets the press ray hit either the ground or the mine strip.
		mine.detecLayer = (1 << BattleScene.GroundLayer) | (1 << MineLayer);
		mine.mine = EngineHost.Prefab("Prefabs_Avatar/Mine");
		mine.mine.AddComponent<TriggerMine>().boom = EngineHost.Prefab("Prefabs_Effect/MineBoom");
		mines.SetActive(true);
		GameObject strip = new GameObject("MineStrip");
		strip.tag = "Mine";
		strip.layer = MineLayer;
		strip.transform.position = MineSpot;
		BoxCollider box = strip.AddComponent<BoxCollider>();
		// A 3 x 3 strip centred on MineSpot, so a press within 1.5 units of it lands on the strip.
		box.size = new Vector3(3f, 0.1f, 3f);
		EngineHost.Prefab("Prefabs_Avatar/target").AddComponent<TargetMove>().detecLayer = 1 << BattleScene.GroundLayer;
	}

	static void PressMine(Vector3 where)
	{
		GameObject button = GameObject.Find("Mine").transform.FindChild("Button").gameObject;
		// The mouse is moved to the spot's screen point before OnPress(true), so the button casts
		// its ray from there. Releasing at the same position lays the mine.
		Input.SetMouse(0, true, Camera.main.WorldToScreenPoint(where));
		button.SendMessage("OnPress", true);
		EngineHost.Step(0.05f);
		Input.SetMouse(0, false, Input.mousePosition);
		button.SendMessage("OnPress", false);
		EngineHost.Step(0.05f);
	}

	[Fact]
	public void J26_DiamondsPayForHealShieldAndMineEachOnce()
	{
		// 10 diamonds pay for all three: heal costs 2 (10 to 8) and adds 200 health (500 to 700).
		GameData.SetInt("diamond", 10);
		BattleScene.Build(1, 1);
		DiamondButtons();
		EngineHost.Run(0.5f);
		Defense.instanse.health = 500;
		Click("Heal");
		Assert.Equal(700, Defense.instanse.health);
		Assert.Equal(8, GameData.GetInt("diamond"));

		// The shield is clicked only after its cover has emptied.
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("Shield").transform.FindChild("Cover").GetComponent<UISprite>().fillAmount <= 0f, 6f));
		Click("Shield");
		// The shield costs 1 (8 to 7) and lasts the GameData float "mine". A 50-point hit during
		// it leaves health at 700.
		Assert.Equal(7, GameData.GetInt("diamond"));
		Assert.Equal(GameData.GetFloat("mine"), Defense.instanse.invincibleTime);
		Defense.instanse.DefenseHit(50);
		Assert.Equal(700, Defense.instanse.health);
		EngineHost.Run(0.5f);
		Assert.Equal(new Vector3(2f, 2f, 2f), GameObject.Find("Invincible(Clone)").transform.localScale);

		// The mine costs 5, taking diamonds from 7 to 2.
		PressMine(MineSpot);
		GameObject laid = GameObject.Find("Mine(Clone)");
		Assert.True(Vector3.Distance(MineSpot, laid.transform.position) < 0.3f);
		Assert.Equal(2, GameData.GetInt("diamond"));
		// Up to 30 s for a zombie to walk onto the mine and set it off.
		Assert.True(EngineHost.RunUntil(() => !laid, 30f));
		Assert.NotNull(GameObject.Find("MineBoom(Clone)"));
		Assert.True(TotalManager.zombieDieCount > 0);
		EngineHost.Run(1f);
		Assert.Equal("2", GameObject.Find("Diamond").GetComponent<UILabel>().text);
		// CutDiamond totals the spend: 2 + 1 + 5 = 8.
		Assert.Equal(8, GameData.GetInt("CutDiamond"));
	}

	[Fact]
	public void J26_ASpendWithoutEnoughDiamondsIsRefused()
	{
		// One diamond is less than the heal's cost of 2, so every spend below is refused.
		GameData.SetInt("diamond", 1);
		BattleScene.Build(1, 1);
		DiamondButtons();
		EngineHost.Run(1.5f);
		Defense.instanse.health = 500;
		Click("Heal");
		Assert.Equal(500, Defense.instanse.health);
		// The refusal shows Prompt1, and nothing is deducted, so CutDiamond stays 0.
		Assert.True(GameObject.Find("Prompt1").activeSelf);
		PressMine(MineSpot);
		Assert.Null(GameObject.Find("Mine(Clone)"));
		Assert.Equal(1, GameData.GetInt("diamond"));
		Assert.Equal(0, GameData.GetInt("CutDiamond"));
	}

	// A zombie prefab of the given class, as BattleScene builds them: a box collider tagged "Zombie", its
	// animation, a body, a head and the health bar.
	static T Zombie<T>(string name) where T : BaseEnemy
	{
		// Built as a prefab for later cloning. The zombie layer and the "Zombie" tag are what
		// other code finds it by.
		GameObject z = EngineHost.Prefab("Prefabs_Monster/" + name);
		z.tag = "Zombie";
		z.layer = BattleScene.ZombieLayer;
		z.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
		z.AddComponent<Animation>();
		T enemy = z.AddComponent<T>();
		SkinnedMeshRenderer body = EngineHost.PrefabChild(z, "Body").AddComponent<SkinnedMeshRenderer>();
		body.rootBone = EngineHost.PrefabChild(z, "Root").transform;
		enemy.render = body;
		enemy.head_trans = EngineHost.PrefabChild(z, "Head").transform;
		ShowEnemyBlood blood = z.AddComponent<ShowEnemyBlood>();
		// The bar's fill and back objects, in that order, with its top separate.
		blood.showBlood = new GameObject[] { EngineHost.PrefabChild(z, "BloodFill"), EngineHost.PrefabChild(z, "BloodBack") };
		blood.top = EngineHost.PrefabChild(z, "BloodTop");
		return enemy;
	}

	// What a spawner does with a zombie prefab: puts it at the start of the first path, heading for the wall.
	static T Send<T>(T prefab, int health) where T : BaseEnemy
	{
		// Spawn point, the mine waypoint, then the first path's end at the wall.
		Vector3[] path = { BattleScene.Paths[0][0], BattleScene.Paths[0][1], BattleScene.EndPoints[0] };
		T enemy = ((GameObject)UnityEngine.Object.Instantiate(prefab.gameObject, path[0], Quaternion.identity)).GetComponent<T>();
		enemy.attributes = new BaseAttributes(health, 10, 0, 1.5f, 30);
		enemy.path = path;
		enemy.end = GameObject.Find("PathEnd").transform.GetChild(0);
		// Registered the way a spawner would, so Fight and the enemy counts see it.
		ProduceEnemy.enemyArray.Add(enemy);
		return enemy;
	}

	[Fact]
	public void J29_ASurpriseZombieDropsAWeaponThatFliesToTheGunForEightSeconds()
	{
		SurprisePropEnemy prefab = Zombie<SurprisePropEnemy>("Z1_zombie_Surprise");
		prefab.surprise = new SurpriseSimple { type = "Weapon" };
		prefab.boomEffect = EngineHost.Prefab("Prefabs_Effect/SurpriseBox");
		BattleScene.Build(3, 1);
		RandomMechine machine = new GameObject("RandomMechine").AddComponent<RandomMechine>();
		new GameObject("CreateSurpriseXml").AddComponent<CreateSurpriseXml>();
		EngineHost.Run(0.5f);
		// CreateSurpriseXml writes Surprise.xml within 0.5 s, and the file includes a GoldZombie
		// entry.
		Assert.Contains("name=\"GoldZombie\"", System.IO.File.ReadAllText(Application.persistentDataPath + "/Surprise.xml"));
		SurprisePropEnemy surprise = Send(prefab, 100);
		EngineHost.Run(0.5f);
		surprise.hitDamage(100);
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("SurpriseBox(Clone)") != null, 3f));
		// The box appears first, then the gun switches to one of four weapon indexes.
		Assert.True(EngineHost.RunUntil(() => TotalManager.weaponIndex != 0, 5f));
		Assert.Contains(TotalManager.weaponIndex, new[] { 15, 10, 11, 14 });
		Assert.Equal("weapon" + TotalManager.weaponIndex + "(Clone)", UnityEngine.Object.FindObjectOfType<TowerControl>().name);
		// The surprise weapon fires at no cost per bullet.
		Assert.Equal(0, UnityEngine.Object.FindObjectOfType<TowerControl>().costPreBullet);
		Assert.Null(GameObject.Find("SurpriseBox(Clone)"));
		// After 8.5 s the gun is back to weapon 0.
		EngineHost.Run(8.5f);
		Assert.Equal(0, TotalManager.weaponIndex);
		Assert.Equal("weapon0(Clone)", UnityEngine.Object.FindObjectOfType<TowerControl>().name);

		// the level's surprises (Level31: waves 1 and 2) are dealt once each
		string[] types = { "Weapon", "Health", "Gastank", "Slow" };
		var dealt = new System.Collections.Generic.List<SurpriseSimple>();
		// The loop would stop at three, so exactly two results over 2000 draws shows that nothing
		// is dealt beyond the two and every other draw returns null.
		for (int i = 0; i < 2000 && dealt.Count < 3; i++)
		{
			SurpriseSimple next = machine.GetCurrectSurprise(2, 2, 3);
			if (next != null)
				dealt.Add(next);
		}
		Assert.Equal(2, dealt.Count);
		Assert.All(dealt, d => Assert.Contains(d.type, types));
		Assert.NotEqual(dealt[0].type, dealt[1].type);
	}

	[Fact]
	public void J29_AHealthSurpriseMendsTheWallAndAGasTankHurtsTheZombiesAround()
	{
		SurprisePropEnemy prefab = Zombie<SurprisePropEnemy>("Z1_zombie_Surprise");
		prefab.boomEffect = EngineHost.Prefab("Prefabs_Effect/SurpriseBox");
		BattleScene.Build(3, 1);
		EngineHost.Run(0.5f);
		Defense.instanse.health = 500;
		prefab.surprise = new SurpriseSimple { type = "Health" };
		SurprisePropEnemy health = Send(prefab, 100);
		EngineHost.Run(0.1f);
		health.hitDamage(100);
		Assert.True(EngineHost.RunUntil(() => Defense.instanse.health > 500, 10f));
		// The wall gains one of the same four amounts: 15, 10, 11 or 14.
		Assert.Contains(Defense.instanse.health - 500, new[] { 15, 10, 11, 14 });

		prefab.surprise = new SurpriseSimple { type = "Gastank" };
		SurprisePropEnemy tank = Send(prefab, 100);
		// A 150-health zombie next to the tank must be gone from enemyArray within 0.5 s of the
		// tank dying.
		BaseEnemy near = Send(Zombie<NormalEnemy>("Z1_zombie_Near"), 150);
		EngineHost.Run(0.1f);
		tank.hitDamage(100);
		EngineHost.Run(0.5f);
		Assert.DoesNotContain(near, ProduceEnemy.enemyArray);
	}

	[Fact]
	public void J29_MoneyZombiesComeEveryThreeHoursAndPayForHitsUntilTheyLeave()
	{
		Zombie<MoneyEnemy>("Z1_zombie_Z013").type = "GoldZombie";
		Zombie<MoneyEnemy>("Z1_zombie_Z014").type = "DiamondGold";
		// A last visit four hours ago is past the three-hour gap, so money zombies are due. Build
		// then resets TimeString to now.
		GameData.SetString("TimeString", DateTime.Now.AddHours(-4).ToString());
		BattleScene.Build(2, 1);
		EngineHost.Run(0.2f);
		MoneyEnemy[] money = ProduceEnemy.enemyArray.OfType<MoneyEnemy>().ToArray();
		Assert.InRange(money.Length, 1, 3);
		Assert.True(DateTime.Now - DateTime.Parse(GameData.GetString("TimeString")) < TimeSpan.FromMinutes(1));
		MoneyEnemy gold = money.First(m => m.type == "GoldZombie");
		int before = GameData.GetInt("gold");
		// Eight 1000-point hits never kill the gold zombie. They pay 40 gold in all, shown as four
		// +10 popups.
		for (int i = 0; i < 8; i++)
			Assert.False(gold.hitDamage(1000));
		Assert.Equal(before + 40, GameData.GetInt("gold"));
		Assert.Equal(4, GameObject.Find("GoldShow").GetComponentsInChildren<Gold>().Count(g => g.lable.text == "+10"));
		// Money zombies leave on their own within 12 s and leave the wall untouched at 1000.
		Assert.True(EngineHost.RunUntil(() => !ProduceEnemy.enemyArray.OfType<MoneyEnemy>().Any(), 12f));
		Assert.Equal(1000, Defense.instanse.health);

		RewardEnemy reward = Send(Zombie<RewardEnemy>("Z1_zombie_Reward"), 200);
		EngineHost.Run(0.1f);
		before = GameData.GetInt("gold");
		// Damage size does not kill the reward zombie: 99 hits of 5000 leave it alive, and the
		// 100th hit, of 1, kills it and pays 30 gold.
		for (int i = 0; i < 99; i++)
			Assert.False(reward.hitDamage(5000));
		Assert.True(reward.hitDamage(1));
		Assert.Equal(before + 30, GameData.GetInt("gold"));
	}

	// A boss stage: the waves come first and are fought off, then the boss comes with its bar; it is fought down
	// (watch sees each frame of the fight) until its death wins the level.
	static ProduceBoss Stage(int bigLevel, Action<BaseBoss> watch, Action waiting = null)
	{
		// The wall gets a million health so it outlasts a fight of up to 300 s.
		GameData.SetInt("health", 1000000);
		BossScene.Build(bigLevel);
		ProduceBoss stage = BossScene.Spawner;
		BaseBoss boss = stage.currentBoss;
		EngineHost.Run(1f);
		// The boss exists from the start but stays inactive until the waves are cleared.
		Assert.False(boss.gameObject.activeSelf);
		if (waiting != null)
			waiting();
		// bossHit 0 clears the waves without touching the boss, for up to 120 s.
		Assert.True(Fight(() => boss.gameObject.activeSelf, 0, 120f));
		Assert.Equal("Level" + bigLevel + "_boss", Application.loadedLevelName);
		ShowBossBlood bar = GameObject.Find("BossBlood").GetComponentInChildren<ShowBossBlood>();
		float lowest = 1f;
		// The active boss takes 20 per volley until the level is won. lowest records the bar's
		// smallest fill, which must drop below 0.1.
		Assert.True(Fight(() =>
		{
			// watch is called only while the boss object still exists.
			if (boss)
				watch(boss);
			lowest = Math.Min(lowest, bar.blood.fillAmount);
			return TotalManager.GAMESTATE == GameState.WIN;
		}, 20, 300f));
		Assert.True(lowest < 0.1f);
		// By the win the boss object has been destroyed, DailyBoss is 1 and no exception was
		// logged.
		Assert.False(boss);
		Assert.Equal(1, GameData.GetInt("DailyBoss"));
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Exception"));
		return stage;
	}

	static int Count<T>() where T : Component
	{
		// FindObjectsOfType returns only active objects, so destroyed or inactive ones are not
		// counted.
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Length;
	}

	[Fact]
	public void J30_TheFirstChaptersBossComesAfterTheWavesAndItsDeathWinsTheLevel()
	{
		int firstSkill = -1;
		ProduceBoss stage = Stage(1, boss =>
		{
			// Latches the first skill slot seen active while the boss is in its skill state; later
			// slots are ignored once one is found.
			for (int i = 0; i < boss.skill.Length && firstSkill < 0; i++)
				if (boss.state == BaseEnemy.State.skill && boss.skill[i].activeSelf)
					firstSkill = i;
		});
		Assert.True(stage.bossEvent.Count(e => e.isEnd) > 0);
		// after the opening vanish the first skill comes before the second
		Assert.Equal(0, firstSkill);
	}

	[Fact]
	public void J30_BossDoomWorksThroughItsEventsTeleportsAndSplitsIntoClones()
	{
		int clones = 0, hiddenFrames = 0;
		ProduceBoss stage = Stage(2, boss =>
		{
			// Keeps the peak number of clones alive at once, which must reach 3. Frames with the
			// renderer off count the hidden time.
			clones = Math.Max(clones, Count<CloneBossDoom>());
			if (!boss.render.enabled)
				hiddenFrames++;
		});
		Assert.Equal(3, clones);
		Assert.True(hiddenFrames > 0);
		Assert.Equal(0, Count<CloneBossDoom>());
		// Exactly 17 boss events have ended by the win.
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
			// Summoned helpers are the enemies carrying Despair; at least two must be alive
			// together at some point.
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
		float idleSince = -1f, longestIdle = 0f;
		ProduceBoss stage = Stage(4, boss =>
		{
			// between events: walk, wait 3 s, throw, wait 2 s, walk
			if (boss.currentEvent == null && boss.state == BaseEnemy.State.idle)
			{
				// idleSince marks when the current idle stretch began and resets to -1 once the
				// boss leaves idle or takes an event. The longest stretch must fall between 2.8
				// and 3.1 s.
				if (idleSince < 0f)
					idleSince = Time.time;
				longestIdle = Math.Max(longestIdle, Time.time - idleSince);
			}
			else
				idleSince = -1f;
			// The stomp counts as seen once any object named BossSkill2… is active in the scene.
			stomp |= UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Any(t => t.name.StartsWith("BossSkill2") && ((Transform)t).gameObject.activeInHierarchy);
			// While the defense object is up, a 100-point hit must leave health unchanged and set
			// the message label to the expected text.
			if (boss.defense.activeSelf)
			{
				int health = boss.attributes.health;
				boss.hitDamage(100);
				shield |= boss.attributes.health == health && GameObject.Find("PickGunMessage").GetComponent<UILabel>().text == "免伤";
			}
		});
		Assert.True(stomp);
		Assert.True(shield);
		Assert.InRange(longestIdle, 2.8f, 3.1f);
		Assert.True(stage.bossEvent.Count(e => e.isEnd) >= 13);
	}

	[Fact]
	public void J30_BossFireWolfComesAfterItsDogsSummonsDogsAndBreathesFire()
	{
		int dogs = 0;
		bool breath = false;
		Stage(5, boss =>
		{
			// Dogs are counted by the Z1_zombie_Z011 name prefix; at least five must be alive
			// together at some point.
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
			// died latches once health reaches 0 or below. revived is then set on any later frame
			// where health is positive again.
			died |= boss.attributes.health <= 0;
			revived |= died && boss.attributes.health > 0;
			// Clones are counted by the Z1_zombie_Z001 name prefix, and the peak must be exactly
			// 3.
			clones = Math.Max(clones, ProduceEnemy.enemyArray.Count(e => e.name.StartsWith("Z1_zombie_Z001")));
		});
		Assert.True(revived);
		Assert.Equal(3, clones);
	}

	[Fact]
	public void J30_ALightBallFliesFromWhereItIsThrown()
	{
		BattleScene.Build(1, 1);
		EngineHost.Run(0.5f);
		GameObject ball = new GameObject("LightBall");
		// Thrown from z = 15, the ball has not reached the wall after 3 s. By 5.2 s it is
		// destroyed and the wall has lost health.
		ball.transform.position = new Vector3(0f, 0.5f, 15f);
		ball.AddComponent<LinghtBallCurve>().damage = 40;
		EngineHost.Run(3f);
		Assert.Equal(1000, Defense.instanse.health);
		EngineHost.Run(2.2f);
		Assert.False(ball);
		Assert.True(Defense.instanse.health < 1000);
	}
}
