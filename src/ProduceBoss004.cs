/*
 * Groups fifteen boss events from ReadBossEvent into seven stages, taking startBlood from each
 * stage's first event and endBlood from its last. Stages four and five each send one event to a
 * random child of pathEnd and make the following event depend on it. Several later events get
 * eventLevel 1, and event 12 is marked as rampage. Awake selects the first stage once base setup
 * has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProduceBoss004 : ProduceNewBoss {

    public override void Awake() {
        base.Awake();
        // Requires bossStage to hold at least one stage at this point.
        currentBoss.currentStage = bossStage[0];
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
            stage.endBlood = bossEvent[2].endBlood;
            bossStage.Add(stage);
        }       
        {
            //第四段
            BossStage stage = new BossStage();
            stage.startBlood = bossEvent[3].startBlood;
            stage.bossEvent.Add(bossEvent[3]);
            stage.bossEvent.Add(bossEvent[4]);
            stage.bossEvent.Add(bossEvent[5]);
            stage.bossEvent.Add(bossEvent[6]);
            stage.endBlood = bossEvent[6].endBlood;
            // Random.Range(0, childCount) yields 0 through childCount - 1, so with 3 path ends
            // index is 0, 1 or 2; an empty pathEnd leaves GetChild with no valid index.
            int index = UnityEngine.Random.Range(0, pathEnd.childCount);
            bossEvent[4].targetPos = pathEnd.GetChild(index).position;
            bossEvent [5].relyEvent = bossEvent [4];
            // Event 6 gets eventLevel 1 but no relyEvent, unlike event 5, which waits on event 4.
            bossEvent [6].eventLevel = 1;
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
            stage.endBlood = bossEvent[10].endBlood;
            // A fresh draw, separate from stage four's, so the two stages may target different
            // path ends.
            int index = UnityEngine.Random.Range(0, pathEnd.childCount);
            bossEvent[7].targetPos = pathEnd.GetChild(index).position;
            bossEvent[8].relyEvent = bossEvent[7];
            bossEvent[9].eventLevel = 1;
            bossEvent[10].eventLevel = 1;
            bossStage.Add(stage);
        }       
        {
            //第六段
            BossStage stage = new BossStage();
            stage.startBlood = bossEvent[11].startBlood;
            stage.bossEvent.Add(bossEvent[11]);
            stage.bossEvent.Add(bossEvent[12]);
            stage.bossEvent.Add(bossEvent[13]);
            stage.endBlood = bossEvent[13].endBlood;
            // Stage six has no relyEvent links; events 11 and 13 get level 1 and 12 is the rampage
            // event.
            bossEvent[12].isRampage = true;
            bossEvent[11].eventLevel = 1;
            bossEvent [13].eventLevel = 1;
            bossStage.Add(stage);
        }
        {
            //第七段
            BossStage stage = new BossStage();
            stage.startBlood = bossEvent[14].startBlood;
            stage.bossEvent.Add(bossEvent[14]);
            stage.endBlood = bossEvent[14].endBlood;
            bossStage.Add(stage);
        }
    }
}
