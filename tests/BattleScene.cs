// The host's part for a battle scene "Level<B>" (engine scenes are not written): builds the objects the
// scene holds, joined as the scene joins them, and registers the prefabs the battle instantiates (art,
// built here from the game's own classes).
//
// Use: BattleScene.Build(bigLevel, smallLevel) - writes "BigLevel"/"SmallLevel" to the save, sets the level
// name, resets the battle's static state and builds: the cameras, the ground (tag "Ground"), "TowerPosition",
// the wall (Defense), "TotalManager" (tag "Manager"), "ProduceEnemy" with its two paths, and the HUD under
// "UI Root". Nothing has started yet: set up the save or statics, then run frames (EngineHost.Run).
// BattleScene.BuildLevel(name) does the same for a level the game loads (EngineHost.BuildLevel), with the
// save's levels. Hold(world)/Release() press and release the touch over a world point (the tower fires).
// Prefabs: zombies "Prefabs_Monster/Z1_zombie_Z0NN" (Zombies says which class each number is), weapons
// "Prefabs_Avatar/weapon<id>" with their bullets, the base "Prefabs_Avatar/dizuo", the gold pop-up, the weapon
// pictures "Prefabs_Ui/WeaponTexture/<name>" and the heartbeat clip.
using System;
using System.Collections.Generic;
using UnityEngine;
using static TitleScene;

public static class BattleScene
{
	public const int GroundLayer = 11, ZombieLayer = 12;
	public static readonly Vector3 TowerPos = new Vector3(0f, 0f, -10f);
	public static readonly Vector3[] EndPoints = { new Vector3(-2f, 0f, -8f), new Vector3(0f, 0f, -8f), new Vector3(2f, 0f, -8f) };
	public static readonly Vector3[][] Paths = {
		new[] { new Vector3(-9f, 0f, 14f), new Vector3(-6f, 0f, 6f), new Vector3(-3f, 0f, 0f) },
		new[] { new Vector3(9f, 0f, 14f), new Vector3(6f, 0f, 6f), new Vector3(3f, 0f, 0f) } };

	/// <summary>The enemy class of each zombie number (the others are NormalEnemy).</summary>
	public static readonly Dictionary<int, Type> Zombies = new Dictionary<int, Type> {
		{ 8, typeof(ZombieDogEnenmy) }, { 9, typeof(FattyEnemy) }, { 10, typeof(ShooterEnemy) },
		{ 11, typeof(BiochemistryEnemy) }, { 12, typeof(FissionEnemy) } };

	public static TotalManager Manager;
	public static Defense Wall;
	public static ProduceEnemy Spawner;
	public static GameObject UI;

	public static void BuildLevel(string level)
	{
		if (level.StartsWith("Level") && !level.Contains("boss"))
			Build(GameData.GetInt("BigLevel"), GameData.GetInt("SmallLevel"));
	}

