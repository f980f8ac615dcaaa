/*
 * Shows TowerControl's combo count as digit sprites. The display fades in whenever the count is at
 * least 5 and higher than the last shown value, and fades out about two seconds after the last
 * increase. When the count equals a milestone, it also shows a title, adds that milestone's gold
 * and shows the amount as digits. A coroutine hides these items two seconds later. Update drives
 * everything through UPDoubleHitShow, and the digit and title methods run only when the count
 * increases.
 */
using UnityEngine;
using System.Collections;

public class DoubleHit : MonoBehaviour
{
    public GameObject DoubleHitValue;
    public UIAtlas at;
    public GameObject HitTitle;

    //连击称号的金币掉落数字显示图片组
    public GameObject[] TitleGold;

    // Use this for initialization
    void Start ()
    {
	}

    /// <summary>
    /// Reset to 0 while TowerControl.is_doublehit is false, so a new combo triggers the display
    /// again from 5.
    /// </summary>
    private int hitnumber = 0; //hitnumber来存储累计连击
    /// <summary>
    /// Indexed by one decimal digit, 0 to 9.
    /// </summary>
    private string[] hitvalue = new string[]
    { //连击的数字图片名字
      "numb_lj0", "numb_lj1", "numb_lj2",
      "numb_lj3", "numb_lj4", "numb_lj5",
      "numb_lj6", "numb_lj7", "numb_lj8",
      "numb_lj9"
    };

    private string[] str_title = new string[] //连击累计的杀敌称号名字
    {
        "暗杀者","狩猎者","屠杀者","屠戮者","虐杀者","终结者","超度者"
    };
    private float showtime = 2f;//连击累计时显示连击图标动画的时间参数

    /// <summary>
    /// enemynum, str_title and goldnum are parallel by index, with 7 entries each; for example,
    /// milestone 50 pays 100 gold.
    /// </summary>
    private byte[] enemynum = new byte[]{10,20,30,40,50,100,200}; //连击累计所达到的敌人数阶段
    //STAR连击数对应的金币掉落
    private short[] goldnum = new short[]{10,20,30,50,100,150,300};

    // Update is called once per frame
    void Update ()
    {
        UPDoubleHitShow();
	}

    //更新连击显示的数字
    private void UpDoubleHitValue(int num)//在一个父物体下面创建多个连击数字图片
    {
        //先清空物体
        foreach (Transform tran in DoubleHitValue.transform)
        {
            Destroy(tran.gameObject);
        }

        //创建新的数字
        System.Collections.ArrayList digits = new System.Collections.ArrayList();
        while (true)
        {
            // The digits are collected least significant first; for example, 123 yields 3, 2, 1.
            // The loop always runs once, so 0 yields a single digit.
            int digit = num % 10;//一次取出10的余数，
            digits.Add(digit);
            num = num / 10;//一次除以10除去余数
            if (num == 0) break;//这个数已经为除数的最大且不能除尽，就一定终止.
        }

        // Walking backwards places the most significant digit at x 0 and each following digit 15
        // units further right. For 123, the sprites 1, 2 and 3 sit at 0, 15 and 30.
        for (int i = digits.Count - 1; i >= 0; i--)
        {
            UISprite poplab = NGUITools.AddSprite(DoubleHitValue, at, hitvalue[(int)digits[i]]);
            poplab.MakePixelPerfect();//泡泡对象的高度和宽带设置为原始图片的大小
            poplab.name = "value" + (digits.Count - i - 1);//泡泡对象的名称

            //泡泡字的位置
            poplab.transform.localPosition = new Vector3((digits.Count - i - 1) * 15, 0, 0);
            poplab.depth = 17;
        }
    }

