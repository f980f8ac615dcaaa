/*
 * Runs the lucky bonus level on top of ProduceEnemy. Awake loads the level-one data: enemy prefabs
 * and pools, reward entries, and enemy stats for the saved LuckyTime. Start then sets the music,
 * gives the defense 1000 health, clears the enemy list and spawns one enemy type every three
 * seconds. Update counts the timer down and ends the level as a win once it runs out.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System;

public class WealManage : ProduceEnemy {

	public List<CustomsData> customsData = new List<CustomsData>();
	CustomsData custom;
	/// <summary>
	/// These two tables are paired: a roll of 1 to 100 takes the goldnum value at the first index
	/// whose goldpro bound the roll does not exceed.
	/// </summary>
	byte[] goldnum = new byte[] { 15, 25, 35, 45, 55, 65, 75, 85, 100 };
	byte[] goldpro = new byte[] { 20, 35, 45, 55, 65, 75, 85, 95, 100 };
	private int weallevel;
	private LuckyLevel_ luckylevel;
	public float game_time = 150f;
	bool is_over = false;
	AudioClip[] luckyMusic;
	const int Max_Enemy = 30;
	private float X;
	private float Z;

	void Start ()
	{
		luckyMusic = new AudioClip[2];
		luckyMusic [0] = Resources.Load ("Audio/Music/IngameLucky1") as AudioClip;
		luckyMusic [1] = Resources.Load ("Audio/Music/IngameLucky2") as AudioClip;
		AudioManager.Instance.PlayBG (AudioManager.Instance.BGM [4]);
		
		// Switches to the second lucky track once the opening track has played through.
		Invoke ("ChangeNormalMusic", AudioManager.Instance.BGM [4].length);
		InvokeRepeating ("CreateAward", 1f, 3f);

		Defense.instanse.healthMax = 1000;
		Defense.instanse.health = Defense.instanse.healthMax;
		
		ProduceEnemy.enemyArray.Clear ();
	}



	public void ChangeNormalMusic()
	{
		AudioManager.Instance.PlayBG (luckyMusic [1]);
	}
	void Awake ()
	{
		BillListener.Instance.CallUmeng("Level_lucky");
		weallevel = GameData.GetInt ("WealLevel");
		// Values other than 1 or 2 keep the field's default, level one, and only level one loads
		// any data below.
		if (weallevel == 0) {
			luckylevel = LuckyLevel_.LuckyLevel_One_;
		}
		if (weallevel == 1) {
			luckylevel = LuckyLevel_.LuckyLevel_Two_;
		}
		if (weallevel == 2) {
			luckylevel = LuckyLevel_.LuckyLevel_Three_;
		}
		ManagerPool.Clear ();
		instance = this;
		switch (luckylevel) {
		case LuckyLevel_.LuckyLevel_One_:
			TextAsset ts = Resources.Load ("XmlData/Enemy/WealLevel1") as TextAsset;
			XmlDocument xml = new XmlDocument ();
			xml.LoadXml (ts.text);
			XmlNode ots = xml.SelectSingleNode ("XmlInfo").SelectSingleNode ("WealLevel");
			ReadLevelData (ots);
			
			TextAsset ts1 = Resources.Load ("XmlData/Enemy/EnemyDataLucky" + GameData.GetInt ("LuckyTime")) as TextAsset;
			ReadNewEnemyData (ts1.text);
			custom = customsData [0];
			TextAsset ts2 = Resources.Load ("XmlData/Enemy/lucky_fission_rate") as TextAsset;
			ReadFissionRate (ts2.text);
			game_time = 180f;
			break;
		case LuckyLevel_.LuckyLevel_Two_:
			break;
		case LuckyLevel_.LuckyLevel_Three_:
			break;
		}
	}

	void Update ()
	{
		if (GameData.GetInt ("WealLevel") == 0) {
			if (game_time > 0) {
				game_time -= Time.deltaTime;
			} else if (!is_over) {
				// After time runs out, is_over makes the win fire only once. If the defense has no
				// health and enemies remain, the check repeats each frame.
				if (ProduceEnemy.enemyArray.Count == 0 || Defense.instanse.health != 0) {
					TotalManager.GAMESTATE = GameState.WIN;
					GameData.SetInt ("DailyLucky", GameData.GetInt ("DailyLucky") + 1);
					Time.timeScale = 0f;
					is_over = true;
				}
			}
		}
	}
	void CreateAward ()
	{
		if (game_time > 0) {
			int pathIndex = UnityEngine.Random.Range (0, 3);
			int rate_num = UnityEngine.Random.Range (0, 100);
			int enemyIndex = new int ();
			
			// Every spawn uses prefab index 11, so the enemy list in WealLevel1 needs at least
			// twelve names.
			enemyIndex = 11;
			
			//路线数组赋值
			PathNode pathReader = PathTran [pathIndex].GetComponent<PathNode> ();
			
			//单个怪物数组赋值
			GameObject enemyObject = ManagerPool.Spawn (zombie [enemyIndex], pathReader.trans [0].position, pathReader.trans [0].rotation);
	
			BaseAttributes data = new BaseAttributes ((int)ProduceEnemy.EnemyData [enemyIndex] [1], (int)ProduceEnemy.EnemyData [enemyIndex] [4],
			                                               (int)ProduceEnemy.EnemyData [enemyIndex] [0], ProduceEnemy.EnemyData [enemyIndex] [3], (int)ProduceEnemy.EnemyData [enemyIndex] [2]);
			BaseEnemy ene = enemyObject.GetComponent<BaseEnemy> ();
			ProduceEnemy.enemyArray.Add (ene);
			ene.attributes = data;
			if (GameData.GetInt ("WealLevel") == 0) {
				// This rewrites the last node of the shared PathNode, so later spawns on that path
				// keep this end until it is replaced.
				Transform tran = pathEnd.GetChild (UnityEngine.Random.Range (0, pathEnd.childCount));
				pathReader.trans [pathReader.trans.Length - 1] = tran;
				ene.end = pathReader.trans [pathReader.trans.Length - 1];
			}
			Vector3[] path = new Vector3[pathReader.trans.Length];
			for (int i = 0; i != path.Length; i++) {
				path [i] = pathReader.trans [i].position;
			}
			ene.path = path;
		}
	}

	void SetDie (GameObject ob, int type)
	{
		// Types 1 and 2 set MoneyEnemy's destroyTime and types 3 and above set SurprisePropEnemy's
		// disAppearTime, both to 10; other values do nothing.
		if (type == 1 || type == 2) {
			ob.GetComponent<MoneyEnemy> ().destroyTime = 10;
		} else if (type >= 3) {
			ob.GetComponent<SurprisePropEnemy> ().disAppearTime = 10f;
		}
	}

	BaseAttributes DataEnemy (BaseAttributes data)
	{
		
		data.damage = 5;	
		data.health = OpenWeal.EnemyHealth [GameData.GetInt ("LuckyTime") - 1];
		byte goldRoll = (byte)UnityEngine.Random.Range (1, 101);
		for (int i = 0; i < goldnum.Length; i++) {
			if (goldRoll <= goldpro [i]) {
				// A roll of 40 passes 20 and 35, stops at 45 and gives 35 gold. The last bound is
				// 100, so every roll sets gold.
				data.gold = goldnum [i];
				break;
			}
		}		
		return data;
	}

	/// <summary>
	/// Loads each comma-separated prefab in the enemy attribute, pools one copy of each, and turns
	/// every child node into a CustomsData entry. Attributes are read by position, so their order
	/// matters: probability, price, time and HP. Price and HP are slash lists indexed by LuckyTime
	/// - 1, so "100/200/300" with LuckyTime 2 gives 200. The inner loop writes the same values on
	/// each pass.
	/// </summary>
	private void ReadLevelData (XmlNode level)
	{
		string[] enemyNames = level.Attributes ["enemy"].InnerXml.Split (new char[] {
			','
		});
		zombie = new GameObject[enemyNames.Length];
		for (int i = 0; i != enemyNames.Length; i++) {
			Debug.Log (enemyNames [i]);
			zombie [i] = Resources.Load ("Prefabs_Monster/" + enemyNames [i]) as GameObject;
			ManagerPool.AddPool (zombie [i], 1);
			Debug.Log (enemyNames [i]);
		}

		foreach (XmlNode surise in level.ChildNodes) {
			CustomsData cd = new CustomsData ();
			for (int i = 0; i < surise.Attributes.Count; i++) {
				cd.probability = int.Parse (surise.Attributes [0].InnerXml);
				cd.Price = int.Parse (surise.Attributes [1].InnerXml.Split (new char[] {
					'/'
				}) [GameData.GetInt ("LuckyTime") - 1]);
				cd.time = float.Parse (surise.Attributes [2].InnerXml);
				cd.HP = int.Parse (surise.Attributes [3].InnerXml.Split (new char[] {
					'/'
				}) [GameData.GetInt ("LuckyTime") - 1]);
			}
			customsData.Add (cd);
		}
	}

	private void ClearPoolAndCreatePool (CustomsData wave)
	{
	}
	#region 时间显示
	void OnGUI ()
	{
		if (TotalManager.GAMESTATE == GameState.RUN) {
			Rect rt = new Rect (320, 70, 100, 20);
			GUI.Box (rt, "关卡时间：" + game_time.ToString ("F0")); 
		}
	}
	#endregion
	enum LuckyLevel_ : int
	{
		LuckyLevel_One_,
		LuckyLevel_Two_,
		LuckyLevel_Three_
	}
}
