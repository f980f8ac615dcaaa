/*
 * Shows the rank-up popup: levelUpActive recomputes the rank from the stored "militaryValue", logs
 * the rank, and for any rank above zero shows that rank's reward text, adds its diamonds, saves
 * the level and fills in the old and new icons and names. It then turns off the task tab and
 * button colliders so only the popup takes input. SureBtnClick turns them back on, refreshes the
 * progress bar and next-rank preview, hides the popup and shows the share panel. Both methods read
 * the same military instance, so levelUpActive must run before the button is pressed.
 */
using UnityEngine;
using Renlevia;

public class LevelUp : MonoBehaviour
{
    public GameObject decribeOb;
    UILabel decribeLabel;

    public GameObject[] militaryProgress;
    public GameObject militaryName, militaryIcon;

    public UILabel militaryName1;
    public UISprite militaryIcon1;

    public GameObject UpIcon1, UpIcon2;
    public UILabel UpName1, UpName2;

    public UILabel militaryInfo, militaryInfo2, militaryInfo3;

    public GameObject militaryInfo1; 

    public GameObject sureBtn;

    public BoxCollider dailyTask;
    public BoxCollider militaryTask;
    public  BoxCollider[] militaryBtn;
    public  BoxCollider[] dailyBtn;

    public GameObject progressFg;
    public GameObject progressFont;
    UISprite progressSprite;
    UILabel progressLabel;

    public GameObject share;

    /// <summary>
    /// Indexed by rank: entry level-1 describes the reward just earned, and entry level is shown in
    /// SureBtnClick as the preview of the next rank.
    /// </summary>
    public string[] funDecribe = new string[] 
    {
   "开启战中增益功能, 获得关卡奖励提升, 额外奖励 1 钻石",
   "获得关卡奖励提升, 额外奖励 2 钻石",
   "解锁武器附魔-毒弹, 开启战中增益-金币翻倍,额外奖励 3 钻石",
   "解锁武器附魔-火焰弹, 获得关卡奖励提升, 额外奖励 4 钻石",
   "开启战中增益-血量增加, 获得关卡奖励提升, 额外奖励 5 钻石",
   "解锁武器附魔-炼金弹, 获得关卡奖励提升, 额外奖励 6 钻石",
   "获得关卡奖励提升, 额外奖励7 钻石",
   "开启战中增益-子弹无消耗, 获得关卡奖励提升, 额外奖励8 钻石",
   "获得关卡奖励提升, 额外奖励9 钻石",
   "激活顶级附魔, 获得关卡奖励提升, 额外奖励10 钻石",
   "增强战中增益, 获得关卡奖励提升, 额外奖励 20 钻石"    
    };