    //更新连击画面
    private void UPDoubleHitShow()
    {
        //连击计数达到5击为开始
        if (TowerControl.is_doublehit)
        {
            if (TowerControl.num_doublehit >= 5 && TowerControl.num_doublehit > hitnumber)
            {
                showtime = 2f;
                //连杀图片的淡入淡出显示 参数（1从1到0，2到1，输出alpha）
                foreach (Transform child in transform)
                {
                    TweenAlpha.Begin(child.gameObject, 0f, 1f);
                }
                foreach (Transform digit in DoubleHitValue.transform)
                {
                    TweenAlpha.Begin(digit.gameObject, 0f, 1f);
                }
                UpDoubleHitValue(TowerControl.num_doublehit);
                UpHitTitle();
                hitnumber = TowerControl.num_doublehit; //当击中的数量大于5，连击显示就从counter的数字开始了
            }
        }
        else
        {
            hitnumber = 0;
        }

        // showtime counts down from 2. The first frame it is no longer positive but still above
        // -9, it is clamped to exactly 0, which fires the fade-out once. After that, -10 keeps it
        // idle until the next increase sets it back to 2.
        if (showtime > 0)
        {
            showtime -= Time.deltaTime;
        }
        else if (showtime > -9f)
        {
            showtime = 0;
        }
        if (showtime == 0)
        {
            foreach(Transform child in transform)
            {
                TweenAlpha.Begin(child.gameObject, 1f, 0f);
            }
            foreach(Transform digit in DoubleHitValue.transform)
            {
                TweenAlpha.Begin(digit.gameObject, 1f, 0f);
            }
            showtime = -10f;
        }
    }

    /// <summary>
    /// 更新连击称号
    /// </summary>
    private void UpHitTitle()
    {
        // Only a count exactly equal to a milestone triggers a title and reward.
        for (int i = 0; i < enemynum.Length;i++)
        {
            if (TowerControl.num_doublehit == enemynum[i])
            {
                //称号
                HitTitle.transform.GetChild(1).gameObject.SetActive(true);
                TweenAlpha.Begin(HitTitle.transform.GetChild(1).gameObject, 0f, 1f);

                HitTitle.transform.GetChild(0).gameObject.SetActive(true);
                // Child 0 of HitTitle must carry a UILabel, and child 1 is faded in beside it.
                HitTitle.transform.GetChild(0).GetComponent<UILabel>().text = "僵尸" + str_title[i];
                TweenAlpha.Begin(HitTitle.transform.GetChild(0).gameObject, 0f, 1f);
                StartCoroutine(SetAlpha(HitTitle.transform.GetChild(0).gameObject));
                StartCoroutine(SetAlpha(HitTitle.transform.GetChild(1).gameObject));

                //增加金币
                
                GameData.SetInt("gold", GameData.GetInt("gold") + goldnum[i]);

                //显示掉落金币
                TitleGold[0].SetActive(true);
                TweenAlpha.Begin(TitleGold[0], 0f, 1f);
                StartCoroutine(SetAlpha(TitleGold[0]));

                // Three-digit rewards fill TitleGold 1 to 3 with hundreds, tens and ones; for
                // example, 150 gives 1, 5, 0. Two-digit rewards fill slots 1 and 2; for example,
                // 50 gives 5, 0.
                if (goldnum[i] >= 100)
                {
                    TitleGold[1].GetComponent<UISprite>().spriteName = ShowAddGold.Instance.NumName[goldnum[i] / 100];
                    TitleGold[2].GetComponent<UISprite>().spriteName = ShowAddGold.Instance.NumName[goldnum[i] % 100 / 10];
                    TitleGold[3].GetComponent<UISprite>().spriteName = ShowAddGold.Instance.NumName[goldnum[i] % 10];
                }
                else
                {
                    TitleGold[1].GetComponent<UISprite>().spriteName = ShowAddGold.Instance.NumName[goldnum[i] / 10];
                    TitleGold[2].GetComponent<UISprite>().spriteName = ShowAddGold.Instance.NumName[goldnum[i] % 10];
                }
                // All three digit slots are shown and scheduled to hide, and slot 3 is switched
                // off again below for amounts under 100.
                for(int c = 1; c < 4; c++)
                {
                    TitleGold[c].SetActive(true);
                    TweenAlpha.Begin(TitleGold[c], 0f, 1f);
                    StartCoroutine(SetAlpha(TitleGold[c]));
                }
                if(goldnum[i] < 100)
                {
                    TitleGold[3].SetActive(false);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Deactivates the object after two seconds of scaled game time.
    /// </summary>
    IEnumerator SetAlpha(GameObject ob)
    {
        yield return new WaitForSeconds(2);
        ob.SetActive(false);
    }
}
