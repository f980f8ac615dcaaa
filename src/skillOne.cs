/*
 * Runs a skill cooldown on a repeating 0.01 s tick that advances only while TotalManager.GAMESTATE
 * is RUN. The power sprite drains from 1 while a seconds label counts down in step. An empty
 * sprite sets the static isValue, which lets OnPressed fire the skill through TotalManager, and
 * the following OnRelease refills the sprite to start again.
 */
using UnityEngine;

public class skillOne : MonoBehaviour
{
    public GameObject Power;
    public GameObject background;

    public UILabel fireskill_timer;
    public GameObject firestime_obj;

    public float k;
    public float k1;

    public float skilltime_;
    public static bool isValue;

    public static int num_1;

    private int count_;
    private float curr_k;
    private float point_1;

    private bool CheckSkill;

    private UISprite uisprite_power;
    private UISprite uisprite_name;

    void Start()
    {
        curr_k = 1.0f;
        // Cooldown length in seconds: a stored qiuck_equip of 5 gives 20, so the fill drops 0.0005
        // per tick and empties after 2000 ticks, as k1 does.
        k = 25 - GameData.GetFloat("qiuck_equip");
        k1 = 25 - GameData.GetFloat("qiuck_equip");
        skilltime_ = 25 - GameData.GetFloat("qiuck_equip");
        point_1 = 0;
        isValue = false;

        num_1 = 0;

        count_ = 0;
        uisprite_power = Power.GetComponent<UISprite>();
        uisprite_power.fillAmount = 1.0f;
        uisprite_name = transform.GetChild(0).GetComponent<UISprite>();


        InvokeRepeating("OneCDShow",
                         0.0f,
                         0.01f);
    }

    void OneCDShow()
    {
        if (TotalManager.GAMESTATE == GameState.RUN)
        {
            // Cuts both counters by the same share: with k of 20 and Buffer6 of 0.25, the fill
            // loses 0.25 and the label 5 seconds, again each tick until the
            // SkillManager.skillname[2] int is 0.
            if (BufferBattle.is_OpenBuffer && GameData.GetFloat("Buffer6") > 0)
            {
                curr_k -= GameData.GetFloat("Buffer6");
                k1 -= (k * GameData.GetFloat("Buffer6"));
                if (GameData.GetInt(SkillManager.skillname[2]) == 0)
                {
                    BufferBattle.is_OpenBuffer = false;
                    GameData.SetFloat("Buffer6", 0);
                }
            }

            if (uisprite_power.fillAmount > 0)
            {
                point_1 -= Time.deltaTime;

                if (FireBoom.fireCount == 0)
                {
                    curr_k -= 0.01f / k;
                    uisprite_power.fillAmount = curr_k;

                    if (count_ >= 1)
                    {
                        firestime_obj.SetActive(true);
                        if (k1 > 0.01f)
                        {
                            k1 -= 0.01f;
                            fireskill_timer.text = k1.ToString("F1");
                        }
                        else
                        {
                            k1 = skilltime_;
                            firestime_obj.SetActive(false);
                        }
                    }
                }
            }

            // curr_k can go below zero, so the fill is clamped here; isValue stays true until a
            // release.
            if (uisprite_power.fillAmount <= 0)
            {
                firestime_obj.SetActive(false);
                uisprite_power.fillAmount = 0;
                isValue = true;
            }

            // The first countdown after start runs here once; afterwards count_ is 1 and the drain
            // branch above drives the label.
            if (count_ < 1)
            {
                if (k1 > 0)
                {
                    k1 -= 0.01f;
                    fireskill_timer.text = k1.ToString("F1");
                }
                else
                {
                    count_++;
                    k1 = skilltime_;
                    firestime_obj.SetActive(false);

                }

            }
        }
    }

    void OnPressed()
    {
        if (skillOne.isValue == true)
        {
            CheckSkill = true;
            TotalManager.ReleaseSkill(gameObject.transform.parent.name);
        }
    }

    void OnRelease()
    {
        // Only the instance whose press found isValue true resets, and clearing the static flag
        // disarms every skillOne.
        if (CheckSkill)
        {
            uisprite_power.fillAmount = 1;
            CheckSkill = false;
            isValue = false;
            point_1 = 0;
            curr_k = 1.0f;
        }
    }

}
