// The battle jobs (J18-J25, J27, J28) on the battle scene that BattleScene builds: waves from the level
// files, the wall, the tower firing at the touched point, hits, kills and gold, the HUD.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test sets any GameData values it needs first, then calls BattleScene.Build(big level, small
/// level). After that it advances time with EngineHost.Step, Run or RunUntil, touches the field
/// with BattleScene.Hold and Release, and presses UI with the inherited Click.
/// </summary>
public class BattleTests : Game
{
	/// <summary>
	/// GameObject.Find returns null for a missing or inactive object, so a missing label here
	/// throws a NullReferenceException rather than failing an assertion.
	/// </summary>
	static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

	/// <summary>
	/// The tower is looked up again on every access, so after a weapon switch it returns the newly
	/// instantiated weapon object.
	/// </summary>
	static TowerControl Tower { get { return UnityEngine.Object.FindObjectOfType<TowerControl>(); } }

	/// <summary>
	/// Runs frames until some enemy in enemyArray matches, failing if none does within the time
	/// limit. It returns the first match in array order, after one more 0.05 s step so the enemy
	/// has run a frame before the caller checks it.
	/// </summary>
	static BaseEnemy WaitFor(Func<BaseEnemy, bool> which, float seconds = 30f)
	{
		Assert.True(EngineHost.RunUntil(() => ProduceEnemy.enemyArray.Any(which), seconds));
		BaseEnemy enemy = ProduceEnemy.enemyArray.First(which);
		EngineHost.Step(0.05f);
		return enemy;
	}

	// Keeps the touch on the enemy (and a little ahead of it) until it dies.
	static void ShootDown(BaseEnemy enemy, float seconds = 10f)
	{
		// The touch is moved every frame to one unit ahead of the enemy along its forward axis, so
		// a walking target is led. The loop ends once the enemy has left enemyArray, and the touch
		// is released after that.
		Assert.True(EngineHost.RunUntil(() =>
		{
			BattleScene.Hold(enemy.transform.position + enemy.transform.forward);
			return !ProduceEnemy.enemyArray.Contains(enemy);
		}, seconds));
		BattleScene.Release();
	}

	static int Row(BaseEnemy enemy)
	{
		// Finds the first zombie prefab whose name starts the enemy's name; for example
		// "Z1_zombie_Z001(Clone)" matches "Z1_zombie_Z001". That index is the enemy's row in
		// ProduceEnemy.EnemyData. A name that matches no prefab gives -1.
		return Array.FindIndex(ProduceEnemy.instance.zombie, z => enemy.name.StartsWith(z.name));
	}

	/// <summary>
	/// Raises both keys to 10 for the tests that need quick kills. EnchantedHit keeps the same
	/// efficiency but sets damege_up to -0.9 instead.
	/// </summary>
	static void FreeStrongShots()
	{
		GameData.SetFloat("efficiency", 10f);
		GameData.SetFloat("damege_up", 10f);
	}

