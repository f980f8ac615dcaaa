/*
 * Controls one stage button on a map's stage-select screen; small_level_ is its stage number
 * within the map stored as BigLevel. Start loads the map's six stage textures and reads saved
 * values under keys like BigLevel2SmallLevel3 to choose lock state, score badge and highlight.
 * Selection is shared through go_button_.choiceNum. A first click on an open stage selects it, and
 * a click while selected stores SmallLevel and loads the ShopMenu scene. Update drops this stage's
 * selection whenever choiceNum names another stage.
 */
using UnityEngine;
//该脚本每张地图的关卡
public class SmallLevel : MonoBehaviour {
    public int small_level_;
    /// <summary>
    /// True while this stage is the selected one; Update clears it when choiceNum moves elsewhere.
    /// </summary>
    public bool isClick;//判断某张地图的选关是否被点击
    public ChoiceSLevelGo go_button_;//判断关卡的选择
    int choiceNum;//用于区别选关界面是否滑动了（只要判断滑动了即可）
    public GameObject light;//点击选择时小关卡光圈的显示
    #region 关卡，积分贴图
    public Texture[] level;
    public Texture[] score;
    public GameObject LevelTexture;
    public GameObject ScoreTexture;
    public GameObject suo_;//开启锁
    public Transform background_;//塔楼的背景图
    public GameObject[] guang_obj;//每个小关卡四面的光晕
    public GameObject self_obj;//每个小关卡 自身的光晕
    public GameObject spriteOne_obj;//每个大关卡第一关的箭头显示
	public UISprite sprite_one;
	public GameObject LevelNum;//大关卡的数值
    #endregion
    public GameObject loading;
    Vector3 Pos;
    private string[] NumName = new string[] 
    { "numb_0", "numb_1", "numb_2", "numb_3", "numb_4", "numb_5", "numb_6", "numb_7", "numb_8", "numb_9" };
    #region 游戏数据
    /// <summary>
    /// Set in Start; its saved value picks a score badge for 1..7 and hides the badge for 0.
    /// </summary>
    string key_name = string.Empty;//小关卡的键
    int key_value = 0;//小关卡分数的键值
    /// <summary>
    /// Set to false for locked stages, and OnClick then does nothing.
    /// </summary>
    bool isEnter = true;//是否允许进入某个小关卡
    int bigLevel = 0;
    #endregion

    void Start()
    {
		// BigLevel indexes NumName, so it must be 0..9.
		sprite_one.spriteName=NumName[GameData.GetInt("BigLevel")];
        // Example: map 2, stage 3 gives the key BigLevel2SmallLevel3.
        key_name = "BigLevel" + GameData.GetInt("BigLevel") + "SmallLevel" + small_level_;
        key_value = GameData.GetInt(key_name);

        Pos = transform.position;
        initTexture();
    }


