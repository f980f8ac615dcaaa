/*
 * Runs the player turret. Awake loads the selected weapon's stats and stored upgrades. Update
 * turns gun and base toward a clicked ground or zombie point and calls Fire while the mouse is
 * held. Fire spawns a muzzle effect and a bullet with its damage, direction and status rolls.
 * CanFire checks gold before each attempt, and CalculateTime deducts costPreBullet per costTime of
 * firing. Static fields share combo, freeze and barrel-rotation state with other scripts.
 * Releasing the button ends the combo, finishes any partial burst and settles the cost once.
 */
using UnityEngine;

public class TowerControl : MonoBehaviour
{
    private Ray ray;
    private RaycastHit hit;
    /// <summary>
    /// Countdown to the next shot: Fire shoots only at 0 or below and then resets it to
    /// fireInterval.
    /// </summary>
    private float fireTime;
    /// <summary>
    /// Position inside the current burst, kept between 0 and needBulletCount - 1.
    /// </summary>
    private int bulletCount;
    /// <summary>
    /// Firing time accumulated toward the next per-burst charge.
    /// </summary>
    private float costTimeCal;
    /// <summary>
    /// True while the button is held over a valid target; clearing it on release makes
    /// CalculateTime charge once.
    /// </summary>
    private bool isCost;

    private int weaponID;
    private float speed;//子弹速度

    public Transform gun;
    private Transform gunUp;
    public Transform bottom;
    public Transform bulletPos;
    public Transform bulletPos1;
    public Transform bulletPos2;
    /// <summary>
    /// Toggles between the two muzzles for weapons 3 and 14.
    /// </summary>
    bool bM32 = false;
    public int damage;//最终伤害值：武器基本伤害，被动技能 和 主动攻击(炸弹，暴击，冰冻，眩晕，击退)
    public string bulletName;
    public float fireInterval;//武器开火频率(频率越高间隔越短)
    public float dizzyProbability;//眩晕概率
    public float critProbability;//暴击概率
    public float strikeProbability;//击退概率
    public weaponVariety weaponVar;
    public int needBulletCount = 10;
    public int costPreBullet;
    public float costTime;

    /// <summary>
    /// Read from stored "efficiency" and subtracted, as an int, from the weapon's FireMoney.
    /// </summary>
    public float upgrade_FireMoney;//武器水晶消耗减值
    /// <summary>
    /// A fraction of the base interval; for example, FireTime 0.5 with 0.2 gives fireInterval 0.4.
    /// </summary>
    public float upgrade_firetime;//武器冷却时间减值

    public GameObject g_Bullet;

    //每种武器攻击的动画
    string[] aniName1 = {"Playing", "AniUZI02", "AniM8070P", "AniRPGD02", "", "AniDJ02", "AniAK4702", "LTP_Ani", "", "AniRPG01", "AniDB01", "", "", "", "AniM32X302", "AniGAK4702"};
    string[] aniName2 = { "End", "AniUZI03", "", "AniRPGD03", "", "AniDJ03", "AniAK4703", "", "", "", "", "", "", "", "AniM32X301", "AniGAK4703"};

    //碰撞层指定
    public LayerMask detecLayer;

    /// <summary>
    /// Static so other scripts can read them. is_doublehit is true while the button is held. On
    /// release, num_doublehit is reset to 0 after its peak is kept in Max_doublehhit.
    /// </summary>
    public static bool is_doublehit = false;
    public static int num_doublehit = 0;
    public static int Max_doublehhit = 0;
    public static int Max_LuckyEnemy = 0;

    //触屏偏移量，影响抖动系数（越小抖动幅度越小）
    float offset = 0.05f;

    /// <summary>
    /// While set, Update counts frozenTime down and blocks all firing; ResetFrozen starts it.
    /// </summary>
    public static bool isFrozen = false;//冰冻状态
    public static float frozenTime = 3.0f;//非BOSS关卡设置时间
    public static float maxFrozenTime = 3.0f;//非BOSS关卡设置时间

    private float Pro;
    private BaseBullet bulletAttrubutes;

    public static bool bBarrelRot = false;
    public Material[] UMPMat;