	[Fact]
	public void J18_SetUpEquipsTheWeaponBuildsTheWallAndShowsTheHud()
	{
		// Slot 2 of the weapon bar holds weapon 6, so the asserts expect barIndex 2, a tower named
		// "weapon6(Clone)" and weapon 6's ATK as its damage.
		GameData.SetInt("BarEquip2", 6);
		BattleScene.Build(2, 3);
		TotalManager.weaponIndex = 6;
		EngineHost.Run(0.5f);
		AudioSource music = AudioManager.Instance.GetComponent<AudioSource>();
		// Half a second in, the music is BGM4; after one more second it is BGM1 and playing.
		Assert.Equal("BGM4", music.clip.name);
		Assert.Equal("weapon6(Clone)", Tower.name);
		Assert.Equal(2, TotalManager.barIndex);
		Assert.Equal(ReaderResourcesData.weapondata[6].ATK, Tower.damage);
		Assert.Equal(BattleScene.TowerPos, Tower.transform.position);
		Assert.Equal(Loading.textureName[LookAndBug.DescribeNum[6]], GameObject.Find("CurrentGun").GetComponent<UITexture>().mainTexture.name);
		Assert.NotNull(GameObject.Find("bottom"));
		Assert.NotNull(GameObject.Find("fence0(Clone)"));
		// The wall starts at 1000 of 1000, with the blood bar 340 wide.
		Assert.Equal("1000/1000", Text("BloodNum"));
		Assert.Equal(340f, GameObject.Find("BloodBar").transform.localScale.x);
		// The level name ends in "-3", the small level passed to Build.
		Assert.Equal("地狱公路-3", Text("LevelName"));
		// 5000 is the starting gold that the gold asserts in the later tests count from.
		Assert.Equal("5000", Text("Gold"));
		Assert.Equal("0/50", Text("RageNum"));
		Assert.True(GameObject.Find("Skills/Frost").activeSelf);
		// Halving the wall's health should show as a fill of 0.5 on BloodLine, that is health /
		// 1000.
		BattleScene.Wall.health = 500;
		EngineHost.Run(1f);
		Assert.Equal("BGM1", music.clip.name);
		Assert.True(music.isPlaying);
		Assert.Equal(0.5f, GameObject.Find("BloodLine").GetComponent<UISprite>().fillAmount);
	}

	[Fact]
	public void J19_WavesSpawnFromTheLevelFilesAndWalkToTheWall()
	{
		BattleScene.Build(1, 6);
		BaseEnemy first = WaitFor(e => true);
		// Level 1-6 has 16 zombies in all; the skull count below divides by the same 16.
		Assert.Equal(16, TotalManager.zombieNumMax);
		Assert.StartsWith("Z1_zombie_Z001", first.name);
		// The first zombie appears within 0.1 of the first point of the first path.
		Assert.True(Vector3.Distance(BattleScene.Paths[0][0], first.transform.position) < 0.1f);
		EngineHost.Run(0.5f);
		Assert.Equal(BaseEnemy.State.walk, first.state);
		Assert.True(first.transform.position.z < 14f);

		// A Rampage zombie is tinted red and moves at twice the speed in column 3 of its EnemyData
		// row. A Despair zombie is tinted green and has twice the health in column 1.
		BaseEnemy rampage = WaitFor(e => e.GetComponent<Rampage>() != null);
		Assert.Equal(Color.red, rampage.render.material.color);
		Assert.Equal(2f * ProduceEnemy.EnemyData[Row(rampage)][3], rampage.attributes.moveSpeed);
		BaseEnemy despair = WaitFor(e => e.GetComponent<Despair>() != null);
		Assert.Equal(Color.green, despair.render.material.color);
		Assert.Equal(2 * (int)ProduceEnemy.EnemyData[Row(despair)][1], despair.attributes.health);

		// When the first zombie starts attacking, it stands exactly on one of
		// BattleScene.EndPoints.
		Assert.True(EngineHost.RunUntil(() => first.state == BaseEnemy.State.attack, 20f));
		Assert.Contains(first.transform.position, BattleScene.EndPoints);
		// Progress shows one kulou_1 sprite for each full 20 percent of the 16. For example,
		// zombieNum 7 gives 700 / 16 = 43.75, then / 20 = 2.19, cast to 2 skulls.
		int skulls = (int)(TotalManager.zombieNum * 100f / 16f / 20f);
		Assert.True(skulls >= 2);
		Assert.Equal(skulls, GameObject.Find("Progress").GetComponentsInChildren<UISprite>().Count(k => k.spriteName == "kulou_1"));
	}

	[Fact]
	public void J19_AZombieSlowedAcrossAWaypointWalksAtItsOwnSpeedAfterTheSlow()
	{
		BattleScene.Build(1, 1);
		BaseEnemy enemy = WaitFor(e => e.state == BaseEnemy.State.walk);
		// The slow is started while the zombie is within 1 unit of its second waypoint, so the
		// slow spans the turn onto the next leg.
		Assert.True(EngineHost.RunUntil(() => Vector3.Distance(enemy.transform.position, enemy.path[1]) < 1f, 10f));
		SurprisePropEnemy.SlowSurprise();
		// 5.1 s passes before measuring, so the measured second falls after the slow. The distance
		// walked in that second must equal mainSpeed when rounded to one decimal.
		EngineHost.Run(5.1f);
		Vector3 from = enemy.transform.position;
		EngineHost.Run(1f);
		Assert.Equal(enemy.mainSpeed, Vector3.Distance(from, enemy.transform.position), 1);
	}

