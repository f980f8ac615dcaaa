using UnityEngine;
using System.Collections.Generic;

public enum GameState 
{
	NONE = 0,	   //未开始
	READY = 1,	   //准备与暂停
	RUN = 2,	   //进行中
	LOSE = 3,	   //游戏结束
	WIN = 4,	   //胜利
	RESULT = 5,	   //战斗结算
	PAUSE = 6,	   //暂停（商店）
	Guide = 7,	   //新手引导
	ReStart = 8,	   //重新开始
}

public class TotalManager : MonoBehaviour 
{
		/// <summary>
		/// Set in Awake, so it is only valid from Awake onward.
		/// </summary>
		public static TotalManager instance;  //when others want to use TotalManager,call it .
		
		/// <summary>
		/// ShotAudioName, ShotEffectName and weaponSprite are indexed by the same weapon id and
		/// must stay the same length.
		/// </summary>
		public static readonly string[] ShotAudioName = new string[]{
			"weaponContinue1",
			"weaponContinue1" , 
			"weaponShot" , 
			"weaponRPG" , 
			"weaponStrike" , 
			"weaponContinue2" , 
			"weaponContinue3" ,
			"longtoupaoShot" ,
			"weaponContinue", 			
			"weaponRPG" ,
			"weaponShot" ,
			"weaponStrike",
			"weaponContinue" ,
			"weaponContinue",
			"weaponRPG" ,
			"weaponContinue4"
			};
		
		public static readonly string[] ShotEffectName = new string[]{
			"GoldAK_eff01" , 
			"GoldAK_eff01" , 
			"bullet3_034" , 
			"VanishEffect" , 
			"M82A1_eff01" , 
			"GoldAK_eff01" , 
			"GoldAK_eff01" ,
			"yearWeaponEffect01" ,
			"GoldAK_eff01" , 
			"VanishEffect",
			"bullet3_034" ,
			"95M_eff01" ,
			"GoldAK_eff01" ,
			"GoldAK_eff01",
			"VanishEffect" ,
			"GoldAK_eff01",
			};
		
			public static readonly string[] weaponSprite = new string[]{
			"main_zlp 0",
			"main_nlp 0",
			"main_chp 0",
			"main_chp 0",
			"main_lzptp 0",
			"main_lzptp 0",
			"main_lxnlp 0",
			"main_lxnlp 0",
			"main_lxnlp 0",			
			"main_ptip 0",
			"main_ziphp 0" ,
			"main_ptp 0" ,
			"main_ptp 0" ,
			"main_ptp 0" ,
			"main_fsp 0" ,
			"main_hjpjp 0",
			};

	public static string skillName = string.Empty;				
	public static bool isCanFire = true;

	public static int zombieDieCount = 0;                       //the number of die zombies.
	public static int zombieNumMax = 1;
	public static int zombieNum = 1;							//the number of zombies that in the scene

	public static int zombieCoin = 0;							//the coin you get by kill one zombie when playing game.
	
	public UITexture gunSpr { get; set;}
	

	//barIndex 是武器栏下标  装备武器固定的方法  weaponIndex 是武器下标
	public static int barIndex = 0;
	public static int weaponIndex = 0;
	
	int preWeaponIndex;
	int zombieRound;
	int createZombieCount;
	
	private static GameState gameState = GameState.NONE; 
	/// <summary>
	/// Leaving RUN pauses the audio and entering RUN resumes it; setting the same state again does
	/// nothing.
	/// </summary>
	public static GameState GAMESTATE
	{ 
		get
		{
			return gameState;
		}
		set
		{
			if((gameState == GameState.RUN) && (value != GameState.RUN))
			{
				AudioManager.Instance.Pause();
			}
			else if((gameState != GameState.RUN) && (value == GameState.RUN))
			{
				AudioManager.Instance.Replay();
			}
			
			gameState = value;
		}
	
	}
	
	void Awake()
	{
		// Set before instance is assigned so the audio resume fires at scene start.
		GAMESTATE = GameState.RUN;
		
		instance = this;
		
		ApplyRegistryVariable();
		TowerControl.num_doublehit = 0;
		TowerControl.Max_doublehhit = 0;			//防止被clear掉
		TowerControl.Max_LuckyEnemy = GameData.GetInt("LuckyEnemyMax");
	}
	
