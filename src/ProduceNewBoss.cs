/*
 * Builds a boss fight script. ReadBossEvent turns each child of the boss event XML into an event
 * through AddEvent. CreateBossEvent then links those events into a dependency graph by setting
 * each one's relyEvent to an earlier event. GetEndCondition and GetBossState map the file's text
 * values to enum members.
 */
using System;
using UnityEngine;
using System.Xml;

public class ProduceNewBoss : ProduceBoss
{
    /// <summary>
    /// Indexes 0 to 17 directly, so bossEvent must hold at least 18 events. Events 0 to 5 form a
    /// chain, then it branches: 6 and 7 both rely on 5, 9 and 10 on 8, and 12 and 13 on 11, with 14
    /// to 17 chained after 13.
    /// </summary>
    public override void CreateBossEvent()
    {
        ReadBossEvent();

        bossEvent[1].relyEvent = bossEvent[0];

        bossEvent[2].relyEvent = bossEvent[1];

        bossEvent[3].relyEvent = bossEvent[2];

        bossEvent[4].relyEvent = bossEvent[3];

        bossEvent[5].relyEvent = bossEvent[4];

        bossEvent[6].relyEvent = bossEvent[5];

        bossEvent[7].relyEvent = bossEvent[5];

        bossEvent[8].relyEvent = bossEvent[7];

        bossEvent[9].relyEvent = bossEvent[8];

        bossEvent[10].relyEvent = bossEvent[8];

        bossEvent[11].relyEvent = bossEvent[9];

        bossEvent[12].relyEvent = bossEvent[11];

        bossEvent[13].relyEvent = bossEvent[11];

        // Only event 13 is flagged as rampage.
        bossEvent[13].isRampage = true;

        bossEvent[14].relyEvent = bossEvent[13];
        bossEvent[15].relyEvent = bossEvent[14];
        bossEvent[16].relyEvent = bossEvent[15];
        bossEvent[17].relyEvent = bossEvent[16];

        
    }


    public void ReadBossEvent()
    {
        // The file is chosen by the first entry of level, for example bossEvent1 when level[0] is
        // 1.
        TextAsset bossEventFile = Resources.Load("XmlData/Enemy/bossEvent" + level[0]) as TextAsset;
        XmlDocument documentBossFile = new XmlDocument();
        documentBossFile.LoadXml(bossEventFile.ToString());
        XmlNode rootNode = documentBossFile.SelectSingleNode("XmlInfo");

        for (int i = 0; i != rootNode.ChildNodes.Count; ++i)
        {
            XmlNode eventData = rootNode.ChildNodes[i];
            // Child elements are picked by position through BossListChildNodes, so their order in
            // the XML must match that enum.
            string[] temp_start = eventData.ChildNodes[(int)(BossListChildNodes.Starting)].InnerText.Split(',');
            string[] temp_type = eventData.ChildNodes[(int)(BossListChildNodes.Type)].InnerText.Split(',');
            // Starting and Type are comma lists: the first values go to AddEvent, and an optional
            // second value is applied below.
            ProduceBoss.BossEvent currentBossSetUp = AddEvent(null,
                                                              GetBossState(temp_type[0]),
                                                              eventData.ChildNodes[(int)(BossListChildNodes.AddblackSkin)].InnerText,
                                                              int.Parse(temp_start[0]),
                                                              bool.Parse(eventData.ChildNodes[(int)(BossListChildNodes.Amass)].InnerText),
                                                              bool.Parse(eventData.ChildNodes[(int)(BossListChildNodes.SwitchCamera)].InnerText),
                                                              GetEndCondition(eventData.ChildNodes[(int)(BossListChildNodes.EndCondition)].InnerText));

            // Example: a Starting text of "0,50" passes 0 to AddEvent and sets startBlood to 50.
            if (temp_start.Length > 1)
            {
                currentBossSetUp.startBlood = int.Parse(temp_start[1]);
            }

            if (temp_type.Length > 1)
            {
                // Example: a Type text of "skill,2" gives state skill and skillType 2.
                currentBossSetUp.skillType = (BaseBoss.BossSkill)(int.Parse(temp_type[1]));
            }

        }
    }

    /// <summary>
    /// Exact, case-sensitive match; any other text maps to EndConditon_Max.
    /// </summary>
    public ProduceBoss.EndConditon GetEndCondition(string type)
    {
        switch (type)
        {
            case "Animation_End": return ProduceBoss.EndConditon.Animation_End;
            case "Move_End": return ProduceBoss.EndConditon.Move_End;
            case "BloodValue_End": return ProduceBoss.EndConditon.BloodValue_End;
            case "AppearEnemy_End": return ProduceBoss.EndConditon.AppearEnemy_End;
            case "AttackMove_End": return ProduceBoss.EndConditon.AttackMove_End;
            case "ReleaseSkill_End": return ProduceBoss.EndConditon.ReleaseSkill_End;
            case "Attack_End": return ProduceBoss.EndConditon.Attack_End;
            default: return ProduceBoss.EndConditon.EndConditon_Max;
        }
    }

    /// <summary>
    /// Same exact mapping for states; unknown text gives Max_.
    /// </summary>
    public BaseEnemy.State GetBossState(string type)
    {
        switch (type)
        {
            case "walk": return BaseEnemy.State.walk;
            case "attack": return BaseEnemy.State.attack;
            case "attack_long": return BaseEnemy.State.attack_long;
            case "skill": return BaseEnemy.State.skill;
            case "rampage": return BaseEnemy.State.rampage;
            case "idle": return BaseEnemy.State.idle;
            default: return BaseEnemy.State.Max_;
        }
    }




   
}