	[Fact]
	public void J19_ThePoolGivesAnObjectBackAfterADelayAndSpawnsAfterAClear()
	{
		BattleScene.Build(1, 1);
		EngineHost.Run(0.2f);
		GameObject fx = ManagerPool.Spawn(EngineHost.Prefab("Prefabs_Effect/Blast"));
		// Unity's bool conversion is false for a destroyed object. The effect must still exist at
		// 0.5 s and be gone by 1.1 s, one second after the delayed Destroy.
		ManagerPool.Destroy(fx, 1f);
		EngineHost.Run(0.5f);
		Assert.True(fx);
		EngineHost.Run(0.6f);
		Assert.False(fx);

		// A pool of one instance is spawned twice, one more than its count, then cleared. It must
		// still hand out an object afterwards.
		BasePool pool = new BasePool { _instancePrefab = EngineHost.Prefab("Prefabs_Effect/Smoke"), _instanceCount = 1 };
		pool.Init();
		pool.Spawn();
		pool.Spawn();
		pool.Clear();
		Assert.NotNull(pool.Spawn());
	}

	[Fact]
	public void J20_ZombiesHitTheWallWhichReflectsAndBeatsAtLowHealth()
	{
		// With reflect rate 1, every blow reflects 5 damage. Example: with damage 20 and health
		// 100, the wall drops to 980 and the zombie to 75, its own damage plus 5.
		GameData.SetFloat("refelect_rate", 1f);
		GameData.SetInt("refelect_damage", 5);
		BattleScene.Build(1, 1);
		BaseEnemy enemy = WaitFor(e => e.state == BaseEnemy.State.attack);
		int health = enemy.attributes.health;
		Assert.True(EngineHost.RunUntil(() => BattleScene.Wall.health < 1000, 2f));
		Assert.Equal(1000 - enemy.attributes.damage, BattleScene.Wall.health);
		Assert.Equal(health - enemy.attributes.damage - 5, enemy.attributes.health);
		EngineHost.Step(0.05f);
		// The HUD reads the wall's health one frame later, hence the step before the check.
		Assert.Equal(BattleScene.Wall.health + "/1000", Text("BloodNum"));

		// At 300 health the blood overlay shows and PlayHeartBeat is invoking. Back at 1000, both
		// stop, each one frame later.
		BattleScene.Wall.health = 300;
		EngineHost.Step(0.05f);
		Assert.True(BattleScene.Wall.blood.activeSelf);
		Assert.True(BattleScene.Wall.IsInvoking("PlayHeartBeat"));
		BattleScene.Wall.health = 1000;
		EngineHost.Step(0.05f);
		Assert.False(BattleScene.Wall.blood.activeSelf);
		Assert.False(BattleScene.Wall.IsInvoking("PlayHeartBeat"));
	}

	[Fact]
	public void J20_ADodgedBlowLeavesTheWallWhole()
	{
		// With dodge rate 1, four seconds of attacks leave the wall at full health.
		GameData.SetFloat("dodge_rate", 1f);
		BattleScene.Build(1, 1);
		WaitFor(e => e.state == BaseEnemy.State.attack);
		EngineHost.Run(4f);
		Assert.Equal(1000, BattleScene.Wall.health);
	}

