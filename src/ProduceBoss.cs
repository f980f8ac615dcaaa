/*
 * Runs a boss level. Awake resets shared counters and pools, builds normal wave data unless the
 * big level is 5, builds the boss's event chain and spawns the boss inactive with stats from
 * BossData XML. Update spawns enemies wave by wave. Once waves run out and only the boss remains
 * in enemyArray, it warns the player and queues ActiveBoss, which shows the boss health bar and
 * activates the boss. With no boss, clearing the waves calls BossWin.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class ProduceBoss : ProduceEnemy {		//有boss的产生
	protected GameObject boss;
	public Transform birthPoint;
	public string bossName;
	public BaseBoss currentBoss{get;set;}
	private bool bossAppear;
	/// <summary>
	/// level[0] is the big level number, used for the XML node, dialog flag and analytics event
	/// name; level[1] goes with it to CreatNewWaveData.
	/// </summary>
	public string[] level;
	public List<BossEvent> bossEvent{get;set;}	//boss状态处理列表
	public List<BossStage> bossStage{get;set;}    // boss状态
	public Vector3 birthPos { get; set; }		//创建的Boss的位置
	
	public enum EndConditon		//结束条件，标记上一状态结束转移时的判断条件
	{
		Animation_End,					//动画播放完毕
		Move_End,						//移动完毕
		BloodValue_End,					//血量结束
		AppearEnemy_End,				//刷出Boss结束
		AttackMove_End,					//击退玩家结束
		ReleaseSkill_End,				//释放技能结束
		Attack_End,						//攻击结束
		EndConditon_Max
	};
	
	public virtual void Awake()
	{
		// The first run stores the current time, so the parse that follows has a value to read.
		if(!GameData.HasKey("TimeString")) {GameData.SetString("TimeString",System.DateTime.Now.ToString());}
			lastTime=System.DateTime.Parse(GameData.GetString("TimeString"));
		
		rewardZombie=new GameObject[2];
		rewardZombie[0]=Resources.Load("Prefabs_Monster/Z1_zombie_Z013") as GameObject;
		rewardZombie[1]=Resources.Load("Prefabs_Monster/Z1_zombie_Z014") as GameObject;  
		
		mainMethod=new List<MainEvent>();
		isBoss=true;
		
		// Shared counters, the enemy list and the pool are reset, and instance points at this
		// producer so other code reaches it through ProduceEnemy.instance.
		TotalManager.zombieDieCount=0;
		TotalManager.zombieCoin=0;
		TotalManager.zombieNumMax=0;
		TotalManager.zombieNum=0;
		ProduceEnemy.enemyArray.Clear();
		ProduceEnemy.instance=this;
		ManagerPool.Clear();
		if(AudioManager.Instance)
		{
		}
		currentBoss=null;
		bossEvent=new List<BossEvent>();
		
		GameData.SetInt("BigLevel", int.Parse(level[0]));
		GameData.SetInt("SmallLevel", 7);
		
		// Big level 5 skips building a normal wave and its pool here.
		if(!level[0].Equals("5")){
			CreatNewWaveData(level[0],level[1]);		//创建新的WaveData
			ClearNewPoolAndCreatePool(currentWave);
		}
		
		// The chain must exist before the boss is spawned, because the boss's current event is set
		// to bossEvent[0].
		CreateBossEvent();
		
		XmlDocument xmlDoc=new XmlDocument();		
		TextAsset textAsset=Resources.Load("XmlData/Enemy/BossData") as TextAsset;		
		xmlDoc.LoadXml(textAsset.text);
		
		// XmlInfo's children are indexed by big level minus one, so level "3" reads the third
		// node.
		XmlNode bossNode=xmlDoc.SelectSingleNode("XmlInfo").ChildNodes[int.Parse(level[0])-1];
		
		birthPos=birthPoint.position;
		boss=Instantiate(Resources.Load("Prefabs_Monster/"+bossName),birthPos,birthPoint.rotation)as GameObject;
		// The node's attributes are passed in the order Blood, Attack, Type, Speed, Gold.
		BaseAttributes attributes=new BaseAttributes(int.Parse(bossNode.Attributes["Blood"].InnerXml),
		int.Parse(bossNode.Attributes["Attack"].InnerXml),int.Parse(bossNode.Attributes["Type"].InnerXml),
		float.Parse(bossNode.Attributes["Speed"].InnerXml),int.Parse(bossNode.Attributes["Gold"].InnerXml));
		
		currentBoss=boss.GetComponent<BaseBoss>();
		ProduceEnemy.enemyArray.Add(currentBoss);
		currentBoss.currentEvent=bossEvent[0];
		currentBoss.attributes=attributes;
		
		boss.SetActive(false);
		
		//播放boss出现的声源
		StartCoroutine(LoadSoundSources());
		
		BillListener.Instance.CallUmeng("Level_"+level[0]+"_boss");
	}
	


	void Start () {
		AudioManager.Instance.PlayBG(AudioManager.Instance.BGM[4]);
		// ChangeNormalMusic is due after one play of the intro track; ActiveBoss cancels it if it
		// is still pending.
		Invoke("ChangeNormalMusic",AudioManager.Instance.BGM[4].length);
		// NPCDialog holds comma-separated flags. If the entry at big level + 5 is "0", the
		// pre-level dialog runs with NPCDialog.level set to big level + 6 and the game in Guide
		// state. Level "2" checks index 7 and sets level 8; otherwise the dialog's parent object
		// is destroyed.
		string[] dialogFlags = GameData.GetString("NPCDialog").Split(new char[]{','});
		if(dialogFlags[int.Parse(level[0])+5].Equals("0") && NPCDialog.instance!=null){    //关卡前对话
			NPCDialog.level=int.Parse(level[0])+6;
			NPCDialog.isDialog=true;
			TotalManager.GAMESTATE=GameState.Guide;
			NPCDialog.instance.gameObject.SetActive(true);
			NPCDialog.instance.initWorldMap();
			if(NPCDialog.instance.guide!=null){
				Destroy(NPCDialog.instance.guide);
			}
		}
		else{
			if(NPCDialog.instance!=null){
				Destroy(NPCDialog.instance.transform.parent.gameObject);
				if(NPCDialog.instance.guide!=null){
					Destroy(NPCDialog.instance.guide);
				}
			}
		}
	}

	
	public virtual void CreateBossEvent()
	{
		// Each event's relyEvent is the one made before it, and bossEvent keeps them in creation
		// order, so the boss starts on this walk-in event. The attack phases end at health 71, 51,
		// 31 and 11, separated by invincible animation events. The last two events end on a
		// knockback and then on health.
		BossEvent eventBegin=AddEvent(null,BaseEnemy.State.Max_,"walk",0,true,false,EndConditon.AppearEnemy_End);		//一进来的时候播放的动画
		
		BossEvent eventEnter1=AddEvent(eventBegin,BaseEnemy.State.skill,"idle" ,0,true,false,EndConditon.Move_End);			//进来时第一个会做的状态
		BossEvent eventEnter2=AddEvent(eventEnter1,BaseEnemy.State.idle,"opening" ,0,true,false,EndConditon.Animation_End);		//释放终极放技能
		
		BossEvent eventFormal1=AddEvent(eventEnter2,BaseEnemy.State.walk,"walk" ,0,false,false,EndConditon.Move_End);			//开始攻击玩家前，移动到玩家面前
		
		BossEvent eventFormal2=AddEvent(eventFormal1,BaseEnemy.State.attack,"attack" ,71,false,false,EndConditon.BloodValue_End);			//攻击玩家
		BossEvent eventFormal3=AddEvent(eventFormal2,BaseEnemy.State.idle,"idle,crazy" ,0,true,false,EndConditon.Animation_End);		//发狂动作
		
		BossEvent eventFormal4=AddEvent(eventFormal3,BaseEnemy.State.walk,"walk" ,0,false,false,EndConditon.Move_End);		//移动到玩家面前
		
		BossEvent eventFormal5=AddEvent(eventFormal4,BaseEnemy.State.attack_long,"attack" ,51,false,false,EndConditon.BloodValue_End);	//远程攻击
		BossEvent eventFormal6=AddEvent(eventFormal5,BaseEnemy.State.idle,"weak,weak" ,0,true,false,EndConditon.Animation_End);					//换血
		
		
		BossEvent eventFormal7=AddEvent(eventFormal6,BaseEnemy.State.idle,"idle,crazy" ,31,false,true,EndConditon.BloodValue_End);	//发狂,并释放反冲技能
		BossEvent eventFormal8=AddEvent(eventFormal7,BaseEnemy.State.idle,"crazy,crazy" ,0,true,false,EndConditon.Animation_End);	//换血，并且转移状态
		eventFormal8.isRampage=true;
		BossEvent eventFormal9=AddEvent(eventFormal8,BaseEnemy.State.attack_long,"attack" ,11,false,true,EndConditon.BloodValue_End);//远程攻击
		BossEvent eventFormal10=AddEvent(eventFormal9,BaseEnemy.State.idle,"weak,crazy" ,0,true,false,EndConditon.Animation_End);		//发狂换血动作
		
			
		BossEvent eventFormal11=AddEvent(eventFormal10,BaseEnemy.State.attack_long,"attack" ,0,false,false,EndConditon.AttackMove_End);	//击退玩家
		BossEvent eventFormal12=AddEvent(eventFormal11,BaseEnemy.State.attack,"attack" ,0,false,false,EndConditon.BloodValue_End);		//近身攻击,血量结束才会结束
	
	}
	
	public override void Update(){
		if(TotalManager.GAMESTATE==GameState.RUN)
		{
			UpdateMainEvent();//执行整个游戏遇到的更改
			// isDied stays true only if every enemyTime list in the current wave is empty.
			bool isDied=true;//所有敌人都死亡的情况
			CreateNewEnemy();
			
			for(int i=0;i!=currentWave.enemyTime.Count;i++){
				if(currentWave.enemyTime[i].Count!=0){
					isDied=false;
				}
			}
			if(isDied){
				
				if(currentWave!=null){
					ProduceEnemy.waveData.Remove(currentWave);				//当前波次完成,移除当前波，进入下一波
				}
				
				if(IsInvoking("CreateEnemy")){CancelInvoke("CreateEnemy");}
				
				// bossCount is how many entries may remain in enemyArray while the field counts as
				// clear: 1 when a boss exists, since Awake added it, otherwise 0.
				int bossCount=0;
				if(currentBoss!=null){bossCount=1;}
				
				if(ProduceEnemy.waveData.Count!=0 && ProduceEnemy.enemyArray.Count==bossCount)	//看是否还需要执行发兵
				{
					// With waves left and only the boss in play, CreateEnemy starts after 5 s and
					// repeats every 2 s for the next wave, whose pool is rebuilt.
					InvokeRepeating("CreateEnemy",5.0f,2.0f);
					currentWave=ProduceEnemy.waveData[0];				//创建的敌人是第一个
					
					ClearPoolAndCreatePool(currentWave);			//清除对象池
				}
				else if(ProduceEnemy.waveData.Count==0 && ProduceEnemy.enemyArray.Count==bossCount)			//发兵完毕，场景中没敌人了，游戏胜利
				{
					if(currentBoss!=null){
						// The warning is queued only while the boss is inactive and CheckEvent
						// reports no ActiveBoss event; activation waits five lengths of the danger
						// clip.
						if(currentBoss.active==false && !CheckEvent("ActiveBoss"))	//当boss没有激活的时候
						{
							Debug.Log("enemy is dead");
							AudioClip clip=Resources.Load("Audio/Music/danger")as AudioClip;
							AudioManager.Instance.PlayBG(clip);
							TotalManager.instance.ShowDanger("警告！危险逼近！");
							AddMainEvent("ActiveBoss",5*clip.length);
						}
					}
					else{
						BossWin();
					}
				}
			}
						
		}
	}
	public void BossWin(){
		// Winning sets the WIN state and increments DailyBoss. It then destroys this producer,
		// clears the pool and flushes saved data.
		TotalManager.GAMESTATE=GameState.WIN;
		GameData.SetInt("DailyBoss",GameData.GetInt("DailyBoss")+1);
		Destroy(gameObject);
		ManagerPool.Clear();
		GameData.Flush ();//储存数据
	}
	public void ActiveBoss()
	{
		TotalManager.instance.CloseMessage();			//关掉执行标志
		// A BossBlood prefab is created at the scene object named BossBlood and parented to it at
		// unit scale.
		GameObject bossBlood=GameObject.Find("BossBlood");
		GameObject go=Instantiate(Resources.Load("Prefabs_Monster/BossBlood"),bossBlood.transform.position,bossBlood.transform.rotation) as GameObject;
		go.transform.parent=bossBlood.transform;
		go.transform.localScale=new Vector3(1,1,1);
		
		// The boss's current event, the first one from Awake, is marked ended before the boss
		// object is activated.
		currentBoss.currentEvent.isEnd=true;
		currentBoss.gameObject.SetActive(true);
		ManagerPool.Clear();
		
		if(IsInvoking("ChangeNormalMusic")){	CancelInvoke("ChangeNormalMusic");	}
		AudioClip ac=Resources.Load("Audio/Music/IngameBgBoss1")as AudioClip;
		AudioManager.Instance.PlayBG(ac);
		// After one play of the boss intro track, ChangeBossMusic switches to background track 6.
		AddMainEvent("ChangeBossMusic",ac.length);	//用来切换Boss音乐
	}
	
	public void ChangeBossMusic()
	{
		AudioManager.Instance.PlayBG(6);
	}
	
	public  BossEvent AddEvent(BossEvent relyEvent,BaseEnemy.State state,string animationName,int endBlood,
	                                        bool isInvincible,bool isLoop,EndConditon endCondition )
	{
		// Fills a new event, appends it to bossEvent and returns it so the next call can pass it
		// as relyEvent. startBlood, eventLevel and targetPos keep their defaults, as do attackTime
		// (-1) and skillType (Skill_Max).
		BossEvent otherEvent=new BossEvent();
		otherEvent.relyEvent=relyEvent;
		otherEvent.state=state;
		otherEvent.animationName=animationName;
		otherEvent.endBlood=endBlood;
		otherEvent.isInvincible=isInvincible;		//无敌模式
		otherEvent.isLoop=isLoop;
		otherEvent.endCondition=endCondition;		
		bossEvent.Add(otherEvent);
		return otherEvent;
	}
		
	public class BossEvent 				//循环中的一个个事件
	{						
		public BossEvent relyEvent;							//依赖的前一个事件
		public bool isEnd;				//状态是否结束
		public Vector3 targetPos;			//技能作用坐标
		public BaseEnemy.State state;	//当前状态
		public string animationName;		//播放的动画名称
		public int endBlood;			//用血量衡量状态结束条件
		public int startBlood;			//用血量衡量状态转移起始条件
		public int eventLevel;			//状态所在的阶段
		
		public bool isInvincible;		//是否在状态结束的时候进入无敌模式
		public bool isLoop;			//是否用循环来执行
		public bool isRampage;     //是否处于发狂阶段
		public EndConditon endCondition;	//状态结束的情况(用动画播放完，或者用移动结束)
		
		public int attackTime=-1;			// 攻击几次，也就是动画重复播放的次数
		public BaseBoss.BossSkill skillType=BaseBoss.BossSkill.Skill_Max;				//boss执行的技能
		
		public BossEvent()
		{
			isEnd=false;	
		}
		public override string ToString ()
		{
			// An attack event gives "attack,attack,BloodValue_End".
			return state.ToString()+","+animationName+","+endCondition.ToString();
		}
	}
	
	/// <summary>
	/// Groups a list of events with the start and end health of their stage.
	/// </summary>
	public class BossStage
	{	
		public List<BossEvent> bossEvent=new List<BossEvent>();
		public int startBlood;
		public int endBlood;
	}
	

}
