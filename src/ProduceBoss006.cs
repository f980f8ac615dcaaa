/*
 * Runs a boss fight that opens with escort monsters walking to birthPos, activates the boss when
 * exactly one enemy remains, and calls BossWin once currentBoss is null and no enemies are left.
 * Awake appends a stat row to ProduceEnemy.EnemyData and spawns one opening monster per child of
 * begin from that row. It also registers another prefab with the pool. Start plays warning music
 * and may open an NPC dialog, and Update drives events only while the game state is RUN.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

public class ProduceBoss006 : ProduceNewBoss  {

	public Transform begin;
    public GameObject dog { get; set; }
    public GameObject openDog { get; set; }
	public override void Awake () {
        base.Awake();
        currentBoss.currentStage = bossStage[0];

        // The six values become one stat row; BeginEnemy reads the last row, so this append must
        // happen before the spawn loop.
        string[] dogData = "11,1210,3,1.6,4,2".Split(',');
        List<float> enemyData = new List<float>();
        foreach (string s in dogData) {
            enemyData.Add(float.Parse(s));
        }
        ProduceEnemy.EnemyData.Add(enemyData);
		openDog = Resources.Load("Prefabs_Monster/Boss006_Opening") as GameObject;
		for (int i = 0; i != begin.childCount; i++) {
			BeginEnemy(begin.GetChild(i).position);
		}

		dog = Resources.Load("Prefabs_Monster/Z1_zombie_Z011") as GameObject;
        // Registers the loaded prefab with ManagerPool using a count of 60.
        ManagerPool.AddPool(dog, 60);
	}

	void Start() {
		AudioClip audio = Resources.Load("Audio/Music/danger") as AudioClip;
		AudioManager.Instance.PlayBG(audio);
		TotalManager.instance.ShowDanger("警告！危险逼近！");

		string[] dialogFlags = GameData.GetString("NPCDialog").Split(',');
		// Flags are indexed by level plus 5, so with level[0] of "2" flag 7 is read; if it is "0"
		// and a dialog exists, dialog level 8 opens in Guide state.
		if (dialogFlags[int.Parse(level[0]) + 5].Equals("0") && NPCDialog.instance != null) {
			NPCDialog.level = int.Parse(level[0]) + 6;
			NPCDialog.isDialog = true;
			TotalManager.GAMESTATE = GameState.Guide;
			NPCDialog.instance.gameObject.SetActive(true);
			NPCDialog.instance.initWorldMap();
			if (NPCDialog.instance.guide != null) {
				Destroy(NPCDialog.instance.guide);
			}
		} else if (NPCDialog.instance != null) {
			Destroy(NPCDialog.instance.transform.parent.gameObject);
		}
	}

	void Update() {
		if (TotalManager.GAMESTATE == GameState.RUN) {
			UpdateMainEvent();
			#region 逻辑管理
			if (currentBoss != null) {
				// CheckEvent keeps later frames from queuing a second ActiveBoss event while one
				// is still pending.
				if (!currentBoss.active && ProduceEnemy.enemyArray.Count == 1 && !CheckEvent("ActiveBoss")) {
					AddMainEvent("ActiveBoss", 0.2f);
				} 
			} else if (ProduceEnemy.enemyArray.Count == 0)
				BossWin();
			#endregion
		}
	}

	public override void CreateBossEvent() {
		ReadBossEvent();
		
		{
			//第一段
			bossStage = new List<BossStage> ();
			BossStage stage = new BossStage();
			stage.startBlood = bossEvent[0].startBlood;
			stage.bossEvent.Add(bossEvent[0]);
			stage.endBlood = bossEvent[0].endBlood;
			bossStage.Add(stage);
		}
		{
			//第二段
			BossStage stage = new BossStage();
			stage.startBlood = bossEvent[1].startBlood;
			stage.bossEvent.Add(bossEvent[1]);
			stage.endBlood = bossEvent[1].endBlood;
			bossStage.Add(stage);
		}
		{
			//第三段
			BossStage stage = new BossStage();
			stage.startBlood = bossEvent[2].startBlood;
			stage.bossEvent.Add(bossEvent[2]);
			stage.bossEvent.Add(bossEvent[3]);
			// endBlood comes from event 5 and the target is set on event 4, though neither event
			// is added to this stage; stages four and five follow the same pattern.
			stage.endBlood = bossEvent[5].endBlood;
			bossEvent[4].targetPos = pathEnd.FindChild("5").position;
			bossEvent[3].relyEvent = bossEvent[2];
			bossStage.Add(stage);
		}       
		{
			//第四段
			BossStage stage = new BossStage();
			stage.startBlood = bossEvent[6].startBlood;
			stage.bossEvent.Add(bossEvent[6]);
			stage.bossEvent.Add(bossEvent[7]);
			stage.endBlood = bossEvent[9].endBlood;
			bossEvent[8].targetPos = pathEnd.FindChild("5").position;
			bossEvent [7].relyEvent = bossEvent [6];
			bossStage.Add(stage);
		}       
		{
			//第五段
			BossStage stage = new BossStage();
			stage.startBlood = bossEvent[10].startBlood;
			stage.bossEvent.Add(bossEvent[10]);
			stage.bossEvent.Add(bossEvent[11]);
			stage.endBlood = bossEvent[13].endBlood;
			bossEvent[13].targetPos = pathEnd.FindChild("5").position;
			bossEvent [11].relyEvent = bossEvent [10];
			bossStage.Add(stage);
		}       
		{
			//第六段
			BossStage stage = new BossStage();
			stage.startBlood = bossEvent[14].startBlood;
			stage.bossEvent.Add(bossEvent[14]);
			stage.endBlood = bossEvent[14].endBlood;
			bossStage.Add(stage);
		}
        for (int i = 0; i != bossEvent.Count; i++) {
            bossEvent[i].attackTime = 1;
        }
	}

	public void BeginEnemy(Vector3 beginPos) {
		GameObject go = GameObject.Instantiate(openDog, beginPos, Quaternion.identity) as GameObject;
		BaseEnemy enemy = go.GetComponent<BaseEnemy>();
		int index = ProduceEnemy.EnemyData.Count - 1;
        enemy.attributes = new BaseAttributes((int)ProduceEnemy.EnemyData[index][1], (int)ProduceEnemy.EnemyData[index][4], (int)ProduceEnemy.EnemyData[index][0], ProduceEnemy.EnemyData[index][3], (int)ProduceEnemy.EnemyData[index][2]);
		// Speed scales with distance because it is distance / 3: a spawn 12 units from birthPos
		// gets 4, and one 6 units away gets 2.
		float distance = Vector3.Distance(beginPos, birthPos);
		enemy.attributes.moveSpeed = distance / 3;
		enemy.path = new Vector3[2];
		enemy.path[0] = beginPos;
		enemy.path[1] = birthPos;
		// These monsters count toward the enemyArray total that Update compares with 1.
		ProduceEnemy.enemyArray.Add(enemy);
	}
}