	[Fact]
	public void J21_TheTowerFiresAtTheTouchedPointAndPaysGold()
	{
		BattleScene.Build(1, 1);
		EngineHost.Run(0.2f);
		Vector3 target = new Vector3(8f, 0f, 5f);
		BattleScene.Hold(target);
		EngineHost.Run(1.5f);
		BaseBullet[] bullets = UnityEngine.Object.FindObjectsOfType(typeof(BaseBullet)).Cast<BaseBullet>().ToArray();
		Assert.True(bullets.Length >= 10);
		Vector3 aim = (target - BattleScene.TowerPos).normalized;
		// A dot product above 0.99 keeps every bullet, and the gun itself, within about 8 degrees
		// of the line from the tower to the touched point.
		Assert.All(bullets, b => Assert.True(Vector3.Dot(b.moveDirection.normalized, aim) > 0.99f));
		Assert.True(Vector3.Dot(Tower.gun.forward, aim) > 0.99f);
		int cost = ReaderResourcesData.weapondata[0].FireMoney;
		// Holding for 1.5 s fires at least 10 bullets, yet only one FireMoney has been taken. A
		// second is taken after the release, and the reduce label shows "-" plus the cost.
		Assert.Equal(5000 - cost, GameData.GetInt("gold"));
		BattleScene.Release();
		EngineHost.Run(0.2f);
		Assert.Equal(5000 - 2 * cost, GameData.GetInt("gold"));
		Assert.Equal("-" + cost, GameObject.Find("GoldShow/reduce").GetComponent<Gold>().lable.text);
	}