    /// <summary>
    /// Runs in step with funDecribe, so the same index gives the diamonds credited: reaching level
    /// 3 reads index 2 and adds 3.
    /// </summary>
    int[] rewardDia = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 20};

    /// <summary>
    /// CalProgress in levelUpActive sets this instance's level and progress, and SureBtnClick reads
    /// the values it left.
    /// </summary>
    MilitaryBase military = new MilitaryBase();
    void Start()
    {
        UIEventListener.Get(sureBtn).onClick = SureBtnClick;
        decribeLabel = decribeOb.GetComponent<UILabel>();
        progressSprite = progressFg.GetComponent<UISprite>();
        progressLabel = progressFont.GetComponent<UILabel>();
    }

    public void levelUpActive()
    {
        //计算当前军衔等级进度
        military.CalProgress(GameData.GetInt("militaryValue"));
        BillListener.Instance.CallUmeng("Militaryrank_" + military.militaryLevel);
        if (military.militaryLevel > 0)
        {
            // Fetching the label again here means this method does not depend on Start having
            // cached it.
            decribeLabel = decribeOb.GetComponent<UILabel>();
            string decribeText = funDecribe[military.militaryLevel - 1];
            // Splits the text after 15 characters: a 20-character text becomes 15 characters, a
            // newline, then the last 5.
            if (decribeText.Length >= 15)
            {
                decribeLabel.text = decribeText.Substring(0, 15) + "\n" + decribeText.Substring(15, decribeText.Length - 15);
            }
            else
            {
                decribeLabel.text = decribeText;
            }

            // The reward is added to the stored total, and the new total is then passed to
            // Economy.
            GameData.SetInt("diamond", GameData.GetInt("diamond") + rewardDia[military.militaryLevel - 1]);
            Economy.UpDiamond(GameData.GetInt("diamond"));
            GameData.SetInt("MilitaryLevel", military.militaryLevel);

            UpIcon1.GetComponent<UISprite>().MakePixelPerfect();
            // UpIcon1 and UpName1 show the previous rank at index level-1, and UpIcon2 and UpName2
            // show the new rank at index level.
            UpIcon1.GetComponent<UISprite>().spriteName = military.militaryIconName[military.militaryLevel - 1];
            UpIcon2.GetComponent<UISprite>().MakePixelPerfect();
            UpIcon2.GetComponent<UISprite>().spriteName = military.militaryIconName[military.militaryLevel];
            UpName1.text = military.militaryName[military.militaryLevel - 1];
            UpName2.text = military.militaryName[military.militaryLevel];
        }

        // With these colliders off, taps on the task tabs and buttons behind the popup are ignored
        // until SureBtnClick re-enables them.
        dailyTask.enabled = false;
        militaryTask.enabled = false;

        for (int i = 0; i < militaryBtn.Length; i++)
        {
            militaryBtn[i].enabled = false;
        }
        for (int i = 0; i < dailyBtn.Length; i++)
        {
            dailyBtn[i].enabled = false;
        }
    }

    void SureBtnClick(GameObject ob)
    {
        dailyTask.enabled = true;
        militaryTask.enabled = true;

        for (int i = 0; i < militaryBtn.Length; i++)
        {
            militaryBtn[i].enabled = true;
        }
        for (int i = 0; i < dailyBtn.Length; i++)
        {
            dailyBtn[i].enabled = true;
        }

        progressSprite.fillAmount = military.levelProgress;
        progressLabel.text = GameData.GetInt("militaryValue") + "/" + military.militaryValueMax[military.militaryLevel + 1];
        militaryName.GetComponent<UILabel>().text = military.militaryName[military.militaryLevel];
        militaryIcon.GetComponent<UISprite>().MakePixelPerfect();
        militaryIcon.GetComponent<UISprite>().spriteName = military.militaryIconName[military.militaryLevel];

        // At MaxLevel there is no higher rank, so the preview repeats the current rank.
        if (military.militaryLevel == MilitaryBase.MaxLevel)
        {
            militaryName1.text = military.militaryName[military.militaryLevel];
            militaryIcon1.MakePixelPerfect();
            militaryIcon1.spriteName = military.militaryIconName[military.militaryLevel];
        }
        else
        {
            militaryName1.text = military.militaryName[military.militaryLevel + 1];
            militaryIcon1.MakePixelPerfect();
            militaryIcon1.spriteName = military.militaryIconName[military.militaryLevel + 1];
        }

        if (military.militaryLevel >= MilitaryBase.MaxLevel)
        {
            militaryInfo1.SetActive(false);
            militaryInfo.text = "军衔等级达到顶级";
            militaryInfo2.text = string.Empty;
            militaryInfo3.text = string.Empty;
        }
        else
        {
            militaryInfo1.SetActive(true);
            string text = funDecribe[military.militaryLevel];
            // Splits the next rank's text into parts of 12, 13 and the remainder: a 30-character
            // text gives characters 0–11, 12–24 and 25–29. Texts of 13 to 25 characters fill only
            // two labels.
            if (text.Length >= 26)
            {
                militaryInfo.text = text.Substring(0, 12);
                militaryInfo2.text = text.Substring(12, 13);
                militaryInfo3.text = text.Substring(25, text.Length - 25);
            }
            else if (text.Length >= 13)
            {
                militaryInfo2.text = text.Substring(12, text.Length - 12);
                militaryInfo.text = text.Substring(0, 12);
                militaryInfo3.text = string.Empty;
            }
            else
            {
                militaryInfo.text = text;
                militaryInfo2.text = string.Empty;
                militaryInfo3.text = string.Empty;
            }
        }

        this.gameObject.SetActive(false);
        // The share image type is taken from the rank: level 1 selects enum value 0.
        BillListener.Instance.bitmap_type = (BillListener.BitmapType)(military.militaryLevel - 1);
        share.SetActive(true);
    }
}