	public static void Build(int bigLevel, int smallLevel)
	{
		GameData.SetInt("BigLevel", bigLevel);
		GameData.SetInt("SmallLevel", smallLevel);
		Application.loadedLevelName = "Level" + bigLevel;
		UnityEngine.Random.seed = bigLevel * 10 + smallLevel;
		if (!AudioManager.Instance)
			Audio();
		ResetStatics();
		Register();

		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0f, 20f, -24f);
		cam.transform.LookAt(new Vector3(0f, 0f, 2f));
		GameObject ground = new GameObject("Ground");
		ground.tag = "Ground";
		ground.layer = GroundLayer;
		BoxCollider box = ground.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, -0.5f, 0f);
		box.size = new Vector3(200f, 1f, 200f);
		GameObject tower = new GameObject("TowerPosition");
		tower.transform.position = TowerPos;

		Hud();

		GameObject wall = new GameObject("Defense");
		wall.SetActive(false);
		Wall = wall.AddComponent<Defense>();
		Wall.blood = Child(UI, "BloodScreen");
		Wall.blood.SetActive(false);
		wall.SetActive(true);

		GameObject manager = new GameObject("TotalManager");
		manager.tag = "Manager";
		manager.SetActive(false);
		Manager = manager.AddComponent<TotalManager>();
		Manager.weaponDeafult = Resources.Load("Prefabs_Avatar/weapon0") as GameObject;
		Manager.towerPosition = tower.transform;
		manager.SetActive(true);

		Spawn();
	}

	/// <summary>Presses the touch over a world point (held until Release).</summary>
	public static void Hold(Vector3 world)
	{
		Input.SetMouse(0, true, Camera.main.WorldToScreenPoint(world));
	}

	public static void Release()
	{
		Input.SetMouse(0, false, Input.mousePosition);
	}

	// The battle's statics outlive a scene (and a test).
	static void ResetStatics()
	{
		TotalManager.GAMESTATE = GameState.NONE;
		TotalManager.weaponIndex = 0;
		TotalManager.barIndex = 0;
		TotalManager.skillName = string.Empty;
		TotalManager.isCanFire = true;
		TowerControl.isFrozen = false;
		TowerControl.frozenTime = TowerControl.maxFrozenTime = 3f;
		TowerControl.is_doublehit = false;
		BaseEnemy.isFroze = false;
		BufferBattle.is_OpenBuffer = false;
		ProduceEnemy.enemyWeapon.Clear();
		ProduceEnemy.enemyArray.Clear();
	}

	// The spawner and its paths: PathNode takes its points from its children; the path ends lie before the wall.
	static void Spawn()
	{
		GameObject root = new GameObject("ProduceEnemy");
		GameObject ends = Child(root, "PathEnd");
		foreach (Vector3 p in EndPoints)
			Child(ends, "End").transform.position = p;
		Transform[] paths = new Transform[Paths.Length];
		for (int i = 0; i < Paths.Length; i++)
		{
			GameObject path = Child(root, "Path" + (i + 1));
			for (int j = 0; j < Paths[i].Length; j++)
			{
				GameObject point = Child(path, (j + 1).ToString());
				point.transform.position = Paths[i][j];
				point.AddComponent<DrawPath>();
			}
			path.AddComponent<PathNode>();
			paths[i] = path.transform;
		}
		root.SetActive(false);
		Spawner = root.AddComponent<ProduceEnemy>();
		Spawner.pathEnd = ends.transform;
		Spawner.PathTran = paths;
		root.SetActive(true);
	}

	static void Hud()
	{
		UI = new GameObject("UI Root");
		UI.SetActive(false);
		GameObject uiCam = Child(UI, "Camera");
		uiCam.AddComponent<Camera>().orthographic = true;
		uiCam.AddComponent<UICamera>();

		GameObject hint = Child(UI, "Hint");
		UILabel hintLabel = Label(hint, "HintLabel");
		hintLabel.gameObject.SetActive(false);
		hint.AddComponent<Hint>().HintLable = hintLabel.gameObject;

		ShowNum num = Child(UI, "Economy").AddComponent<ShowNum>();
		num.Gold = Label(UI, "Gold");
		num.Gold.tag = "GoldInGame";
		num.Diamond = Label(UI, "Diamond");
		num.Diamond.tag = "DiaInGame";
		GameObject skills = Child(UI, "Skills");
		skills.AddComponent<DataIngame>().ThreeSkill = new GameObject[] { Child(skills, "FireBall"), Child(skills, "Frost"), Child(skills, "Boom") };
		UILabel level = Label(UI, "LevelName");
		level.gameObject.AddComponent<LevelNumChange>().levelname = level;

		Label(UI, "BloodNum").gameObject.AddComponent<UIBlood>();
		Child(UI, "BloodLine").AddComponent<UISprite>().gameObject.AddComponent<UIBloodLine>();
		Child(UI, "BloodBar").AddComponent<BloodChange>();
		Label(UI, "RageNum").gameObject.AddComponent<UIRage>();
		Child(UI, "RageBar").AddComponent<RageChange>();
		GameObject progress = Child(UI, "Progress");
		progress.AddComponent<ProgressMove>().sprite_array = Sprites(progress, "Skull", 5);
		GameObject rates = Child(UI, "Rates");
		rates.AddComponent<ShowRate>().label = Array.ConvertAll(Many(rates, "Rate", 10), g => g.AddComponent<UILabel>());

		ShowAddGold gold = Child(UI, "GoldShow").AddComponent<ShowAddGold>();
		gold.atlas = new UIAtlas();
		gold.viewGold = EngineHost.Prefab("Prefabs_Ui/GoldView");
		Gold view = gold.viewGold.AddComponent<Gold>();
		view.lable = EngineHost.PrefabChild(gold.viewGold, "Label").AddComponent<UILabel>();
		view.sprite = EngineHost.PrefabChild(gold.viewGold, "Sprite").AddComponent<UISprite>();

		DoubleHit hit = Child(UI, "DoubleHit").AddComponent<DoubleHit>();
		hit.at = new UIAtlas();
		hit.DoubleHitValue = Child(hit.gameObject, "Value");
		Child(hit.gameObject, "Combo").AddComponent<UISprite>();
		hit.HitTitle = Child(UI, "HitTitle");
		Label(hit.HitTitle, "Title").gameObject.SetActive(false);
		Child(hit.HitTitle, "TitleBack").AddComponent<UISprite>().gameObject.SetActive(false);
		hit.TitleGold = Array.ConvertAll(Sprites(Child(UI, "HitGold"), "TitleGold", 4), s => s.gameObject);

		Child(UI, "Shock").AddComponent<Shock>().effect = EngineHost.Prefab("Prefabs_Effect/ShockEffect");

		GameObject bar = Child(UI, "WeaponBar");
		Child(bar, "CurrentGun").AddComponent<UITexture>();
		Label(bar, "PickGunMessage");
		GameObject lights = Child(bar, "Lights");
		DengChange deng = lights.AddComponent<DengChange>();
		deng.sprite_array = Sprites(lights, "Deng", 5);
		GameObject left = Child(bar, "Left"), right = Child(bar, "Right");
		left.AddComponent<BoxCollider>();
		right.AddComponent<BoxCollider>();
		left.AddComponent<UILeftWeapon>().light = deng;
		right.AddComponent<UIRightWeapon>().light = deng;

		GameObject ice = Child(UI, "FrozenTower");
		ice.AddComponent<UISprite>().spriteName = "Btn_ksfyan";
		ice.AddComponent<BoxCollider>();
		ice.AddComponent<FrozenTower>().rely = Child(UI, "Ice");

		GameObject prompt = Child(UI, "Prompt");
		prompt.AddComponent<Prompt>().prompts = Many(prompt, "Prompt", 2);
		foreach (GameObject p in prompt.GetComponent<Prompt>().prompts)
			p.SetActive(false);
		UI.SetActive(true);
	}

	static UILabel Label(GameObject parent, string name)
	{
		return Child(parent, name).AddComponent<UILabel>();
	}

	static GameObject[] Many(GameObject parent, string name, int count)
	{
		GameObject[] list = new GameObject[count];
		for (int i = 0; i < count; i++)
			list[i] = Child(parent, name + i);
		return list;
	}

	static UISprite[] Sprites(GameObject parent, string name, int count)
	{
		return Array.ConvertAll(Many(parent, name, count), g => g.AddComponent<UISprite>());
	}

	// ---- prefabs (art) ----

	/// <summary>Registers the prefabs the battle instantiates.</summary>
	public static void Register()
	{
		for (int n = 1; n <= 19; n++)
			if (n != 13 && n != 14)
				Zombie(string.Format("Z1_zombie_Z{0:D3}", n), Zombies.ContainsKey(n) ? Zombies[n] : typeof(NormalEnemy));
		Zombie("Z1_zombie_Z012a", typeof(NormalEnemy));
		for (int id = 0; id < 16; id++)
			Weapon(id);
		GameObject dizuo = EngineHost.Prefab("Prefabs_Avatar/dizuo");
		EngineHost.PrefabChild(dizuo, "bottom");
		foreach (string name in Loading.textureName)
			EngineHost.Register("Prefabs_Ui/WeaponTexture/" + name, new Texture2D { name = name });
		EngineHost.Register("Audio/Sound/heartBeat", new AudioClip { name = "heartBeat" });
	}

	// A zombie: its class, the health bar over it, its animation, a body to tint and a box collider tagged "Zombie".
	public static void Zombie(string name, Type type)
	{
		GameObject z = EngineHost.Prefab("Prefabs_Monster/" + name);
		z.tag = "Zombie";
		z.layer = ZombieLayer;
		BoxCollider box = z.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, 1f, 0f);
		box.size = new Vector3(1f, 2f, 1f);
		z.AddComponent<Animation>();
		BaseEnemy enemy = (BaseEnemy)z.AddComponent(type);
		enemy.render = EngineHost.PrefabChild(z, "Body").AddComponent<SkinnedMeshRenderer>();
		enemy.head_trans = EngineHost.PrefabChild(z, "Head").transform;
		enemy.head_trans.localPosition = new Vector3(0f, 2f, 0f);
		ShowEnemyBlood blood = z.AddComponent<ShowEnemyBlood>();
		blood.showBlood = new GameObject[] { EngineHost.PrefabChild(z, "BloodFill"), EngineHost.PrefabChild(z, "BloodBack") };
		blood.top = EngineHost.PrefabChild(z, "BloodTop");
		GameObject hand = EngineHost.PrefabChild(z, "Hand");
		hand.transform.localPosition = new Vector3(0.5f, 1.5f, 0.5f);
		GameObject grenade = EngineHost.PrefabChild(hand, "Grenade");
		grenade.SetActive(false);
		if (enemy is ShooterEnemy)
		{
			((ShooterEnemy)enemy).grenade = grenade;
			((ShooterEnemy)enemy).hand = hand.transform;
		}
		if (enemy is BiochemistryEnemy)
		{
			((BiochemistryEnemy)enemy).grenade = grenade;
			((BiochemistryEnemy)enemy).hand = hand.transform;
		}
		if (enemy is FattyEnemy)
			((FattyEnemy)enemy).effect_die = EngineHost.Prefab("Prefabs_Effect/FattyBlast");
		if (enemy is FissionEnemy)
			((FissionEnemy)enemy).smog = EngineHost.Prefab("Prefabs_Effect/FissionSmog");
	}

	// A weapon: TowerControl on the root, the barrel "gun" turning with its top "paosheng" and three muzzles.
	static void Weapon(int id)
	{
		GameObject w = EngineHost.Prefab("Prefabs_Avatar/weapon" + id);
		GameObject gun = EngineHost.PrefabChild(w, "gun"), up = EngineHost.PrefabChild(gun, "paosheng");
		up.AddComponent<Animation>();
		TowerControl tower = w.AddComponent<TowerControl>();
		tower.gun = gun.transform;
		tower.bulletPos = Muzzle(up, "bulletPos", 0f);
		tower.bulletPos1 = Muzzle(up, "bulletPos1", -0.3f);
		tower.bulletPos2 = Muzzle(up, "bulletPos2", 0.3f);
		tower.detecLayer = (1 << GroundLayer) | (1 << ZombieLayer);
		tower.UMPMat = new Material[] { new Material(), new Material(), new Material() };
		tower.g_Bullet = Bullet(id);
	}

	static Transform Muzzle(GameObject up, string name, float x)
	{
		Transform t = EngineHost.PrefabChild(up, name).transform;
		t.localPosition = new Vector3(x, 1f, 1.5f);
		return t;
	}

	// The bullet of a weapon, by its type: a shotgun volley of three pellets, a rocket, a lightning beam, or a bullet.
	static GameObject Bullet(int id)
	{
		GameObject b = EngineHost.Prefab("Prefabs_Bullet/bullet" + id);
		BaseBullet bullet = b.AddComponent<BaseBullet>();
		GameObject fx = EngineHost.PrefabChild(b, "Fx");
		fx.AddComponent<TrailRenderer>();
		fx.AddComponent<ParticleSystem>();
		switch ((weaponVariety)ReaderResourcesData.weapondata[id].WeaponType)
		{
			case weaponVariety.RANGE:
				bullet.destroyTime = 0.3f;
				ShotGunBullet shot = b.AddComponent<ShotGunBullet>();
				shot.childBaseBullet = new BaseBullet[] { Pellet(b, 15f), Pellet(b, -15f), Pellet(b, 0f) };
				break;
			case weaponVariety.RPG:
				bullet.destroyTime = 3f;
				b.AddComponent<RPGBullet>().detecLayer = (1 << GroundLayer) | (1 << ZombieLayer);
				break;
			case weaponVariety.NONE:
				bullet.destroyTime = 0.5f;
				b.AddComponent<LightningBullet>().detecLayer = 1 << GroundLayer;
				break;
			default:
				bullet.destroyTime = 2f;
				b.AddComponent<BulletCheck>().detecLayer = 1 << ZombieLayer;
				break;
		}
		return b;
	}

	static BaseBullet Pellet(GameObject parent, float angle)
	{
		GameObject p = EngineHost.PrefabChild(parent, "Pellet");
		p.transform.localEulerAngles = new Vector3(0f, angle, 0f);
		p.AddComponent<BulletCheck>().detecLayer = 1 << ZombieLayer;
		return p.AddComponent<BaseBullet>();
	}
}