    private GameObject fireStartEff;
    private GameObject fireStartEff1;
    private GameObject fireStartEff2;
    private GameObject fireEffectPrefab;//用以播放武器开火特效
    private GameObject temp1;
    private GameObject temp2;

    void Awake()
    {
        // gun must have a child named "paosheng"; it provides the animations and the rotation used
        // for muzzle effects.
        gunUp = gun.transform.FindChild("paosheng").transform;

        bBarrelRot = false;
        weaponID = TotalManager.weaponIndex;
        /*平衡性修改 增加武器效率和射速  start*/
        upgrade_FireMoney = GameData.GetFloat("efficiency");
        upgrade_firetime = GameData.GetFloat("fire_speed");
        //尽管在构建时，攻击模式、聚能消耗和间隔时间是设定值，但可以在子类和属性面板中指定大小
        damage = ReaderResourcesData.weapondata[weaponID].ATK;
        // For example, FireTime 1.0 with fire_speed 0.25 gives a 0.75-second interval.
        fireInterval = ReaderResourcesData.weapondata[weaponID].FireTime - upgrade_firetime * ReaderResourcesData.weapondata[weaponID].FireTime;

        critProbability = ReaderResourcesData.weapondata[weaponID].SkillCrit;
        dizzyProbability = ReaderResourcesData.weapondata[weaponID].SkillESk;
        strikeProbability = ReaderResourcesData.weapondata[weaponID].SkillPrerce;//0.3表示30%概率

        // The upgrade is truncated to an int before subtracting; for example, FireMoney 10 with
        // efficiency 2.7 costs 8.
        costPreBullet = ReaderResourcesData.weapondata[weaponID].FireMoney - (int)upgrade_FireMoney;
        needBulletCount = ReaderResourcesData.weapondata[weaponID].BulletNum;
        speed = ReaderResourcesData.weapondata[weaponID].Speed;
        weaponVar = (weaponVariety)ReaderResourcesData.weapondata[weaponID].WeaponType;
        fireTime = 0;

        // RANGE and NONE weapons force single-shot bursts. Other types keep BulletNum, which is
        // raised to at least 1 below so that the burst modulo never divides by zero.
        if(weaponVar == weaponVariety.RANGE || weaponVar == weaponVariety.NONE)//瞬射和霰弹,实际每次发射一个
        {
            needBulletCount = 1;
        }
        //消耗
        if(needBulletCount < 1)
        {
            needBulletCount = 1;
        }
        // Starting at the last position means no burst is pending. With a burst of 3: it starts at
        // 2, one held shot makes it 0, and after release Update fires at 0 and 1 and stops at 2,
        // so three shots are fired in all.
        bulletCount = needBulletCount - 1;
        // One charge per burst duration; for example, 0.4 s × 3 = 1.2 s.
        costTime = fireInterval * needBulletCount;

        //让枪的初始朝向指向圆心
        gun.LookAt(Vector3.zero);
        // Only the yaw from LookAt is kept, so the gun turns horizontally toward the origin.
        Vector3 temp = gun.eulerAngles;
        temp.x = 0;
        temp.z = 0;
        gun.localEulerAngles = temp;
    }

    // Use this for initialization
    void Start()
    {
        // Overwrites the inspector value with the scene object named "bottom".
        bottom = GameObject.Find("bottom").transform;
        //让底座的初始朝向指向圆心
        bottom.transform.LookAt(Vector3.zero);
        Vector3 tempbo = bottom.transform.eulerAngles;
        // The base's yaw is turned an extra 180° after LookAt, and its pitch and roll are cleared.
        tempbo.y += 180f;
        tempbo.x = 0;
        tempbo.z = 0;
        bottom.transform.localEulerAngles = tempbo;
    }

