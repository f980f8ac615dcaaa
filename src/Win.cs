/*
 * Runs the victory screen: Start saves this stage's results once, then Update steps a state
 * machine through the result animation. Start sets boss-stage flags and the NPC dialog request,
 * grants a military point on a stage's first clear, counts clears, turns remaining base health
 * into a 0-100 score, picks the grade sprite and raises the stored best grade. Update slides the
 * score plates in, zooms and shakes the grade, then goes to a random push check or straight to the
 * level-up and share step, and finally enables the buttons. StageIndex and militaryTraining are
 * static so WinNum can read them.
 */
using UnityEngine;
using System.Collections;

public class Win : MonoBehaviour, DoTask {
    /// <summary>
    /// Per-stage save key such as BigLevel2SmallLevel3; its value is the best grade reached, from 1
    /// (lowest) to 7 (score 95 or more), and 0 means no clear recorded.
    /// </summary>
    string key_name = string.Empty;

    /// <summary>
    /// Sprite names by grade: index 0 for a score of 95 or more, down to index 6 for below 19.
    /// </summary>
    string[] gradeName = {"msg_s",//通关
                         
                            "msg_a",//中破
                         
                            "msg_b",//大破
                            
                            "msg_c",//小破
                            
						"msg_d",
						"msg_e",
                         
                            "msg_f"};//惨败
    int score;
    public UISprite Score_;
    public GameObject shakeTar;
    public GameObject scoreTar;
    private const float moveSpeed = 2000;
    bool bShake;
    bool bScore;
    bool[] bCross = new bool[4];
    /// <summary>
    /// Timer for the grade animation in WinGrade; it is held at 0.4 once the animation is done.
    /// </summary>
    float scoreTime = 0;
    public GameObject push;
    public UICamera camera_;
    public GameObject[] leftScore;
    public GameObject[] rightScore;
    public GameObject luckyLevel;
    public BoxCollider []BtnArray;
    public GameObject militaryUp;
    bool bMilitaryUp = false;
    public bool bComplete = false;
    public GameObject share;
    /// <summary>
    /// Recomputes the military level from the militaryValue total so a level-up can be detected
    /// against the saved MilitaryLevel.
    /// </summary>
    MilitaryBase military = new MilitaryBase();
	/// <summary>
	/// Training points from this win: 1 on a stage's first clear, 0 otherwise; WinNum shows it
	/// every frame.
	/// </summary>
	public static int militaryTraining = 0;
    /// <summary>
    /// Flow is WIN_SCORE, WIN_GRADE, then either WIN_PUSH or WIN_MILITYUP, and finally WIN_MAX,
    /// which is never left.
    /// </summary>
    public enum WinState { 
									WIN_SCORE,
									WIN_GRADE,
									WIN_MILITYUP,
									WIN_MAX,
									WIN_PUSH 
							}
    public WinState winState = WinState.WIN_SCORE;