	// Use this for initialization
	GameObject weapon;
	public GameObject weaponDeafult;
	public GameObject bottomOb;
	public Transform towerPosition;
	public static int MilitaryNum = 0;
	void Start () 
	{
		// Weapon id 7 in any of the five bar slots clears the ExperienceNewYear flag.
		for (int i = 0; i != 5; i++) {
			if (GameData.GetInt ("BarEquip" + i.ToString ()) == 7)
			{
				GameData.SetInt ("ExperienceNewYear" , 0);
			}
		}
		
		gunSpr = GameObject.Find("CurrentGun").GetComponent<UITexture>();
		weapon = Instantiate (weaponDeafult, towerPosition.position, weaponDeafult.transform.rotation) as GameObject;
		bottomOb = Resources.Load("Prefabs_Avatar/dizuo")as GameObject;
		
		Instantiate(bottomOb,towerPosition.position,bottomOb.transform.rotation);//实例化出底座
		
		Time.timeScale = 1.0f;
		// Slots 1 to 4 are searched for the current weapon; if none holds it, weapon 0 is equipped
		// in slot 0.
		for (int i = 1; i < 5; i++)
		{
			if (GameData.GetInt ("BarEquip" + i.ToString ()) == TotalManager.weaponIndex) 
			{
				ChangeWeapon (TotalManager.weaponIndex);
				barIndex = 1*i;
				break;
			} 
			else if(i == 4)
			{
				ChangeWeapon (0);
				barIndex = 0;
			}
			
		}
		
		MilitaryNum = ReMilitery ();
	}
	
	#region Change Gun
	public float dizzyProb;
	public float critProb;
	public float strikeProb;
	public int damagePro;
	public float intervalPro;
	public int needBulletCount;
	public float bulletSpeed;
	public int costBullet;
	#endregion
	
	// Update is called once per frame
	void Update () 
	{
			
		// Only checked while a battle is running or paused, so the loss is raised once.
		if(GAMESTATE != GameState.LOSE && GAMESTATE != GameState.WIN && GAMESTATE != GameState.NONE && GAMESTATE != GameState.RESULT)
		{
			GameOverCalculate();
		}
		if(isPickProp)
		{
			propTime -= Time.deltaTime;
			if(propTime <= 0f )
				PropDestroy();
		}
		
		// Pressing A forces the timed pickup weapon 15 (in the editor only).
#if UNITY_EDITOR
		if (Input.GetKeyDown(KeyCode.A))
		{
			PickProp("15");
		}
#endif
	}
	
	
	
	#region StopZombie
	
	public void FrozenZombie(float _time)
	{
		BillListener.Instance.CallUmeng("Use_bingshuang");
		// The freeze skill's cooldown pause is lifted after the stored frost time.
		skillTwo freezeSkill = FindObjectOfType(typeof(skillTwo)) as skillTwo;
		if(freezeSkill != null)
		{
			freezeSkill.Invoke("ResetSkill",GameData.GetFloat("frost_time"));	
		}
		foreach(BaseEnemy enemy in ProduceEnemy.enemyArray)
		{
			enemy.Frozen();
		}
	}
	#endregion
	
	#region ChangeWeapon
	
	
	/// <summary>
	/// Replaces the tower gun and reloads all weapon stats from the data table for weaponID.
	/// </summary>
	public void ChangeWeapon(int weaponID) 
	{
		weaponIndex = weaponID;
		// A weapon chosen while a pickup weapon is out is also the one PropDestroy returns to.
		preWeaponIndex = weaponID;
		GameData.SetString("defaultWeapon", "weapon" + weaponID.ToString());

		// The old gun is kept until the new one exists, then destroyed.
		GameObject currGun = weapon;
		weapon = Instantiate (Resources.Load("Prefabs_Avatar/" + GameData.GetString("defaultWeapon")), towerPosition.position, weaponDeafult.transform.rotation) as GameObject;
			
		Destroy(currGun);
		
		EnchantingControl.AddEnchanting(weapon,(enchantingStyle)GameData.GetInt("Enchanting" + weaponID));

		gunSpr.mainTexture = Resources.Load ("Prefabs_Ui/WeaponTexture/" + Loading.textureName[(int)LookAndBug.DescribeNum[weaponID]]) as Texture;
		
		damagePro = ReaderResourcesData.weapondata[weaponID].ATK;
		intervalPro = ReaderResourcesData.weapondata[weaponID].FireTime;
		dizzyProb = ReaderResourcesData.weapondata[weaponID].SkillESk;
		critProb = ReaderResourcesData.weapondata[weaponID].SkillCrit;
		strikeProb = ReaderResourcesData.weapondata[weaponID].SkillPrerce;
		needBulletCount = ReaderResourcesData.weapondata[weaponID].BulletNum;
		costBullet = ReaderResourcesData.weapondata[weaponID].FireMoney;
	    bulletSpeed = ReaderResourcesData.weapondata[weaponID].Speed;
		
	}
	