    // Update is called once per frame
    void Update()
    {
        if (isFrozen)
        {
            // The freeze timer runs in every game state, not only during RUN.
            frozenTime -= Time.deltaTime;
            if (frozenTime <= 0)
            {
                isFrozen = false;
            }
        }

        // A stored NewbieGuide value of 6 turns firing back on.
        if(!TotalManager.isCanFire && GameData.GetInt("NewbieGuide") == 6)
        {
            TotalManager.isCanFire = true;
        }
        #region  检测鼠标按下射击--增加武器效率和射速

        //按下鼠标射击，游戏状态为RUN状态、冰冻解除，可以射击
        if (TotalManager.GAMESTATE == GameState.RUN && TotalManager.skillName == string.Empty && !isFrozen && TotalManager.isCanFire)
        {
            //端午节双倍武器冷却时间
            if(GameData.GetFloat("Buffer2") > 1)
            {
                // A Buffer2 above 1 speeds up the cooldown; for example, 2 makes a 0.4-second
                // interval pass in 0.2 seconds.
                fireTime -= Time.deltaTime * GameData.GetFloat("Buffer2");
            }
            else
            {
                fireTime -= Time.deltaTime;
            }

            //按住鼠标持续射击
            if (Input.GetMouseButton(0))
            {
                is_doublehit = true;

                //判断点击位置不是按钮点击位置
                if (Input.mousePosition.y >= 165 * Screen.height / 1280)
                {
                    ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray, out hit, 1000, detecLayer.value))
                    {
                        //如果是点击地板或者点击僵尸
                        if (hit.collider.tag == "Ground" || hit.collider.gameObject.tag == "Zombie")
                        {
                            // Other scripts read bBarrelRot to know that the barrel is tracking.
                            bBarrelRot = true;//枪支可以旋转的标志，实现枪支跟踪旋转
                            //枪支、炮台和底座都CUI方向击中的位置的方向
                            gun.LookAt(hit.point);
                            Vector3 temp = gun.eulerAngles;
                            temp.x = 0;
                            temp.z = 0;
                            gun.localEulerAngles = temp;

                            bottom.LookAt(hit.point);
                            Vector3 tempbo = bottom.eulerAngles;
                            tempbo.y += 180;
                            tempbo.x = 0;
                            tempbo.z = 0;
                            bottom.localEulerAngles = tempbo;

                            //让开火特效跟随子弹发射口旋转
                            if (fireStartEff != null)
                            {
                                fireStartEff.transform.position = bulletPos.position;
                                fireStartEff.transform.rotation = gunUp.rotation;
                            }
                            if (weaponID == 10 && fireStartEff1 != null && fireStartEff2 != null)
                            {
                                fireStartEff1.transform.position = bulletPos1.position;
                                fireStartEff1.transform.rotation = gunUp.rotation;
                                fireStartEff2.transform.position = bulletPos2.position;
                                fireStartEff2.transform.rotation = gunUp.rotation;
                            }

                            isCost = true;//调用cost开始计算炮弹和钻石的费用
                            // CanFire runs every held frame, even while the cooldown makes Fire do
                            // nothing. So cost time accumulates only while gold covers one shot.
                            if (CanFire())
                            {
                                Fire();//射击
                                CalculateTime();//调用cost开始计算炮弹和钻石的费用
                            }
                        }
                    }
                }
            }
            else
            {
                //枪的状态（以暂停旋转枪炮）
                bBarrelRot = false;
                is_doublehit = false;
                if (Max_doublehhit < num_doublehit)
                {
                    Max_doublehhit = num_doublehit;
                }
                num_doublehit = 0;

                //连续射击
                if (bulletCount % needBulletCount < needBulletCount - 1)
                {
                    if (CanFire())
                    {
                        Fire();//射击
                    }
                }

                //连续射击结束
                if (isCost)
                {
                    isCost = false;
                    if (CanFire())
                    {
                        CalculateTime();
                    }
                }
            }
        }
        #endregion
    }

    public void Fire()
    {
        if (fireTime <= 0)
        {
            //发射点更新
            if (weaponID == 14 || weaponID == 3)
            {
                if (!bM32)
                {
                    bulletPos = bulletPos1;
                    bM32 = true;
                }
                else
                {
                    bulletPos = bulletPos2;
                    bM32 = false;
                }
            }

            //开枪时枪械播放动画
            if(weaponID < 4 || weaponID == 5 || weaponID == 6 || weaponID == 7 || weaponID == 9 || weaponID == 10 || weaponID == 14 || weaponID == 15)
            {
                // Burst shots fired after release play no animation, because the button check
                // fails.
                if (Input.GetMouseButton(0) && aniName1[weaponID] != string.Empty)
                {
                    gunUp.animation[aniName1[weaponID]].speed = 1.0f;//播放速率
                    gunUp.animation.Play(aniName1[weaponID]);
                }
            }

            //开火音效
            float volume = TotalManager.ShotAudioName[weaponID].Contains("weaponContinue") ? 0.5f : 1.0f;
            Debug.Log(volume);
            NGUITools.PlaySound(Resources.Load("Audio/Sound/" + TotalManager.ShotAudioName[weaponID]) as AudioClip, volume);

            //在发射点播放子弹出膛后的特效
            fireEffectPrefab = Resources.Load("Prefabs_Effect/Effect_Bullet/" + TotalManager.ShotEffectName[weaponID]) as GameObject;
            if (fireEffectPrefab == null)
            {
                Debug.Log("the effect is empty");
            }
            else
            {
                fireStartEff = Instantiate(fireEffectPrefab, bulletPos.position, gunUp.rotation)as GameObject;
                // Weapon 10 adds two half-size copies of the effect that live for 0.15 seconds;
                // Update moves them to bulletPos1 and bulletPos2.
                if(weaponID == 10)//双管大炮
                {
                    fireStartEff1 = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + TotalManager.ShotEffectName[weaponID]),
                        bulletPos.position, gunUp.rotation) as GameObject;
                    fireStartEff2 = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + TotalManager.ShotEffectName[weaponID]),
                        bulletPos.position, gunUp.rotation) as GameObject;

                    fireStartEff1.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    fireStartEff2.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

                    Destroy(fireStartEff1,0.15f);
                    Destroy(fireStartEff2,0.15f);
                }

                //设置开火特效
                switch (weaponVar)
                {
                        //点射
                    case weaponVariety.POINT:
                        if (weaponID == 11)//火焰喷射器
                        {
                            Destroy(fireStartEff, 1f);
                        }
                        else 
                        {
                            Destroy(fireStartEff, 0.2f);
                        }
                        break;

                        //连射
                    case weaponVariety.CONTINUE:
                        if (weaponID == 0)
                        {
                            Destroy(fireStartEff, 0.2f);
                        }
                        else
                        {
                            Destroy(fireStartEff, 0.1f);
                        }
                        break;

                        //范围攻击
                    case weaponVariety.RANGE:
                        Destroy(fireStartEff, 0.3f);
                        break;

                        //火箭炮，单发
                    case weaponVariety.RPG:
                        Destroy(fireStartEff, 0.4f);
                        break;
                }
            }
            // Advances the burst position with wraparound; for example, with a burst of 3,
            // position 2 becomes 0.
            bulletCount++;
            bulletCount %= needBulletCount;
            if (g_Bullet == null)
            {
                Debug.Log("the bullet is empty: please set a value for the g_Bllet.");
            }
            GameObject bullet = Instantiate(g_Bullet, bulletPos.position, bulletPos.rotation) as GameObject;
            bulletAttrubutes = bullet.GetComponent<BaseBullet>();
            //设置子弹伤害等属性
            bulletAttrubutes.weaponTypeIndex = (int)weaponVar;
            /*平衡性修改 武器伤害加成*/
            bulletAttrubutes.damage = (int)((damage *(1f + GameData.GetFloat("damege_up"))));
            if(GameData.GetFloat("Buffer1") > 1f)
            {
                bulletAttrubutes.damage = (int)(bulletAttrubutes.damage * GameData.GetFloat("Buffer1"));
            }

            if(bulletAttrubutes.weaponTypeIndex == (int)weaponVariety.CONTINUE)
                //触屏扰动，子弹方向随机偏移
            {
                bulletAttrubutes.moveDirection = bulletPos.forward + Random.Range(-offset, offset) * bulletPos.right;
            }
            else
            {
                bulletAttrubutes.moveDirection = bulletPos.forward;
            }

            // Clearing y keeps every bullet travelling flat, including the sideways jitter.
            bulletAttrubutes.moveDirection.y = 0f;
            bulletAttrubutes.speed = speed;
            bulletAttrubutes.weaponID = weaponID;

            //UMP子弹的爆炸效果
            if (weaponID == 0 || weaponID == 15)
            {
                // An int Random.Range excludes the upper bound, so UMPMat needs at least three
                // materials, indexed 0 to 2.
                bullet.transform.GetChild(0).renderer.material = UMPMat[Random.Range(0,3)];
            }
            //添加魔法属性
            EnchantingControl enchantingControl = GetComponent<EnchantingControl>();
            // When the turret has an EnchantingControl, each BulletCheck found under the bullet
            // gets a random enchantment.
            if (enchantingControl != null)
            {
                BulletCheck[] bulletChecks = bullet.GetComponentsInChildren<BulletCheck>();
                foreach (BulletCheck bulletCheck in bulletChecks)
                {
                    enchantingControl.RandomEnchanting(bulletCheck.gameObject);
                }
            }

            // Three independent rolls in the range 0 to 1. Dizzy adds stored stun_rate and crit
            // adds crit_rate, while strike uses only the weapon's value; for example, 0.3 means
            // about 30%.
            Pro = Random.Range(0f, 1f);
            if (Pro < dizzyProbability + GameData.GetFloat("stun_rate"))
            {
                bulletAttrubutes.isDizzy = true;
                bullet.GetComponent<BaseBullet>().isDizzy = true;
            }
            Pro = Random.Range(0f, 1f);
            if (Pro < strikeProbability)
            {
                bulletAttrubutes.isStrike = true;
            }
            Pro = Random.Range(0f, 1f);
            if (Pro < critProbability + GameData.GetFloat("crit_rate"))
            {
                bulletAttrubutes.isCrit = true;
            }
            //霰弹枪增加子弹
            if (weaponVar == weaponVariety.RANGE)
            {
                // RANGE bullets must carry a ShotGunBullet, which adds the extra pellets.
                bullet.GetComponent<ShotGunBullet>().SetChild();
            }
            //武器在它的冷却时间后获得开火几率
            fireTime = fireInterval;
            bullet = null;
            bulletAttrubutes = null;
        }
    }

    /*
     * 计算成本：炮弹
     */
    public void CalculateTime()
    {
        // Adds one frame of time on every call. While held, it charges costPreBullet whenever the
        // total reaches costTime, unless a buffer battle is open and Buffer5 is 0. For example,
        // with costTime 1.2 s at 60 fps, it charges about every 72 frames.
        costTimeCal += Time.deltaTime;
        if (isCost)
        {
            if (costTimeCal >= costTime)
            {
                costTimeCal = 0;

                if (costPreBullet > 0 && (!BufferBattle.is_OpenBuffer || GameData.GetFloat("Buffer5") != 0))
                {
                    GameData.SetInt("gold", GameData.GetInt("gold") - costPreBullet);
                    ShowNum.Instance.ShowGold(GameData.GetInt("gold"));
                    ShowAddGold.Instance.ShowSub(costPreBullet);
                }
            }
        }
        else
        {
            costTimeCal = 0;

            // The release charge ignores the buffer-battle exemption and applies whenever
            // costPreBullet is positive.
            if (costPreBullet > 0)
            {
                GameData.SetInt("gold", GameData.GetInt("gold") - costPreBullet);
                ShowNum.Instance.ShowGold(GameData.GetInt("gold"));
                ShowAddGold.Instance.ShowSub(costPreBullet);
            }
        }
    }

    public bool  CanFire()
    {
        // Compares gold only against one shot's cost; when gold is short, it opens fire hint 4 and
        // blocks the shot.
        if (GameData.GetInt("gold") >= costPreBullet)
        {
            return true;
        }
        else
        {
            Hint.hint.OpenFireHint(4);
            return false;
        }
    }

    //获取除基础攻击力意外的武器属性
    public float GetOtherAttributes(BuffAdditionType _buffType)
    {
        return BuffCalculate.GetBuffAttributes (_buffType);
    }

    //冰冻时间
    public static void ResetFrozen(float time)
    {
        // Ignored while Defense has invincibility time left. Otherwise it replaces, rather than
        // adds to, any remaining freeze time and plays the freeze sound.
        if(Defense.instanse.invincibleTime <= 0)
        {
            isFrozen = true;   
            frozenTime = time;
            maxFrozenTime = time;

            NGUITools.PlaySound(Resources.Load("Audio/Sound/frozenWeapon") as AudioClip);
        }
    }
}