    void Start() {
        // Clearing the boss stage (small level 7) of big levels 1 to 6 sets that level's mapLock
        // key and flags bComplete for the share prompt.
        if (GameData.GetInt("SmallLevel") == 7 && GameData.GetInt("BigLevel") < 7)
        {
            int cur_level = GameData.GetInt("BigLevel");
            GameData.SetInt("mapLock" + cur_level.ToString(), 1);
            bComplete = true;
            // NPCDialog is a comma list indexed by big level; a "0" entry queues the dialog for
            // the next level, which makes WinButton load the world map.
            string[] temp_dialog = GameData.GetString("NPCDialog").Split(',');
            if (temp_dialog[cur_level].Equals("0"))
            {
                NPCDialog.level = cur_level + 1;
                NPCDialog.isDialog = true;
            }
        }
       
        // gameover is written once, on the first clear of big level 6's boss stage.
        if (GameData.GetInt("SmallLevel") == 7 && GameData.GetInt("BigLevel") == 6)
        {
            if (!GameData.HasKey("gameover"))
            {
                GameData.SetInt("gameover", 1);
            }
        }

        // Buttons stay disabled until the animation reaches WIN_MAX.
        for (int i = 0; i < BtnArray.Length; i++){
            BtnArray[i].enabled = false;
        }
        luckyLevel.SetActive(false);
        for (int i = 0; i < 4; i++) {
            bCross[i] = false;
        }
        key_name = "BigLevel" + GameData.GetInt("BigLevel") + "SmallLevel" + GameData.GetInt("SmallLevel");
        if (!GameData.HasKey(key_name)) GameData.SetInt(key_name, 0);
        
        // A stored 0 marks a stage with no recorded clear, so only the first clear adds a military
        // point; if the level recomputed from the new total differs from the saved MilitaryLevel,
        // the level-up popup is queued.
        if (GameData.GetInt(key_name) == 0)
        {
			militaryTraining =1;
            GameData.SetInt("militaryValue", GameData.GetInt("militaryValue") + militaryTraining);
            military.CalProgress(GameData.GetInt("militaryValue"));
            if (military.militaryLevel != GameData.GetInt("MilitaryLevel"))
                bMilitaryUp = true;
        }
        else
        {
			militaryTraining =0;
        }

        // Truncated health percentage; e.g. 1430 of 1500 gives 95.33 and a score of 95, the top
        // grade.
        score = (int)((((float)Defense.instanse.health) / (float)Defense.instanse.healthMax) * (100));
        GameData.SetInt("Clearance", GameData.GetInt("Clearance") + 1);

        // A perfect clear needs exactly full health and feeds the stage counters behind doTask(1).
        if (Defense.instanse.health == Defense.instanse.healthMax) {
            GameData.SetInt("PerfectClearance", GameData.GetInt("PerfectClearance") + 1);
            doTask(1);
        }

        // Thresholds 95, 89, 69, 49, 29 and 19 map to stored grades 7 down to 1; each branch only
        // raises the stored best grade and never lowers it.
        if (score >= 95)
        {
            // The top grade also raises the first daily task counter.
            GameData.SetInt(DailyTask.RealArray[0],GameData.GetInt(DailyTask.RealArray[0])+1) ;
            Score_.spriteName = gradeName[0];
            doTask(0);
            if (GameData.GetInt(key_name) < 7) GameData.SetInt(key_name, 7);        
        }
        else if (score < 95 && score >= 89)
        {
            Score_.spriteName = gradeName[1];
            if (GameData.GetInt(key_name) < 6) GameData.SetInt(key_name, 6);
        }
        else if (score < 89 && score >= 69)
        {
            Score_.spriteName = gradeName[2];
            if (GameData.GetInt(key_name) < 5) GameData.SetInt(key_name, 5);

        }
        else if (score < 69 && score >= 49)
        {
            Score_.spriteName = gradeName[3];
            if (GameData.GetInt(key_name) < 4) GameData.SetInt(key_name, 4);

        }
        else if (score < 49 && score >= 29)
        {
            Score_.spriteName = gradeName[4];
            if (GameData.GetInt(key_name) < 3) GameData.SetInt(key_name, 3);

        }
        else if (score < 29 && score >= 19)
        {
            Score_.spriteName = gradeName[5];
            if (GameData.GetInt(key_name) < 2) GameData.SetInt(key_name, 2);

        }
        else
        {
            Score_.spriteName = gradeName[6];
            if (GameData.GetInt(key_name) < 1) GameData.SetInt(key_name, 1);

        }
        winState = WinState.WIN_SCORE; 
       
        NGUITools.PlaySound(Resources.Load("Audio/Sound/ResultGrade") as AudioClip);
		 // Writes all of the above to storage before the animation starts.
		 GameData.Flush();
    }

    /// <summary>
    /// Counts the first 16 LookAndBug entries whose type is not 0, 1, 3 or 7 and whose button key
    /// is still 0. Any such entry opens the push panel, routes input to the Win layer and
    /// deactivates this object, which stops its Update until it is active again.
    /// </summary>
    void GoPush() {
        int num_ = 0;
        for (int i = 0; i < 16; i++)
        {
            if (LookAndBug.DescribeNum[i] != 0 &&
                LookAndBug.DescribeNum[i] != 3 &&
                LookAndBug.DescribeNum[i] != 1 &&
                LookAndBug.DescribeNum[i] != 7 &&
                GameData.GetInt(LookAndBug.ButtonName[i]) == 0)
            {
                num_++;
            }
        }

        if (num_ != 0) {
            push.SetActive(true);
            camera_.eventReceiverMask.value = 1 << LayerMask.NameToLayer("Win");
            this.gameObject.SetActive(false);
        }
        winState = WinState.WIN_MILITYUP;
    }