	#endregion
	
	#region GameOver
	public void GameOverCalculate()
	{
		if(Defense.instanse.health <= 0)
		{
			// Freezes the game clock on loss; Time.timeScale is set back to 1 only in Start.
			Time.timeScale = 0.0f;
	
			Defense.instanse.health = 0;
			GAMESTATE = GameState.LOSE;
		}
	}
	
	#endregion
	
	#region Change Show Weapon
	public void LeftChangeWeapon()
	{
		 
		 int weaponId;
		// Steps left through the five slots with wrap-around, skipping slots holding -1.
		barIndex --;
		if(barIndex < 0)
			barIndex = 4;
		weaponId = GameData.GetInt("BarEquip" + barIndex.ToString());
					
		if(weaponId > -1)
		{
			ChangeWeapon(weaponId);
		}
		else
		{
			// Recurses until a filled slot is found, so at least one slot must hold a weapon id of
			// 0 or more.
			LeftChangeWeapon();
		}
	}
	
	public void RightChangeWeapon()
	{
		
		int weaponId;
		// Mirror of LeftChangeWeapon, wrapping from slot 4 to slot 0.
		barIndex ++;
		if(barIndex > 4)
			barIndex = 0;
		weaponId = GameData.GetInt("BarEquip" + barIndex.ToString());
		if(weaponId > -1)
		{
			ChangeWeapon(weaponId);
		}
		else
		{
			RightChangeWeapon();
		}
	}
	
	#endregion
	
	public static void ReleaseSkill(string _name)
	{
		skillName = _name;
		Instantiate (Resources.Load ("Prefabs_Avatar/target"));
	}
	
	private void ApplyRegistryVariable()
	{
		GameData.SetString("defaultWeapon", "weapon0");
	}
	
	/// <summary>
	/// Adds only to keys that already exist; missing keys are left absent.
	/// </summary>
	public static void SetRegistryValue(string _name, int _value)
	{
		if(GameData.HasKey(_name))
		{
			int count = GameData.GetInt(_name);
			count += _value;
			GameData.SetInt(_name, count);
		}
	}
	
	public static void SetRegistryValue(string _name)
	{
		if(GameData.HasKey(_name))
		{
			int count = GameData.GetInt(_name);
			count ++;
			GameData.SetInt(_name, count);
		}
	}
	
	/// <summary>
	/// Unlike SetRegistryValue this adds even when the key is missing, starting from the stored
	/// default.
	/// </summary>
	public static void ResetRigisterData(string _name, int _count)
	{
		int count = GameData.GetInt(_name);
		count += _count;
		GameData.SetInt(_name, count);
	}
	
	public static void ResetRigisterData(string _name, string _replace)
	{
		GameData.SetString(_name, _replace);
	}
	
	/// <summary>
	/// Counts the Military entries set to exactly 1.
	/// </summary>
	public static int ReMilitery()
	{
		int count = 0;
		for (int i = 0; i < 40; i++)
		{
			if (GameData.GetInt("Military_" + (i + 1).ToString("D2")) == 1)
			{
				count++;
			}
		}
		return count;
	}
	