	[Fact]
	public void J21_TooLittleGoldFiresNothingAndSaysSo()
	{
		// Gold is set to one less than the cost of a shot, so holding the touch fires nothing and
		// the hint label says why.
		GameData.SetInt("gold", ReaderResourcesData.weapondata[0].FireMoney - 1);
		BattleScene.Build(1, 1);
		EngineHost.Run(0.2f);
		BattleScene.Hold(new Vector3(0f, 0f, 5f));
		EngineHost.Run(1f);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(BaseBullet)));
		Assert.Equal("Not enough gold to fire", Text("Hint/HintLabel"));
	}

	[Fact]
	public void J21_TheShotgunRollsItsCritBeforeHandingItToThePellets()
	{
		GameData.SetInt("BarEquip1", 2);
		GameData.SetFloat("crit_rate", 1f);
		BattleScene.Build(1, 1);
		TotalManager.weaponIndex = 2;
		BaseEnemy enemy = WaitFor(e => e.state == BaseEnemy.State.attack);
		BattleScene.Hold(enemy.transform.position);
		EngineHost.Step(0.05f);
		ShotGunBullet volley = UnityEngine.Object.FindObjectOfType<ShotGunBullet>();
		// With crit rate 1, every pellet in the volley carries isCrit. The enemy's first loss of
		// health is then asserted to be exactly weapon 2's ATK.
		Assert.All(volley.childBaseBullet, p => Assert.True(p.isCrit));
		BattleScene.Release();
		Assert.True(EngineHost.RunUntil(() => enemy.attributes.health < enemy.healthMax, 1f));
		Assert.Equal(enemy.healthMax - ReaderResourcesData.weapondata[2].ATK, enemy.attributes.health);
	}

	[Fact]
	public void J21_TheLightningBeamHitsTheZombiesInItsReach()
	{
		GameData.SetInt("BarEquip1", 4);
		BattleScene.Build(1, 1);
		TotalManager.weaponIndex = 4;
		BaseEnemy enemy = WaitFor(e => e.state == BaseEnemy.State.attack);
		BattleScene.Hold(enemy.transform.position);
		EngineHost.Step(0.05f);
		BattleScene.Release();
		Assert.True(EngineHost.RunUntil(() => enemy.attributes.health < enemy.healthMax, 1f));
		// The beam takes exactly 100 from the targeted zombie, and every other zombie keeps full
		// health.
		Assert.Equal(enemy.healthMax - 100, enemy.attributes.health);
		Assert.All(ProduceEnemy.enemyArray.Where(e => e != enemy), e => Assert.Equal(e.healthMax, e.attributes.health));
	}

	[Fact]
	public void J22_ABulletKillsAZombieWhichPaysItsGoldTimesBuffer3()
	{
		GameData.SetFloat("Buffer3", 1.5f);
		FreeStrongShots();
		BattleScene.Build(1, 1);
		BaseEnemy enemy = WaitFor(e => true);
		ShootDown(enemy);
		// Kill gold is column 2 of the zombie's row times Buffer3, cast to int. For example, 30 ×
		// 1.5 gives 45, shown on a GoldShow label as "+45".
		int pay = (int)(ProduceEnemy.EnemyData[Row(enemy)][2] * 1.5f);
		Assert.Equal(5000 + pay, GameData.GetInt("gold"));
		Assert.Equal(1, TotalManager.zombieDieCount);
		Assert.Equal(1, GameData.GetInt("KillEnemy"));
		Assert.Contains(GameObject.Find("GoldShow").GetComponentsInChildren<Gold>(), g => g.lable.text == "+" + pay);
		EngineHost.Step(0.05f);
		// The killed zombie's object is destroyed one frame after it leaves enemyArray.
		Assert.False(enemy.gameObject);
	}

	[Fact]
	public void J22_ACritDoublesTheDamageAndAStunHoldsTheZombie()
	{
		GameData.SetInt("BarEquip1", 10);
		GameData.SetFloat("crit_rate", 1f);
		GameData.SetFloat("stun_rate", 1f);
		// On level 6-1 with weapon 10, crit and stun at rate 1, the first hit takes 2 × ATK. It
		// also leaves the zombie idle, with a ShockEffect in the scene.
		BattleScene.Build(6, 1);
		TotalManager.weaponIndex = 10;
		BaseEnemy enemy = WaitFor(e => e.state == BaseEnemy.State.walk);
		BattleScene.Hold(enemy.transform.position + enemy.transform.forward);
		EngineHost.Step(0.05f);
		BattleScene.Release();
		Assert.True(EngineHost.RunUntil(() => enemy.attributes.health < enemy.healthMax, 2f));
		Assert.Equal(enemy.healthMax - 2 * ReaderResourcesData.weapondata[10].ATK, enemy.attributes.health);
		Assert.Equal(BaseEnemy.State.idle, enemy.state);
		Assert.NotNull(GameObject.Find("ShockEffect(Clone)"));
	}

	[Fact]
	public void J22_AFissionZombieSplitsInTwoWhenItDies()
	{
		FreeStrongShots();
		BattleScene.Build(5, 1);
		BaseEnemy fission = WaitFor(e => e is FissionEnemy);
		// One second passes before shooting, so the fission zombie is walking when it dies.
		EngineHost.Run(1f);
		ShootDown(fission);
		Assert.Equal(1, GameData.GetInt("KillFission"));
		// The halves are the only enemies whose names end in "(Clone)". There must be exactly two,
		// each within 1 unit of where the parent died, and both walking after half a second.
		BaseEnemy[] split = ProduceEnemy.enemyArray.Where(e => e.name.EndsWith("(Clone)")).ToArray();
		Assert.Equal(2, split.Length);
		Assert.All(split, e => Assert.True(Vector3.Distance(e.transform.position, fission.transform.position) < 1f));
		EngineHost.Run(0.5f);
		Assert.All(split, e => Assert.Equal(BaseEnemy.State.walk, e.state));
	}

	[Fact]
	public void J22_AFattyDyingAtTheWallBlastsIt()
	{
		FreeStrongShots();
		BattleScene.Build(2, 1);
		BaseEnemy fatty = WaitFor(e => e is FattyEnemy && e.state == BaseEnemy.State.attack, 40f);
		int before;
		// Time.time bounds the loop to 10 s of game time. The wall's health is recorded before
		// every step, so after the loop `before` holds its value just before the killing frame,
		// and the blast must take exactly 10 in that frame.
		float end = Time.time + 10f;
		do
		{
			before = BattleScene.Wall.health;
			BattleScene.Hold(fatty.transform.position);
			EngineHost.Step(0.05f);
		} while (ProduceEnemy.enemyArray.Contains(fatty) && Time.time < end);
		Assert.Equal(before - 10, BattleScene.Wall.health);
		Assert.Equal(1, GameData.GetInt("KillFatty"));
		Assert.NotNull(GameObject.Find("FattyBlast(Clone)"));
	}

	[Fact]
	public void J23_TheWeaponBarSwitchesToTheNextEquippedWeapon()
	{
		GameData.SetInt("BarEquip3", 9);
		BattleScene.Build(1, 1);
		EngineHost.Run(0.2f);
		// Right moves to slot 3, which holds weapon 9. The old tower is replaced rather than added
		// to, its light Deng3 turns to main_deng1 and Deng0 to main_deng. Left from there returns
		// to slot 0.
		Click("WeaponBar/Right");
		EngineHost.Step(0.05f);
		Assert.Equal(3, TotalManager.barIndex);
		Assert.Equal("weapon9(Clone)", Tower.name);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(TowerControl)));
		Assert.Equal(Loading.textureName[LookAndBug.DescribeNum[9]], GameObject.Find("CurrentGun").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal("main_deng1", GameObject.Find("Lights/Deng3").GetComponent<UISprite>().spriteName);
		Assert.Equal("main_deng", GameObject.Find("Lights/Deng0").GetComponent<UISprite>().spriteName);
		Click("WeaponBar/Left");
		EngineHost.Step(0.05f);
		Assert.Equal(0, TotalManager.barIndex);
		Assert.Equal("weapon0(Clone)", Tower.name);

		// a weapon chosen while a pickup weapon is out stays when the pickup runs out
		BattleScene.Manager.PickProp("15");
		Click("WeaponBar/Right");
		// 8.5 s passes so the pickup weapon's time runs out before the check.
		EngineHost.Run(8.5f);
		Assert.Equal(9, TotalManager.weaponIndex);
		Assert.Equal("weapon9(Clone)", Tower.name);
	}

	// Free bullets of 1 damage leave time for an enchanted one to land.
	static BaseEnemy EnchantedHit<T>(enchantingStyle style) where T : Component
	{
		GameData.SetInt("Enchanting0", (int)style);
		GameData.SetFloat("damege_up", -0.9f);
		GameData.SetFloat("efficiency", 10f);
		BattleScene.Build(4, 1);
		BaseEnemy enemy = WaitFor(e => e.state == BaseEnemy.State.walk);
		Assert.True(EngineHost.RunUntil(() =>
		{
			BattleScene.Hold(enemy.transform.position + enemy.transform.forward);
			return enemy.GetComponent<T>() != null;
		}, 10f));
		BattleScene.Release();
		return enemy;
	}

	[Fact]
	public void J24_GasBulletsPoisonAZombieOverTime()
	{
		BaseEnemy enemy = EnchantedHit<EnchantingGasBomb>(enchantingStyle.GasBomb);
		EnchantingSkill gas = ReadEnchanting.GetGasBomb(0);
		// After 1.6 s, two gas intervals must cost health in whole multiples of the gas damage.
		// For example, a damage of 7 allows a drop of 7 or 14. After gas.time more, the component
		// is gone.
		EngineHost.Run(1.6f);
		int health = enemy.attributes.health;
		EngineHost.Run(gas.interval * 2f);
		Assert.True(enemy.attributes.health < health);
		Assert.Equal(0, (health - enemy.attributes.health) % (int)gas.damage);
		EngineHost.Run(gas.time);
		Assert.Null(enemy.GetComponent<EnchantingGasBomb>());
	}

	[Fact]
	public void J24_FlameBulletsBurnAShareOfTheZombiesHealth()
	{
		GameData.SetInt("Enchanting0", (int)enchantingStyle.Flame);
		GameData.SetFloat("damege_up", -0.9f);
		BattleScene.Build(4, 1);
		BaseEnemy enemy = WaitFor(e => e.state == BaseEnemy.State.walk);
		// The threshold is that share of healthMax; for example, 200 × 0.1 gives 20. The loop
		// passes once a single frame's drop, measured against `last`, exceeds it, and `burnt`
		// stays true from then on.
		int burn = (int)(enemy.healthMax * ReadEnchanting.GetFlame(0).damage), last = enemy.healthMax;
		bool burnt = false;
		Assert.True(EngineHost.RunUntil(() =>
		{
			BattleScene.Hold(enemy.transform.position + enemy.transform.forward);
			burnt |= last - enemy.attributes.health > burn;
			last = enemy.attributes.health;
			return burnt;
		}, 10f));
	}

	[Fact]
	public void J24_BloodThirstyBulletsDoubleTheKillGold()
	{
		BaseEnemy enemy = EnchantedHit<EnchantingDoubleGold>(enchantingStyle.BloodThirsty);
		int gold = GameData.GetInt("gold");
		// Health set to 1 makes the next hit a kill. Gold then rises by pay × times, shown as for
		// example "+30×2".
		enemy.attributes.health = 1;
		ShootDown(enemy);
		int pay = (int)ProduceEnemy.EnemyData[Row(enemy)][2], times = (int)ReadEnchanting.GetBloodThirsty(0).damage;
		Assert.Equal(gold + pay * times, GameData.GetInt("gold"));
		Assert.Contains(GameObject.Find("GoldShow").GetComponentsInChildren<Gold>(), g => g.lable.text == "+" + pay + "×" + times);
	}

	[Fact]
	public void J25_TenKillsInOneBurstEarnTheComboTitleAndGold()
	{
		FreeStrongShots();
		BattleScene.Build(1, 6);
		UILabel title = GameObject.Find("HitTitle").transform.GetChild(0).GetComponent<UILabel>();
		// The title's alpha is zeroed so the later check that it is 1 shows the combo title was
		// shown again.
		title.alpha = 0f;
		Assert.True(EngineHost.RunUntil(() =>
		{
			// Aims ahead of the first enemy with a hitDamage, or at (0, 0, 10) when there is none.
			BaseEnemy target = ProduceEnemy.enemyArray.FirstOrDefault(e => e.hitDamage != null);
			BattleScene.Hold(target != null ? target.transform.position + target.transform.forward : new Vector3(0f, 0f, 10f));
			return TowerControl.num_doublehit >= 10;
		}, 40f));
		EngineHost.Step(0.05f);
		Assert.Equal("僵尸暗杀者", title.text);
		Assert.Equal(1f, title.alpha);
		// The combo count 10 is drawn as one sprite per digit, numb_lj1 then numb_lj0. Gold must
		// equal the start plus zombieCoin plus 10.
		Assert.Equal(new[] { "numb_lj1", "numb_lj0" }, GameObject.Find("DoubleHit/Value").GetComponentsInChildren<UISprite>().Select(s => s.spriteName));
		Assert.Equal(5000 + TotalManager.zombieCoin + 10, GameData.GetInt("gold"));
		BattleScene.Release();
		EngineHost.Step(0.05f);
		// Releasing resets the running count to 0, while Max_doublehhit keeps the best of at least
		// 10.
		Assert.Equal(0, TowerControl.num_doublehit);
		Assert.True(TowerControl.Max_doublehhit >= 10);
	}

	[Fact]
	public void J27_KillsFillTheRageMeterAndTheRatesShowTheBuffs()
	{
		FreeStrongShots();
		GameData.SetFloat("crit_rate", 0.25f);
		BattleScene.Build(1, 1);
		ShootDown(WaitFor(e => true));
		EngineHost.Step(0.05f);
		Assert.Equal("1/50", Text("RageNum"));
		// One kill fills the meter to 1 of 50, and the bar scales to 340 / 50 = 6.8 wide.
		Assert.Equal(340f / 50f, GameObject.Find("RageBar").transform.localScale.x, 3);
		ShowRate rates = GameObject.Find("Rates").GetComponent<ShowRate>();
		Assert.Equal("暴击几率: 25%", rates.label[5].text);
		// A CRIT buffer of 0.1 added to the 0.25 crit rate must show 35 percent after Refresh.
		rates.BufferArray[0].buffer = BuffAdditionType.CRIT;
		rates.BufferArray[0].rate = 0.1f;
		rates.Refresh();
		Assert.Equal("暴击几率: 35%", rates.label[5].text);
	}

	[Fact]
	public void J28_ABiochemistryBombFreezesTheTowerAndTapsBreakTheIce()
	{
		BattleScene.Build(4, 1);
		EngineHost.Run(0.2f);
		Assert.True(EngineHost.RunUntil(() => TowerControl.isFrozen, 40f));
		GameObject ice = GameObject.Find("FrozenTower");
		UISprite sprite = ice.GetComponent<UISprite>();
		EngineHost.Step(0.05f);
		Assert.True(GameObject.Find("Ice").activeSelf);
		int flips = 0;
		string name = sprite.spriteName;
		// Over 30 steps of 0.05 s, that is 1.5 s, the ice sprite must change name two or three
		// times.
		for (int i = 0; i < 30; i++)
		{
			EngineHost.Step(0.05f);
			if (sprite.spriteName != name) flips++;
			name = sprite.spriteName;
		}
		Assert.InRange(flips, 2, 3);

		BattleScene.Hold(new Vector3(0f, 0f, 5f));
		EngineHost.Step(0.05f);
		// While frozen, a held touch fires nothing.
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(BaseBullet)));
		float left = TowerControl.frozenTime;
		for (int i = 0; i < 4; i++)
			Click(ice);
		// Four clicks on the ice take exactly 1 s off frozenTime, 0.25 s per click.
		Assert.Equal(left - 1f, TowerControl.frozenTime, 3);
		Assert.True(EngineHost.RunUntil(() => !TowerControl.isFrozen, 2f));
		EngineHost.Run(0.2f);
		// Ice is reached through transform.FindChild because GameObject.Find does not return an
		// inactive object. Once thawed, the touch still being held fires again.
		Assert.False(GameObject.Find("UI Root").transform.FindChild("Ice").gameObject.activeSelf);
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType(typeof(BaseBullet)));
	}

	[Fact]
	public void J28_ABossFrostSkillSendsItsIceToTheTowerAndFreezesIt()
	{
		BattleScene.Build(1, 1);
		EngineHost.Run(0.2f);
		GameObject bone = new GameObject("Bone");
		bone.transform.position = new Vector3(0f, 2f, 20f);
		GameObject skill = new GameObject("FrostSkill");
		skill.transform.position = bone.transform.position;
		GameObject near = new GameObject("Ice1"), far = new GameObject("Ice2");
		near.transform.parent = far.transform.parent = skill.transform;
		near.transform.position = new Vector3(0f, 0f, 0f);
		far.transform.position = new Vector3(0f, 0f, 20f);
		skill.AddComponent<BossFrozenSkill>();
		skill.transform.parent = bone.transform;
		EngineHost.Run(3.1f);
		Assert.False(TowerControl.isFrozen);
		// After 3.1 s the skill has been detached from the bone, but the tower is not frozen yet.
		Assert.Null(skill.transform.parent);
		Assert.True(EngineHost.RunUntil(() => TowerControl.isFrozen, 3.1f));
		Assert.Equal(5f, TowerControl.maxFrozenTime);
		// The freeze lasts 5 s and comes more than 5.9 s into the run, so no earlier than 2.9 s
		// after the detach.
		Assert.True(Time.time > 3f + 2.9f);
		EngineHost.Step(0.05f);
		Assert.False(skill);
		// One frame later the skill object and Ice1 have been destroyed.
		Assert.False(near);
	}

	[Fact]
	public void TheLastWaveClearedWinsTheBattle()
	{
		FreeStrongShots();
		BattleScene.Build(1, 1);
		Assert.True(EngineHost.RunUntil(() =>
		{
			BaseEnemy target = ProduceEnemy.enemyArray.FirstOrDefault(e => e.hitDamage != null);
			BattleScene.Hold(target != null ? target.transform.position + target.transform.forward : new Vector3(0f, 0f, 10f));
			return TotalManager.GAMESTATE == GameState.WIN;
		}, 40f));
		// Level 1-1 is won after six kills.
		Assert.Equal(6, TotalManager.zombieDieCount);
		EngineHost.Step(0.05f);
		// After the win the spawner object is gone, and GameData.txt exists in
		// Application.persistentDataPath.
		Assert.Null(GameObject.Find("ProduceEnemy"));
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "GameData.txt")));
	}
}