	void Update () {
        // WIN_SCORE and WIN_GRADE run over many frames; WIN_MILITYUP and WIN_PUSH run once and
        // advance; WIN_MAX repeats every frame.
        switch (winState)
        {
            case WinState.WIN_SCORE:
                WinScore();
                break;
            case WinState.WIN_GRADE:
                WinGrade();
                break;
            case WinState.WIN_MILITYUP:
                camera_.eventReceiverMask.value = 1 << LayerMask.NameToLayer("Win");
                // The share prompt appears only after a boss-stage clear with no level-up pending;
                // a pending level-up shows its popup instead.
                if (bComplete && !bMilitaryUp) {
                    BillListener.Instance.bitmap_type = BillListener.BitmapType.Bitmap_Thirteen;
                    share.SetActive(true);
                }

                if (bMilitaryUp) {
                    militaryUp.SetActive(true);
                    militaryUp.GetComponent<LevelUp>().levelUpActive();
                    bMilitaryUp = false;
                }
                winState = WinState.WIN_MAX;
                break;
            case WinState.WIN_MAX:
                
                // The lucky-level panel, already hidden in Start, stays hidden unless LuckyEnemy
                // kills reached LuckyEnemyMax; the met branch leaves it untouched.
                if (GameData.GetInt("LuckyEnemy") >= GameData.GetInt("LuckyEnemyMax")){
                }
                else {
                    luckyLevel.SetActive(false);
                }
                for (int i = 0; i < BtnArray.Length; i++)
                {
                    BtnArray[i].enabled = true;
                }
                break;
            case WinState.WIN_PUSH:
                GoPush();
                break;
        }
	}

    /// <summary>
    /// Flat stage index: (big - 1) * 6 + small. For example, 2-3 gives 9. The boss stage (small
    /// level 7) comes after the 36: 36 + big.
    /// </summary>
    public static int StageIndex() {
        // Level_S and Level_SS counters are keyed by this index, so doTask's loops over 1 to 36
        // count only normal stages, never boss stages.
        return GameData.GetInt("SmallLevel") == 7 ? 36 + GameData.GetInt("BigLevel") : (GameData.GetInt("BigLevel") - 1) * 6 + GameData.GetInt("SmallLevel");
    }

    /// <summary>
    /// n == 0 is a top-grade clear and n == 1 is a perfect clear. Each counts per-stage clears and
    /// unlocks achievements when 1, 5, 20 or all 36 stages (small levels 1-6) have been cleared that way.
    /// </summary>
    public void doTask(int n) {
        // Increments this stage's counter, then counts how many of stages 1 to 36 have a nonzero
        // counter. The count grows by at most one per call, so checking for exact equality still
        // hits each milestone, and each flag is set only once.
        if (n == 0) {
            int stage = StageIndex();
            GameData.SetInt("Level_S"+stage.ToString(), GameData.GetInt("Level_S" + stage.ToString())+1);
            int one_level_num = 0;
            for (int i = 1; i <= 36; i++) {
                if (GameData.GetInt("Level_S" + i) > 0) {
                    one_level_num++;
                }
            }
            if (one_level_num == 1 && GameData.GetInt("Military_19") == 0) {
                GameData.SetInt("Military_19",1);
            }
            if (one_level_num == 5 && GameData.GetInt("Military_20") == 0) {
                GameData.SetInt("Military_20", 1);
            }
            if (one_level_num == 20 && GameData.GetInt("Military_21") == 0) {
                GameData.SetInt("Military_21", 1);
            }
            if (one_level_num == 36 && GameData.GetInt("Military_22") == 0) {
                GameData.SetInt("Military_22", 1);
            }
        }

        // Perfect clears use their own counters, with milestones at 5, 20 and 36 and none at 1.
        if (n == 1) {

            int stage = StageIndex();
            GameData.SetInt("Level_SS"+stage.ToString(), GameData.GetInt("Level_SS" + stage.ToString())+1);
            int one_level_num = 0;
            for (int i = 1; i <= 36; i++)
            {
                if (GameData.GetInt("Level_SS" + i) > 0)
                {
                    one_level_num++;
                }
            }
            if (one_level_num == 5 && GameData.GetInt("Military_23") == 0)
            {
                GameData.SetInt("Military_23", 1);
            }
            if (one_level_num == 20 && GameData.GetInt("Military_24") == 0)
            {
                GameData.SetInt("Military_24", 1);
            }
            if (one_level_num == 36 && GameData.GetInt("Military_25") == 0)
            {
                GameData.SetInt("Military_25", 1);
            }
        }
    }