	#region Prop
	bool isPickProp = false;
	float propTime = 6f;
	/// <summary>
	/// Swaps in a timed weapon for 8 seconds without touching defaultWeapon or enchanting.
	/// </summary>
	public void PickProp(string _propName)
	{
		// Picking again while a prop is active keeps the first saved weapon, so PropDestroy
		// returns to it.
		if(!isPickProp)
			preWeaponIndex = weaponIndex;
		
		
		weaponIndex = int.Parse(_propName);
		
		propTime = 8f;
		isPickProp = true;
		
		ShowMessage(ReaderSkillData.skill_date.skillIntroduce[18 + LookAndBug.DescribeNum[weaponIndex]]);
			
		GameObject currGun = weapon;
		weapon = Instantiate(Resources.Load ("Prefabs_Avatar/" + "weapon" + weaponIndex.ToString()), towerPosition.position, weaponDeafult.transform.rotation) as GameObject;
		
		Destroy(currGun);
	
		
		gunSpr.mainTexture = Resources.Load ("Prefabs_Ui/WeaponTexture/" + Loading.textureName[(int)LookAndBug.DescribeNum[weaponIndex]]) as Texture;
		
		damagePro = ReaderResourcesData.weapondata[weaponIndex].ATK;
		intervalPro = ReaderResourcesData.weapondata[weaponIndex].FireTime;
		dizzyProb = ReaderResourcesData.weapondata[weaponIndex].SkillESk;
		critProb = ReaderResourcesData.weapondata[weaponIndex].SkillCrit;
		strikeProb = ReaderResourcesData.weapondata[weaponIndex].SkillPrerce;
		needBulletCount = ReaderResourcesData.weapondata[weaponIndex].BulletNum;
		// Shots with a pickup weapon cost nothing.
		weapon.GetComponent<TowerControl>().costPreBullet = 0;
	    bulletSpeed = ReaderResourcesData.weapondata[weaponIndex].Speed;
	}
	
	
	List<int> zombieRefreshPro = new List<int>();
	/// <summary>
	/// Restores the weapon saved in PickProp, or chosen on the bar since, and reapplies its stats and enchanting.
	/// </summary>
	public void PropDestroy()
	{
		weaponIndex = preWeaponIndex; 
		
		GameObject currGun = weapon;
		weapon = Instantiate(Resources.Load ("Prefabs_Avatar/" + GameData.GetString("defaultWeapon")), towerPosition.position, weaponDeafult.transform.rotation) as GameObject;
		
		Destroy(currGun);
		
		isPickProp = false;
		EnchantingControl.AddEnchanting(weapon,(enchantingStyle)GameData.GetInt("Enchanting" + weaponIndex));
		gunSpr.mainTexture = Resources.Load ("Prefabs_Ui/WeaponTexture/" + Loading.textureName[(int)LookAndBug.DescribeNum[weaponIndex]]) as Texture;
		
		damagePro=ReaderResourcesData.weapondata[weaponIndex].ATK;
		intervalPro = ReaderResourcesData.weapondata[weaponIndex].FireTime;
		dizzyProb = ReaderResourcesData.weapondata[weaponIndex].SkillESk;
		critProb = ReaderResourcesData.weapondata[weaponIndex].SkillCrit;
		strikeProb = ReaderResourcesData.weapondata[weaponIndex].SkillPrerce;
		needBulletCount = ReaderResourcesData.weapondata[weaponIndex].BulletNum;
   		costBullet = ReaderResourcesData.weapondata[weaponIndex].FireMoney;
	    bulletSpeed = ReaderResourcesData.weapondata[weaponIndex].Speed;
   
	}

	#endregion
	
	public void ShowMessage(string text)
	{
		UILabel label = gunSpr.transform.parent.FindChild("PickGunMessage").GetComponent<UILabel>();
		// Resending the same text does not restart the scroll.
		if(false == label.text.Equals(text))
		{
			
			label.text = text;
			label.alpha = 1;
			label.transform.localPosition = new Vector3(480, -80, 0);
			// Slides the label from x 480 to x -600 over 8 seconds.
			TweenPosition.Begin (label.gameObject, 8.0f, new Vector3(-600, -80, 0));
		}
	}
	
	public void ShowDanger(string text)
	{
		UILabel label = gunSpr.transform.parent.FindChild("PickGunMessage").GetComponent<UILabel>();
		label.text = text;
		label.alpha = 1;
		label.transform.localPosition = new Vector3(175, -80, 0);
		// Pulses alpha between 1 and 0.25 every 0.3 seconds until CloseMessage disables the
		// tweens.
		UITweener tween = TweenAlpha.Begin(label.gameObject, 0.3f, 0.25f);
		tween.style = UITweener.Style.PingPong;
	}
	
	public void CloseMessage()
	{
		UILabel label = gunSpr.transform.parent.FindChild("PickGunMessage").GetComponent<UILabel>();
		label.text = string.Empty;
		label.transform.localPosition = new Vector3(480, -80, 0);
		UITweener[] tweens = label.GetComponents<UITweener>();
		// 遍历所有动画组件并且禁用所有动画组件
		foreach (UITweener tween in tweens)
		{
			tween.enabled = false;
		}
	}
}
