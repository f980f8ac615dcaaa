/*
 * Groups the boss's events into seven consecutive stages and links events inside a stage to each
 * other. CreateBossEvent indexes bossEvent 0 to 15, so ReadBossEvent must supply at least sixteen
 * events. Each stage takes startBlood from its first event and endBlood from its last. Awake then
 * points currentBoss at the first stage.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ProduceBoss003 : ProduceNewBoss  {

    public override void Awake() {
        base.Awake();
        // Indexes element 0, so bossStage must already hold at least one stage here or this
        // throws.
        currentBoss.currentStage = bossStage[0];
    }

    public override void CreateBossEvent() {
        // ReadBossEvent runs first because every block below indexes bossEvent; the first block
        // then replaces bossStage with a new list, so a repeated call rebuilds the stages instead
        // of appending to them.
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
            stage.endBlood = bossEvent[3].endBlood;
            // Random.Range with int bounds excludes the upper bound, so with 4 children under
            // pathEnd index is 0 to 3; pathEnd needs at least one child for GetChild to succeed.
            int index = UnityEngine.Random.Range(0, pathEnd.childCount);
            bossEvent[2].targetPos = pathEnd.GetChild(index).position;
            // Event 3 depends on event 2, the event just given a random destination.
            bossEvent [3].relyEvent = bossEvent [2];
            bossStage.Add(stage);
        }       
        {
            //第四段
            BossStage stage = new BossStage();
            stage.startBlood = bossEvent[4].startBlood;
            stage.bossEvent.Add(bossEvent[4]);
            stage.bossEvent.Add(bossEvent[5]);
            stage.bossEvent.Add(bossEvent[6]);
            stage.endBlood = bossEvent[6].endBlood;
            bossEvent[5].relyEvent = bossEvent[4];
            bossEvent [6].relyEvent = bossEvent [5];
            bossStage.Add(stage);
        }       
        {
            //第五段
            BossStage stage = new BossStage();
            stage.startBlood = bossEvent[7].startBlood;
            stage.bossEvent.Add(bossEvent[7]);
            stage.bossEvent.Add(bossEvent[8]);
            stage.bossEvent.Add(bossEvent[9]);
            stage.bossEvent.Add(bossEvent[10]);
            stage.bossEvent.Add(bossEvent[11]);
            stage.endBlood = bossEvent[11].endBlood;
            // Within this one stage, event 9 waits on 8, which waits on 7, and 11 waits on 10, the
            // event with the random target.
            bossEvent [9].relyEvent = bossEvent [8];
            bossEvent [8].relyEvent = bossEvent [7];
            bossEvent [11].relyEvent = bossEvent [10];
            int index = UnityEngine.Random.Range(0, pathEnd.childCount);
            bossEvent[10].targetPos = pathEnd.GetChild(index).position;
            bossStage.Add(stage);
        }       
        {
            //第六段
            BossStage stage = new BossStage();
            stage.startBlood = bossEvent[12].startBlood;
            stage.bossEvent.Add(bossEvent[12]);
            stage.bossEvent.Add(bossEvent[13]);
            stage.bossEvent.Add(bossEvent[14]);
            stage.endBlood = bossEvent[14].endBlood;
            // Only event 12 gets isRampage; 13 relies on it and 14 relies on 13.
            bossEvent[12].isRampage = true;
            bossEvent [14].relyEvent = bossEvent [13];
            bossEvent [13].relyEvent = bossEvent [12];
            bossStage.Add(stage);
        }
        {
            //第七段
            BossStage stage = new BossStage();
            stage.startBlood = bossEvent[15].startBlood;
            stage.bossEvent.Add(bossEvent[15]);
            stage.endBlood = bossEvent[15].endBlood;
            bossStage.Add(stage);
        }
    }
}