    /// <summary>
    /// Slides four left plates rightward and four right plates leftward at 2000 units per second,
    /// scaled by frame time, until a plate passes x = 0.
    /// </summary>
    void WinScore() {
        for (int i = 0; i < 4; i++) {
            if (leftScore[i].transform.localPosition.x < 0)
            {
                leftScore[i].transform.localPosition +=
                    moveSpeed * Time.deltaTime *
                    leftScore[i].transform.TransformDirection(Vector3.right).normalized;
            }
            else {
                leftScore[i].transform.localPosition = new Vector3(0, 0, -5);
            }
            if (rightScore[i].transform.localPosition.x > 0)
            {
                rightScore[i].transform.localPosition +=
                   moveSpeed * Time.deltaTime *
                   rightScore[i].transform.TransformDirection(Vector3.left).normalized;
            }
            else {
                rightScore[i].transform.localPosition = new Vector3(0, 0, -5);
            }
            // The first plate on either side to reach the centre ends the slide: all eight snap to
            // (0, 0, -5) and WIN_GRADE begins.
            if (leftScore[i].transform.localPosition.x >= 0 ||
                rightScore[i].transform.localPosition.x <= 0) {
                winState = WinState.WIN_GRADE;
                bScore = true;
                bShake = false;
                for (int j = 0; j < 4; j++) {
                    leftScore[j].transform.localPosition = new Vector3(0, 0, -5);
                    rightScore[j].transform.localPosition = new Vector3(0, 0, -5);
                }
            }
            
        }
    }

    void WinGrade() {
        // Waits 0.2 s, then lerps the grade sprite to the origin and to full scale. Vector3.Lerp
        // clamps t, so the sprite arrives at 0.3 s and holds there. In the last branch t is at
        // least 2, so only the end values take effect.
        if (bScore)
        {

            if (scoreTime < 0.2f)
            {
                scoreTime += Time.deltaTime;
            }
            else if (scoreTime < 0.4f)
            {
                scoreTime += Time.deltaTime;
                scoreTar.transform.localPosition = Vector3.Lerp(new Vector3(500f, -200f, 0), new Vector3(0, 0f, 0), (scoreTime - 0.2f) / 0.1f);
                scoreTar.transform.localScale = Vector3.Lerp(new Vector3(0, 0, 0), new Vector3(1f, 1f, 1f), (scoreTime - 0.2f) / 0.1f);
            }
            else
            {
                scoreTar.transform.localPosition = Vector3.Lerp(new Vector3(300f, -200f, 0), new Vector3(0, 0f, 0), (scoreTime - 0.2f) / 0.1f);
                scoreTar.transform.localScale = Vector3.Lerp(new Vector3(0, 0, 0), new Vector3(1f, 1f, 1f), (scoreTime - 0.2f) / 0.1f);
                bScore = false;
                scoreTime = 0.4f;
                bShake = true;
            }
        }
        // Runs once: a 1 s shake, then the screenshot after 1 s and the state jump after 1.3 s,
        // both counted from this frame.
        if (bShake)
        {
            iTween.ShakePosition(shakeTar, new Vector3(0.03f, 0.03f, 0f), 1f);
           
            bShake = false;
          
            StartCoroutine("SceenShotStart");
            StartCoroutine("JumpState");
        }
    }
    IEnumerator SceenShotStart()
    {
        yield return new WaitForSeconds(1f);
        // Takes the screenshot once the shake has ended, passing an empty string.
        BillListener.Instance.ScreenBytes(string.Empty);
    }


    IEnumerator JumpState()
    {
        yield return new WaitForSeconds(1.3f);
        // Random.Range(0, 10) returns 0 to 9, so 7, 8 or 9 (30%) lead to the push check and the
        // rest go straight to WIN_MILITYUP.
        if (Random.Range(0, 10) >= 7) {
            winState = WinState.WIN_PUSH;
        }
        else 
            //轉換為MilitaryUp
            winState = WinState.WIN_MILITYUP;
    }
}
