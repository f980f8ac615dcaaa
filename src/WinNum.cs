/*
 * Works out and shows the end-of-stage rewards: kills, best combo, a military-level gold bonus,
 * the health score and a grade bonus. It gives a diamond for a top grade and adds only the bonus
 * gold to the saved total. It also reports a gold bucket and the grade per level through
 * BillListener. It reads Win.StageIndex and Win.militaryTraining and shares the same score
 * thresholds as Win.
 */
using UnityEngine;

public class WinNum : MonoBehaviour, DoTask {
    string[] BloodNum = {"numb_xl10",//0
							"numb_xl1",
							"numb_xl2",
							"numb_xl3",
							"numb_xl4",
							"numb_xl5",
							"numb_xl6",
							"numb_xl7",
							"numb_xl8",
							"numb_xl9"};
     string[] DiamondNum = {"numb_zsjb10",//0
							"numb_zsjb1",
							"numb_zsjb2",
							"numb_zsjb3",
							"numb_zsjb4",
							"numb_zsjb5",
							"numb_zsjb6",
							"numb_zsjb7",
							"numb_zsjb8",
							"numb_zsjb9"};
     /// <summary>
     /// Grade bonus fraction indexed by grade minus 1: 0% at the lowest grade, up to 100% at a
     /// score of 95 or more.
     /// </summary>
     float[] scorePercent = { 0f, 0.25f, 0.4f, 0.55f, 0.7f, 0.85f, 1f };