    /// <summary>
    /// 初始化纹理
    /// </summary>
    void initTexture()
    {
        for (int i = 0; i < 6; i++)
        {
            // The map number is appended after level0, so map 2 gives
            // Prefabs_ui/smalllevelPic/level02-1 up to level02-6.
            string path = "Prefabs_ui/smalllevelPic/level0" + GameData.GetInt("BigLevel").ToString() + "-" + (i + 1).ToString();
            level[i] = Resources.Load(path) as Texture;
        }

        //处理  锁，小关卡是否点击
        if (small_level_ == 1) 
        {
            LevelTexture.GetComponent<UITexture>().mainTexture = level[0];
            isEnter = true;
        }
        else
        {
            // The previous stage; its saved value decides whether this one is open.
            int LevelNumEnter = small_level_ - 1;

            string key_name1 = "BigLevel" + GameData.GetInt("BigLevel") + "SmallLevel" + LevelNumEnter;
            int key_value1 = GameData.GetInt(key_name1);
            // Locked only when neither this stage nor the previous one has a saved value.
            if (key_value == 0 && key_value1 == 0)//在小关卡1解锁的情况下
            {
                LevelNum.SetActive(false);
                suo_.SetActive(true);
                isEnter = false;
            }
            else
            {
                LevelNum.SetActive(true);
                suo_.SetActive(false);
                // LevelNumEnter equals small_level_-1, so this is the stage's own texture, just as
                // stage 1 uses level[0].
                LevelTexture.GetComponent<UITexture>().mainTexture = level[LevelNumEnter];
                isEnter = true;
            }
            // Hides the first-stage arrow once both this stage and the previous one have results.
            if (key_value != 0 && key_value1 != 0)
            {
                spriteOne_obj.SetActive(false);
            }
            #region 每张地图的第一关的选值：即解锁
            bigLevel = GameData.GetInt("BigLevel");
            int key_value2 = GameData.GetInt("BigLevel" + GameData.GetInt("BigLevel") + "SmallLevel1");
            // Shows the arrow again and selects stage 1 through choiceNum=1 when this map's
            // mapLock is 1 or stage 1 has no result; this branch runs only for stages other than
            // 1.
            if (GameData.GetInt("mapLock" + bigLevel.ToString()) == 1 || key_value2 == 0)
            {
                spriteOne_obj.SetActive(true);
                isClick = true;
                go_button_.choiceNum = 1;
            }
            #endregion

            //处理第一次解锁后的状态
            if (key_value == 0 && key_value1 != 0)
            {
                self_obj.SetActive(true);//第一次开启的值出现
                for (int i = 0; i < 6; i++)//箭头去掉
                {
                    guang_obj[i].SetActive(false);
                }

                if (isClick == false)
                {
                    isClick = true;
                    go_button_.choiceNum = small_level_;
                }
                else if (go_button_.choiceNum == small_level_)
                {
                    GameData.SetInt("SmallLevel", small_level_);
                    Application.LoadLevelAsync("ShopMenu");
                    if (loading != null)
                    {
                        loading.SetActive(true);
                    }
                }
            }
        }
        // Badges run in reverse: value 1 shows score[6] and value 7 shows score[0]; other values
        // leave the badge as set in the scene.
        switch (key_value)//引入的小关卡的积分：以贴图的形式
        {
            case 0:
                ScoreTexture.SetActive(false);
                break;
            case 1:
                ScoreTexture.SetActive(true);
                ScoreTexture.GetComponent<UITexture>().mainTexture = score[6];
                break;
            case 2:
                ScoreTexture.SetActive(true);
                ScoreTexture.GetComponent<UITexture>().mainTexture = score[5];
                break;
            case 3:
                ScoreTexture.SetActive(true);
                ScoreTexture.GetComponent<UITexture>().mainTexture = score[4];
                break;
            case 4:
                ScoreTexture.SetActive(true);
                ScoreTexture.GetComponent<UITexture>().mainTexture = score[3];
                break;
            case 5:
                ScoreTexture.SetActive(true);
                ScoreTexture.GetComponent<UITexture>().mainTexture = score[2];
                break;
            case 6:
                ScoreTexture.SetActive(true);
                ScoreTexture.GetComponent<UITexture>().mainTexture = score[1];
                break;
            case 7:
                ScoreTexture.SetActive(true);
                ScoreTexture.GetComponent<UITexture>().mainTexture = score[0];
                break;
        }
    }

    void Update()
    {
        // Checked every frame, so choosing another stage makes this stage's next click a select
        // rather than an enter.
        choiceNum = go_button_.choiceNum;
        if (small_level_ != choiceNum)//表示滑动了
        {
            isClick = false;
        }
    }

    /// <summary>
    /// 小关卡的点击事件
    /// </summary>
    void OnClick()
    {
        if (isEnter)//能够进入某个小关卡的情况：即在解锁的情况下
        {
            // Stage 1 enters directly while choiceNum is 1, without a select click.
            if (go_button_.choiceNum == 1 && small_level_ == 1)//表示首次进入游戏时
            {
                GameData.SetInt("SmallLevel", 1);
                Application.LoadLevelAsync("ShopMenu");
                loading.SetActive(true);
            }
            if (GameData.GetInt("mapLock" + bigLevel.ToString()) == 1 && small_level_ != go_button_.choiceNum)//地图第一关没有解开的情况下，其余地图均不能进入（但可点击显示）
            {
                isClick = false;
            }
            // A first click selects the stage: it shows this stage's glow, hides the six
            // surrounding glows and publishes the choice; a click while selected stores SmallLevel
            // and loads ShopMenu.
            if (isClick == false)
            {
                isClick = true;
                self_obj.SetActive(true);
                for (int i = 0; i < 6; i++)
                {
                    guang_obj[i].SetActive(false);
                }
                go_button_.choiceNum = small_level_;
            }
            else
            {
                GameData.SetInt("SmallLevel", small_level_);
                Application.LoadLevelAsync("ShopMenu");
                if (loading != null)
                {
                    loading.SetActive(true);
                }
            }
        }
    }
}
