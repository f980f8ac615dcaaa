/*
 * Tracks the defended wall's health for the level and drives the on-screen feedback for damage.
 * Awake loads max health and the reflection bonus from saved data. Each incoming attack goes
 * through DefenseHit, which applies dodge, invincibility, damage and reflection. Update then
 * switches the blood overlay and heartbeat sound from the resulting health.
 */
using UnityEngine;

public class Defense : MonoBehaviour {
    public static Defense instanse;

    public GameObject blood;

    public static int upReflected { get; set; }

    /// <summary>
    /// Static, so every Defense instance shares one health value.
    /// </summary>
    private static int mainHealth;

    public float invincibleTime { get; set; }

    public int health {
        get { return mainHealth; }
        set { mainHealth = Mathf.Clamp(value, 0, healthMax); }
    }

    public int healthMax { get; set; }

    void Awake()
    {
        invincibleTime = 0.0f;
        instanse = this;

        // Integer division picks the fence prefab in steps of 20: a stored value of 45 gives
        // (45-1)/20 = 2, loading fence2, and 0 to 20 give fence0.
        int fenceIndex = (GameData.GetInt("Health") - 1) / 20;
        GameObject prefab = Resources.Load("Prefabs_Function/fence" + fenceIndex.ToString()) as GameObject;
        GameObject fence = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation) as GameObject;
        healthMax = GameData.GetInt("health");
        upReflected = GameData.GetInt("refelect_damage");
        // healthMax must be set first, because the health setter clamps to it and would otherwise
        // store 0.
        health = healthMax;
    }

    bool isLowBlood;
    float hiteffect_time;
    AudioClip clip;

	// Use this for initialization
	void Start () {
        clip = Resources.Load("Audio/Sound/heartBeat") as AudioClip;
    }

    // Update is called once per frame
    void Update() {
        if (TotalManager.GAMESTATE == GameState.Guide || TotalManager.GAMESTATE == GameState.RUN)
        {
            // Low health means at most 31% of the maximum, e.g. 310 or less for 1000. Clearing the
            // hit timer keeps the overlay steady instead of flashing.
            if (health <= healthMax * 0.31f)
            {
                isLowBlood = true;
                hiteffect_time = 0.0f;
                
            }
            else
            {
                isLowBlood = false;
            }
        }
        else {
            isLowBlood = false;
        }

        if (hiteffect_time > 0.0f) {
            blood.SetActive(true);
            hiteffect_time -= Time.deltaTime;
        }
        else {
            hiteffect_time = 0.0f;
            blood.SetActive(isLowBlood);
        }

        // The IsInvoking check keeps one repeating heartbeat, once per clip length, instead of
        // stacking a new one each frame.
        if (isLowBlood && !IsInvoking("PlayHeartBeat"))
        {
            InvokeRepeating("PlayHeartBeat", 0.0f, clip.length);
        }
        else if (!isLowBlood)
        {
            CancelInvoke("PlayHeartBeat");
        }

        invincibleTime -= Time.deltaTime;
	}

    public int DefenseHit(int _damage)
    {
        int reflected = 0;
        float missCoefficient = UnityEngine.Random.Range(0.0f, 1.0f);
        //天赋:闪避率
        if (missCoefficient <= GameData.GetFloat("dodge_rate"))
        {
            Debug.Log("Miss!!");
            
        }
        else {
            NGUITools.PlaySound(Resources.Load("Audio/Sound/attackWall") as AudioClip);
            if (invincibleTime <= 0.0f)
            {
                health -= _damage;
                
                if (health < 0)
                {
                    health = 0;
                }

                if (!isLowBlood) {
                    hiteffect_time = 0.5f;
                }
            }
            // Reflection is rolled separately and still applies while invincible; 50 damage with
            // upReflected 10 returns 60, and a dodge returns 0.
            missCoefficient = UnityEngine.Random.RandomRange(0.0f, 1.0f);

            if (missCoefficient <= GameData.GetFloat("refelect_rate"))
            {
                reflected = _damage + upReflected;
            }
            
        }
        return reflected;
    }

    void PlayHeartBeat() {
        NGUITools.PlaySound(clip);
    }
}