    public UILabel Blood;
    public UILabel Gold;
    public UILabel Diamond;
    public UILabel KillNum;
    public UILabel ConKill;
    public UILabel KillGold;
    public UILabel MilitaryGold;
    public UILabel GetMilitary;
    int score;
    public int gold_award;
    int coin;
    int conKillNum;
    int militaryAward;
	void Start () {
        KillNum.text = TotalManager.zombieDieCount.ToString();
        // Keeps the higher of the static record and this stage's combo, so the label shows the
        // record rather than just this stage's combo.
        if (TowerControl.Max_doublehhit < TowerControl.num_doublehit) {
            TowerControl.Max_doublehhit = TowerControl.num_doublehit;
        }
        conKillNum = TowerControl.Max_doublehhit;
        ConKill.text = conKillNum.ToString();
        int militaryLevel = GameData.GetInt("MilitaryLevel");
        // Bonus is zombieCoin times (2L² + 30)%; e.g. level 3 and 200 coins give 200 × 48 / 100 =
        // 96, and level 0 gives 30%.
        militaryAward = (int)(TotalManager.zombieCoin * (militaryLevel * militaryLevel * 2 + 30) / 100.0f);
        MilitaryGold.text = militaryAward.ToString();
        score = (int)((((float)Defense.instanse.health) / (float)Defense.instanse.healthMax) * (100));
        Blood.text = score.ToString() + "%";
        KillGold.text = TotalManager.zombieCoin.ToString();
       
        int oldGold = GameData.GetInt("gold");
        coin = TotalManager.zombieCoin + militaryAward;
        int grade = 0;
        if (score >= 95)
        {
            // Example: 200 coins, military level 3, score 96 gives 200 + 96 + 200 = 496 shown,
            // with gold_award 296.
            coin = TotalManager.zombieCoin + militaryAward + (int)(TotalManager.zombieCoin * scorePercent[6]);
            Gold.text = coin.ToString();
            
            int stage = Win.StageIndex();
            // The check is at most 1, so a diamond is given whether or not Win's doTask(0) has
            // already raised this stage's counter during this clear.
            if (GameData.GetInt("Level_S" + stage.ToString()) <= 1)
            {
                Diamond.text = "1";
                GameData.SetInt("diamond", GameData.GetInt("diamond") + 1);
            }
            else
            {
                Diamond.text = "0";
            }
            // Saved gold gets only coin minus zombieCoin, the military and grade bonuses; the
            // displayed total also includes zombieCoin.
            gold_award = coin - TotalManager.zombieCoin;
            grade = 7;
           
        }
        else if (score < 95 && score >= 89)
        {
			coin = TotalManager.zombieCoin + militaryAward +(int)(TotalManager.zombieCoin * scorePercent[5]);
            Gold.text = coin.ToString();
            Diamond.text = "0";
            gold_award = coin - TotalManager.zombieCoin;
            grade = 6;
        }
        else if (score < 89 && score >= 69)
        {
			coin = TotalManager.zombieCoin + militaryAward +(int)(TotalManager.zombieCoin * scorePercent[4]);
            Gold.text = coin.ToString();
            Diamond.text = "0";
            gold_award = coin - TotalManager.zombieCoin;
            grade = 5;

        }
        else if (score < 69 && score >= 49)
        {
			coin = TotalManager.zombieCoin + militaryAward + (int)(TotalManager.zombieCoin * scorePercent[3]);
            Gold.text = coin.ToString();
            Diamond.text = "0";
            gold_award = coin - TotalManager.zombieCoin;
            grade = 4;
        }
        else if (score < 49 && score >= 29)
        {
			coin = TotalManager.zombieCoin + militaryAward + (int)(TotalManager.zombieCoin * scorePercent[2]);
            Gold.text = coin.ToString();
            Diamond.text = "0";
            gold_award = coin - TotalManager.zombieCoin;
            grade = 3;
        }
        else if (score < 29 && score >= 19)
        {
			coin = TotalManager.zombieCoin + militaryAward + (int)(TotalManager.zombieCoin * scorePercent[1]);
            Gold.text = coin.ToString();
            Diamond.text = "0";
            gold_award = coin - TotalManager.zombieCoin;
            grade = 2;
        }
        else
        {
			coin = TotalManager.zombieCoin + militaryAward + (int)(TotalManager.zombieCoin * scorePercent[0]);
            Gold.text = coin.ToString();
            Diamond.text = "0";
            gold_award = coin - TotalManager.zombieCoin;
            grade = 1;

        }
        // gold_award is 0 when zombieCoin is 0 or too small for the truncated bonuses, e.g. 3
        // coins at level 0 and the lowest grade, and then doTask is skipped.
        if (gold_award != 0)
        {
            doTask(0);
        }
        // Buckets of 500 capped at 8: 496 gives 0 and 4200 gives 8.
        int goldBucket = coin / 500;
        // Level name like "2_3" for big level 2, small level 3.
        string levelName = GameData.GetInt("BigLevel") + "_" + GameData.GetInt("SmallLevel");
        goldBucket = Mathf.Min(goldBucket, 8);
        BillListener.Instance.CallUmengLevelGold("Level" + levelName + "_easy_totalcions", goldBucket + "");
        BillListener.Instance.CallUmengLevelGold("Level" + levelName + "_easy_grade", grade + "");
        oldGold+=gold_award;
        GameData.SetInt("gold", oldGold);
        GameData.Flush();

    }


	void Update () {
        // Refreshed every frame because Win.Start sets militaryTraining and may run after this
        // Start.
        GetMilitary.text = Win.militaryTraining.ToString();
    }
     /// <summary>
     /// Ignores n; on a boss stage it sets Military_(11 + big level), e.g. big level 3 gives
     /// Military_14, and big level 6 also sets Military_18.
     /// </summary>
     public void doTask(int n)
    {
        if (GameData.GetInt("SmallLevel") == 7) {
            int militaryId = 11+GameData.GetInt("BigLevel");
            if (GameData.GetInt("Military_"+militaryId) == 0)
            {
                GameData.SetInt("Military_"+militaryId, 1);
            }
            if (GameData.GetInt("BigLevel") == 6 && GameData.GetInt("Military_18") == 0) {
                 GameData.SetInt("Military_18", 1);
            }
            
        }
    }
}
