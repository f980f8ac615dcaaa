/*
 * Builds five stages from the first eight boss events, taking each stage's health bounds from its
 * first and last event. It links event 2 to event 1. After the stages are built, every event that
 * was read gets attackTime 1, including any beyond index 7. Awake selects the first stage and
 * moves the boss down.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProduceBoss005 : ProduceNewBoss  {

    public override void Awake() {
        base.Awake();
        currentBoss.currentStage = bossStage[0];
        // Shifts the boss 3.5 units down on the world y axis, so a boss at y 2 ends at y -1.5.
        currentBoss.transform.position -= new Vector3(0, 3.5f,0);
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
            stage.bossEvent.Add(bossEvent[2]);
            stage.endBlood = bossEvent[2].endBlood;
            bossEvent[2].relyEvent = bossEvent[1];
            bossStage.Add(stage);
        }
        {
            //第三段
            BossStage stage = new BossStage();
            stage.startBlood = bossEvent[3].startBlood;
            stage.bossEvent.Add(bossEvent[3]);
            stage.endBlood = bossEvent[3].endBlood;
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
            bossStage.Add(stage);
        }       
        {
            //第五段
            BossStage stage = new BossStage();
            stage.startBlood = bossEvent[7].startBlood;
            stage.bossEvent.Add(bossEvent[7]);
            stage.endBlood = bossEvent[7].endBlood;
            bossStage.Add(stage);
        }
        // Loops over the whole bossEvent list rather than only the stage members, so events left
        // out of every stage are changed too.
        for (int i = 0; i != bossEvent.Count; i++) {
            bossEvent[i].attackTime = 1;
        }
    }
}
