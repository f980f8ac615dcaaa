/*
 * Drives enemy spawning for one level. Awake reads the level's wave timings, enemy stats and
 * fission rates from XML resources and preloads the object pool. Each frame, enemies whose time
 * has come are then spawned onto their paths. Spawned enemies go into the static enemyArray, which
 * Update also watches to decide when a wave is spent and when the level is won. A second wave
 * format, read by CreatWaveData, lists waves of enemy ids and spawns them through a repeating
 * CreateEnemy invoke. Side routines add reward enemies at most every three hours and show tips
 * when too many of one kind are alive.
 */
using UnityEngine;


using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System;

//公用方法管理生成怪物这一方法
public class ProduceEnemy : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before a level starts and after it
    /// ends.
    /// </summary>
    public static ProduceEnemy instance;

    /// <summary>
    /// Parent whose children are the possible end points; each spawn picks one child at random as
    /// the final point of its path.
    /// </summary>
    public Transform pathEnd;
    /// <summary>
    /// Spawn paths, each carrying a PathNode whose trans array is walked from first to last.
    /// CreateEnemy indexes this array from 1, while CreateNewEnemy indexes it from 0.
    /// </summary>
    public Transform[] PathTran;
    /// <summary>
    /// Waves still to play. The current wave is removed when its spawn lists run out, and an empty
    /// list with no live enemies ends the level.
    /// </summary>
    public static List<WaveData> waveData = new List<WaveData>();
    /// <summary>
    /// Stat rows, one per entry of zombie and in the same order, so EnemyData[k] belongs to
    /// zombie[k].
    /// </summary>
    public static List<List<float>> EnemyData = new List<List<float>>();

    /// <summary>
    /// Live enemies of this level, reward enemies included; the level is only won once this list is
    /// empty.
    /// </summary>
    public static List<BaseEnemy> enemyArray = new List<BaseEnemy>();
    public static List<SwordCurve> enemyWeapon = new List<SwordCurve>();

    /// <summary>
    /// Whole-percent weights, one per zombie entry, raised so they total 100 when the file's values
    /// add up to less.
    /// </summary>
    public static List<int> fissionRate = new List<int>();

    /// <summary>
    /// Wave being spawned; it is waveData[0] while it lasts, and its per-path lists shrink as
    /// enemies are spawned.
    /// </summary>
    public WaveData currentWave;
    protected int waveIndex;
    /// <summary>
    /// Number spawned in the current wave; reset to 0 when a new wave starts in Update.
    /// </summary>
    protected int currentWaveNum;
    /// <summary>
    /// Total enemies planned for the current wave, added up while the pool is prepared.
    /// </summary>
    protected int sumCurrentWaveNum;
    /// <summary>
    /// Spawn times in the wave file are compared against currentGameTime minus beginGameTime; both
    /// are reset to 0 in CreatNewWaveData.
    /// </summary>
    protected float beginGameTime;
    protected float currentGameTime;


    /// <summary>
    /// Time of the last reward spawn, saved in GameData under TimeString so later loads of this
    /// object continue from it.
    /// </summary>
    protected DateTime lastTime;

    /// <summary>
    /// Two reward prefabs; index 0 is spawned nine times in ten and index 1 otherwise.
    /// </summary>
    protected GameObject[] rewardZombie;

    public AssetBundle dieSoundAssets;

    /// <summary>
    /// Stats for the two reward prefabs, in the same column layout as EnemyData, taken from the
    /// 13th and 14th rows of the enemy data file.
    /// </summary>
    protected List<List<float>> rewardData = new List<List<float>>();

    protected bool isBoss;

    /// <summary>
    /// Kinds watched by CheckEnemyCount. Each name is 14 characters long, which is the prefix
    /// length that method compares.
    /// </summary>
    protected string[] zombieName =
        {"Z1_zombie_Z008","Z1_zombie_Z009","Z1_zombie_Z010","Z1_zombie_Z011","Z1_zombie_Z012",
        "Z1_zombie_Z013","Z1_zombie_Z014","Z1_zombie_Z015","Z1_zombie_Z016","Z1_zombie_Z017","Z1_zombie_Z018","Z1_zombie_Z019" };

    /// <summary>
    /// Parallel to zombieName: a tip is shown when more than this many of the matching kind are
    /// alive.
    /// </summary>
    protected int[] messageZombieCount =
        {3,1,3,3,3,1,1,1,1,1,1,1};

    /// <summary>
    /// Rebuilt from zero on each CheckEnemyCount call.
    /// </summary>
    protected int[] currentZombieCount;

    /// <summary>
    /// A queued call: its method is sent by name through SendMessage once Time.time reaches time.
    /// </summary>
    public class MainEvent
    {
        public float time;
        public object value;
        public string method;
    }

    /// <summary>
    /// Queue searched by CheckEvent, filled by AddMainEvent and drained by UpdateMainEvent.
    /// </summary>
    public List<MainEvent> mainMethod
    {
        get;
        set;
    }

    /// <summary>
    /// Prefabs used for spawning. Wave data, EnemyData and fissionRate all index into this array by
    /// position.
    /// </summary>
    public GameObject[] zombie
    {
        get;
        set;
    }

    void Awake()
    {
        // Seeds the stored time on first run so the reward timer has a starting point to parse.
        if (!GameData.HasKey("TimeString"))
        {
            GameData.SetString("TimeString", System.DateTime.Now.ToString());
        }

        lastTime = System.DateTime.Parse(GameData.GetString("TimeString"));

        rewardZombie = new GameObject[2];

        rewardZombie[0] = Resources.Load("Prefabs_Monster/Z1_zombie_Z013") as GameObject;
        rewardZombie[1] = Resources.Load("Prefabs_Monster/Z1_zombie_Z014") as GameObject;

        isBoss = false;

        // These counters are reset before the wave file is read, because reading it increments
        // zombieNumMax once per planned enemy.
        TotalManager.zombieDieCount = 0;
        TotalManager.zombieCoin = 0;
        TotalManager.zombieNumMax = 0;
        TotalManager.zombieNum = 0;

        enemyArray.Clear();

        instance = this;

        ManagerPool.Clear();


        if (AudioManager.Instance)
        {
        }

        // The stored level numbers select the XML resources and build the key passed to
        // BillListener below.
        int bigLevel = GameData.GetInt("BigLevel");
        int smallLevel = GameData.GetInt("SmallLevel");

        // Must run before the pool is filled, since it sets zombie and currentWave, which
        // ClearNewPoolAndCreatePool reads.
        CreatNewWaveData(bigLevel.ToString(), smallLevel.ToString());

        ClearNewPoolAndCreatePool(currentWave);

        // Loads the death-sound bundle in the background; dieSoundAssets stays null until that
        // finishes.
        StartCoroutine(this.LoadSoundSources());

        BillListener.Instance.CallUmeng("Level" + bigLevel.ToString() + "_" + smallLevel.ToString() + "_esay");
    }

    void Start()
    {
        // Plays the clip at BGM index 4 once, then calls ChangeNormalMusic when that clip's length
        // has passed.
        AudioManager.Instance.PlayBG(AudioManager.Instance.BGM[4]);
        Invoke("ChangeNormalMusic", AudioManager.Instance.BGM[4].length);
    }

    void OnDestroy()
    {
        // The static lists outlive this object, so clearing them here keeps one level's data out
        // of the next.
        enemyWeapon.Clear();

        waveData.Clear();
        EnemyData.Clear();
        enemyArray.Clear();
        fissionRate.Clear();

        instance = null;

        // The die-sound bundle is let go so the next level can load it again.
        if (dieSoundAssets != null)
            dieSoundAssets.Unload(false);

        // Frees assets that are no longer referenced once the level objects are gone.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Runs only in the RUN state. It spawns due enemies, and once every path's timing list is
    /// empty it retires the wave and either starts the next one or declares a win.
    /// </summary>
    public virtual void Update()
    {
        if (TotalManager.GAMESTATE == GameState.RUN)
        {
          
            bool isClearEnemy = true;

            //判断单波是否全部刷空

            CreateNewEnemy();

            // The wave counts as spent only when every path has no spawn times left; live enemies
            // do not matter for this check.
            for (int i = 0; i != currentWave.enemyTime.Count; ++i)
            {
                if (currentWave.enemyTime[i].Count != 0)
                {
                    isClearEnemy = false;
                }
            }

            if (isClearEnemy)
            {
                if (currentWave != null)
                {
                    // On later frames the wave is already gone, and List.Remove then just returns
                    // false.
                    waveData.Remove(currentWave);
                }

                if (IsInvoking("CreateEnemy"))
                {
                    CancelInvoke("CreateEnemy");
                }
                // The next wave waits until every live enemy is gone; until then this check
                // repeats each frame.
                if (waveData.Count != 0 && enemyArray.Count == 0)
                {
                    // The new wave's CreateEnemy spawning starts after 5 s and then repeats every
                    // 2 s.
                    InvokeRepeating("CreateEnemy", 5, 2);

                    currentWave = waveData[0];
                    ++waveIndex;
                    currentWaveNum = 0;
                    sumCurrentWaveNum = 0;

                     // sumCurrentWaveNum was zeroed just above, so the pool pass counts only this
                     // wave.
                     ClearPoolAndCreatePool(currentWave);
                   
                }
                else if (waveData.Count == 0 && enemyArray.Count == 0 && Defense.instanse.health != 0)
                {
        
                    // A win needs no waves left, no live enemies and defense health not zero.
                    // Destroying this object runs OnDestroy, which clears the static data, and the
                    // game data is then flushed.
                    TotalManager.GAMESTATE = GameState.WIN;
                    Destroy(this.gameObject);
                    ManagerPool.Clear();
                    GameData.Flush();
                }
            }
        }
    }
    //委托播放背景声音
    public void ChangeNormalMusic()
    {
        AudioManager.Instance.PlayBG(1);
    }

    /// <summary>
    /// InvokeRepeating target for the list-based format. On each call, every path with enemies left
    /// spawns its front enemy, so one call yields at most one enemy per path.
    /// </summary>
    protected void CreateEnemy()
    {
        for (int i = 0; i != currentWave.enemy.Count; ++i)
        {
           //在waveData中每次移除已释放的怪物 当之前的数据为空时才开始释放新的怪物
           
            if (currentWave.enemy[i].Count != 0)
            {
                // Entry values are 1-based, hence pathIndex - 1 on the next line.
                int pathIndex = currentWave.entry[i];
                int enemyIndex = currentWave.enemy[i][0];

                PathNode currentp = PathTran[pathIndex - 1].GetComponent<PathNode>();
                
                GameObject enemy = ManagerPool.Spawn(zombie[enemyIndex], currentp.trans[0].position, currentp.trans[0].rotation);
                ++currentWaveNum;
                
                BaseEnemy enemyInfo = enemy.GetComponent<BaseEnemy>();
                Transform endTarget = pathEnd.GetChild(UnityEngine.Random.Range(0, pathEnd.childCount));
                // The random end point is written into the shared PathNode, so the path's last
                // point changes for later spawns too; each spawn overwrites it again.
                currentp.trans[currentp.trans.Length - 1] = endTarget;
                enemyInfo.end = currentp.trans[currentp.trans.Length - 1];
                // Arguments come from the enemy's stat row in the column order 1, 4, 0, 3, 2.
                BaseAttributes attributes = new BaseAttributes((int)EnemyData[enemyIndex][1], (int)EnemyData[enemyIndex][4], (int)EnemyData[enemyIndex][0], EnemyData[enemyIndex][3], (int)EnemyData[enemyIndex][2]);
                enemyInfo.attributes = attributes;

                // Positions are copied now, so this enemy keeps its route even after the
                // PathNode's last point is reassigned.
                Vector3[] path = new Vector3[currentp.trans.Length];
                for (int j = 0; j != path.Length; ++j)
                {
                    path[j] = currentp.trans[j].position;
                }
                enemyInfo.path = path;

                ++TotalManager.zombieNum;


                // The style is read here, before its front entry is removed two lines below.
                RandomSpecialEnemy(enemy, currentWave.style[i][0]);
                
                // Removing the front entries makes the next call spawn the following enemy on this
                // path.
                currentWave.enemy[i].RemoveAt(0);
                currentWave.style[i].RemoveAt(0);

                
                enemyArray.Add(enemy.GetComponent<BaseEnemy>());
            }
        }
    }

    //按照时间把怪物加载的新的委托中
    protected void CreateNewEnemy()
    {
        // Adds scaled frame time, and only while Update calls this in the RUN state.
        currentGameTime += Time.deltaTime;
        // Each path checks only its first entry, so at most one enemy per path spawns per frame.
        // For example, two entries at 5 s on one path spawn on consecutive frames once 5 s have
        // passed.
        for (int i = 0; i != currentWave.enemyTime.Count; ++i)
        {
            if (currentWave.enemyTime[i].Count != 0)
            {
                if (currentGameTime - beginGameTime >= currentWave.enemyTime[i][0])
                {
                    // Here the list position is the path index itself, counted from 0.
                    int pathIndex = i;
                    // The name is mapped to its position in zombie, which also selects the stat
                    // row.
                    int enemyIndex = GetEnemy(currentWave.enemyName[i][0]);

                    PathNode currentp = PathTran[pathIndex].GetComponent<PathNode>();
                
                    GameObject enemy = ManagerPool.Spawn(zombie[enemyIndex], currentp.trans[0].position, currentp.trans[0].rotation);
                    ++currentWaveNum;
                
                    BaseEnemy enemyInfo = enemy.GetComponent<BaseEnemy>();
                    Transform endTarget = pathEnd.GetChild(UnityEngine.Random.Range(0, pathEnd.childCount));
                    currentp.trans[currentp.trans.Length - 1] = endTarget;
                    enemyInfo.end = currentp.trans[currentp.trans.Length - 1];
                    BaseAttributes attributes = new BaseAttributes((int)EnemyData[enemyIndex][1], (int)EnemyData[enemyIndex][4], (int)EnemyData[enemyIndex][0], EnemyData[enemyIndex][3], (int)EnemyData[enemyIndex][2]);
                    enemyInfo.attributes = attributes;

                    Vector3[] path = new Vector3[currentp.trans.Length];
                    for (int j = 0; j != path.Length; ++j)
                    {
                        path[j] = currentp.trans[j].position;
                    }
                    enemyInfo.path = path;

                    ++TotalManager.zombieNum;


                    RandomSpecialEnemy(enemy, currentWave.style[i][0]);
                
                    // The name, time and style lists of a path are kept in step by removing their
                    // front entries together.
                    currentWave.enemyName[i].RemoveAt(0);
                    currentWave.enemyTime[i].RemoveAt(0);
                    currentWave.style[i].RemoveAt(0);

                
                    enemyArray.Add(enemyInfo);
                }
            }
        }

        // 每隔3小时出现奖励怪物
        TimeSpan tspan = DateTime.Now.Subtract(lastTime);
        // Once three hours have passed since lastTime, reward enemies spawn on random paths. The
        // new time is saved at once, so the next batch waits another three hours.
        if (tspan.TotalHours >= 3)
        {
            lastTime = DateTime.Now;
            GameData.SetString("TimeString", lastTime.ToString());
            // Integer Random.Range excludes the upper bound, so count is 1, 2 or 3.
            int count = UnityEngine.Random.Range(1, 4);
            for (int i = 0; i != count; ++i)
            {
                int rand = UnityEngine.Random.Range(0, 100);
                GameObject rewardEnemy = null;
                int entryIndex = UnityEngine.Random.Range(0, PathTran.Length);
                int enemyIndex = 0;

                PathNode currentp = PathTran[entryIndex].GetComponent<PathNode>();
                // rand runs from 0 to 99, so values 0 to 89 (90 in 100) give the first reward
                // prefab.
                if (rand < 90)
                {
                    // Reward enemies are instantiated directly rather than taken from the pool,
                    // and they are not counted in zombieNum.
                    rewardEnemy = Instantiate(rewardZombie[0], currentp.trans[0].position, currentp.trans[0].rotation) as GameObject;
                    enemyIndex = 0;
                }
                else
                {
                    enemyIndex = 1;
                    rewardEnemy = Instantiate(rewardZombie[1], currentp.trans[0].position, currentp.trans[0].rotation) as GameObject;
                }
                BaseEnemy enemyInfo = rewardEnemy.GetComponent<BaseEnemy>();
                Transform endTarget = pathEnd.GetChild(UnityEngine.Random.Range(0, pathEnd.childCount));
                currentp.trans[currentp.trans.Length - 1] = endTarget;
                enemyInfo.end = currentp.trans[currentp.trans.Length - 1];
                BaseAttributes attributes = new BaseAttributes((int)rewardData[enemyIndex][1], (int)rewardData[enemyIndex][4], (int)rewardData[enemyIndex][0], rewardData[enemyIndex][3], (int)rewardData[enemyIndex][2]);
                enemyInfo.attributes = attributes;

                Vector3[] path = new Vector3[currentp.trans.Length];
                for (int j = 0; j != path.Length; ++j)
                {
                    path[j] = currentp.trans[j].position;
                }
                enemyInfo.path = path;

                // Adding them here means the level cannot be won until they are gone too.
                enemyArray.Add(enemyInfo);

            }
       }

         
 
        
    }

    /// <summary>
    /// Builds spawn paths from XmlInfo/Level{SmallLevel}. Each child of that node becomes a
    /// GameObject named F1, F2 and so on under this object, each of its children becomes a point
    /// object named 1, 2 and so on, and the result replaces PathTran.
    /// </summary>
    public void ReadPathData(string text)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(text);
        XmlNode rootNode = xmlDoc.SelectSingleNode("XmlInfo");

        int smallLevel = GameData.GetInt("SmallLevel");
        XmlNode levelNode = rootNode.SelectSingleNode("Level" + smallLevel.ToString());

        PathTran = new Transform[levelNode.ChildNodes.Count];
        //由文件读取路径数据
        int pathNumber = 1;
        foreach (XmlNode pathData in levelNode.ChildNodes)
        {
            GameObject pathObject = new GameObject("F" + pathNumber);
            pathObject.transform.parent = transform;
            PathTran[pathNumber - 1] = pathObject.transform;
            int pointNumber = 1;
            foreach (XmlNode pointData in pathData.ChildNodes)
            {
                string[] coords = pointData.Attributes["point"].InnerXml.Split(',');
                // Only the first and third values of the point attribute are used, as x and z,
                // with y fixed at 0; for example, "4,7,-2" gives (4, 0, -2).
                Vector3 point = new Vector3(float.Parse(coords[0]), 0, float.Parse(coords[2]));//创建点
                GameObject pointObject = new GameObject(pointNumber.ToString());
                pointObject.transform.position = point;
                pointObject.transform.parent = pathObject.transform;
                pointObject.AddComponent<DrawPath>();
                pointNumber++;
            }
            // PathNode is added after all point children exist, and each path gets a random
            // display color.
            PathNode pathNode = pathObject.AddComponent<PathNode>();
            pathNode.color = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));
            pathNumber++;

           
        }

    }

    /// <summary>
    /// Returns the position of the first prefab whose name matches exactly, or -1 when none does.
    /// </summary>
    public int GetEnemy(string enemyName)
    {
        for (int i = 0; i != zombie.Length; ++i)
        {
            
            if (zombie[i].name.Equals(enemyName))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Same search over a list, used while the prefab array is still being built.
    /// </summary>
    public int GetEnemy(List<GameObject> zombie, string enemyName)
    {
        for (int i = 0; i != zombie.Count; ++i)
        {

            if (zombie[i].name.Equals(enemyName))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Reads the timed format. Each child node is one path in order, and each grandchild is one
    /// spawn whose first three attributes are, by position, the spawn time in seconds, the prefab
    /// name and the style. It also rebuilds zombie from the distinct names in first-seen order, so
    /// names A, B, A give [A, B].
    /// </summary>
    protected WaveData ReadNewWaveDate(XmlNode node)
    {
        WaveData wave = new WaveData();
        List<GameObject> zombies = new List<GameObject>();
        foreach (XmlNode pathData in node.ChildNodes)
        {
            List<int> wait = new List<int>();
            List<string> enemy = new List<string>();
            List<sbyte> style = new List<sbyte>();
            foreach (XmlNode spawnData in pathData.ChildNodes)
            {
                wait.Add(int.Parse(spawnData.Attributes[0].InnerXml));
                enemy.Add(spawnData.Attributes[1].InnerXml);
                // Counts every planned spawn toward zombieNumMax, repeats included.
                ++TotalManager.zombieNumMax;

                // Loads each distinct prefab only once per wave.
                if (GetEnemy(zombies, spawnData.Attributes[1].InnerXml) == -1)
                {
                      GameObject prefab = Resources.Load("Prefabs_Monster/" + spawnData.Attributes[1].InnerXml) as GameObject;
                      zombies.Add(prefab);
                }
                style.Add(sbyte.Parse(spawnData.Attributes[2].InnerXml));
            }
            wave.enemyTime.Add(wait);
            wave.enemyName.Add(enemy);
            wave.style.Add(style);
        }


        // Replaces the whole prefab array, so stats, fission rates and the pool must be rebuilt
        // after this call.
        zombie = zombies.ToArray();
        zombies.Clear();

        return wave;
    }


    /// <summary>
    /// Reads the list-based format, where a wave node's attributes come in groups of five: entry
    /// path, enemy ids, count ranges, wait and style. Attributes left over past a multiple of five
    /// are ignored.
    /// </summary>
    protected WaveData ReadWaveData(XmlNode node)
    {
        WaveData wave = new WaveData();
        int count = node.Attributes.Count / 5;
        for (int i = 0; i != count; ++i)
        {
            string tEntry = node.Attributes[i * 5].InnerXml;
            string tEnemy = node.Attributes[i * 5 + 1].InnerXml;
            string tRandom = node.Attributes[i * 5 + 2].InnerXml;
            string tWait = node.Attributes[i * 5 + 3].InnerXml;
            string tStyle = node.Attributes[i * 5 + 4].InnerXml;
            wave.entry.Add(sbyte.Parse(tEntry));
            wave.wait.Add(sbyte.Parse(tWait));
            string[] enemyAttr = tEnemy.Split(',');
            // Ranges are split on both commas and dashes, so "2-4,1-1" yields 2, 4, 1, 1, and
            // enemy j uses the values at 2j and 2j+1.
            string[] randomAttr = tRandom.Split(',', '-');
            string[] styleAttr = tStyle.Split(',');
            List<sbyte> enemy = new List<sbyte>();
            List<sbyte> style = new List<sbyte>();
            for (int j = 0; j != enemyAttr.Length; ++j)
            {
                int min = int.Parse(randomAttr[j * 2]);
                int max = int.Parse(randomAttr[j * 2 + 1]);
                // The +1 makes the range's upper bound inclusive: min 2 and max 4 give 2, 3 or 4.
                int rand = UnityEngine.Random.Range(min, max + 1);
                sbyte _enemy = sbyte.Parse(enemyAttr[j]);
                sbyte _style = sbyte.Parse(styleAttr[j]);
                // Example: enemy "3,5" with ranges "2-4,1-1" and styles "0,1" adds id 3 with style
                // 0 two to four times, and id 5 with style 1 once.
                for (; rand > 0; --rand)
                {
                    enemy.Add(_enemy);
                    style.Add(_style);
                }
            }
            List<sbyte> defer_enemy = new List<sbyte>();
            List<sbyte> defer_style = new List<sbyte>();
            // Shuffles by drawing a random remaining index each time. Enemy and style use the same
            // index, so each id keeps its own style.
            while (enemy.Count > 0)
            {
                int rand = UnityEngine.Random.Range(0, enemy.Count);
                defer_enemy.Add(enemy[rand]);
                defer_style.Add(style[rand]);
                // zombieNumMax grows once per shuffled entry, matching the number of spawns
                // planned.
                ++TotalManager.zombieNumMax;
                enemy.RemoveAt(rand);
                style.RemoveAt(rand);
            }
            wave.enemy.Add(defer_enemy);
            wave.style.Add(defer_style);
        }
        return wave;
    }

    //用于加载创建的活的怪物的方法
    protected void ReadLevelData(XmlNode level)
    {
        // The enemy attribute is a comma list of prefab names; an enemy id in the wave lists is a
        // position in this list.
        string[] enemyData = level.Attributes["enemy"].InnerXml.Split(',');
        Debug.Log(level.Attributes["enemy"].InnerXml);
        zombie = new GameObject[enemyData.Length];
        for (int i = 0; i != enemyData.Length; ++i)
        {
                  zombie[i] = Resources.Load("Prefabs_Monster/" + enemyData[i]) as GameObject;
        }
    }

    /// <summary>
    /// Resets the pool and preloads it with as many instances of each prefab as the list-based wave
    /// will spawn. For example, ids [0, 2, 0] and [2] give pools of 2 for zombie[0], 0 for
    /// zombie[1] and 2 for zombie[2].
    /// </summary>
    public void ClearPoolAndCreatePool(WaveData wave)
    {
        ManagerPool.Clear();

        int[] enemyEveryCount = new int[zombie.Length];
        foreach (List<sbyte> pathEnemies in wave.enemy)
        {
            foreach (sbyte enemyId in pathEnemies)
            {
                ++enemyEveryCount[enemyId];
                // sumCurrentWaveNum is added to, not set, so a fresh wave count needs it zeroed
                // first.
                ++sumCurrentWaveNum;
            }
        }

        for (int i = 0; i != enemyEveryCount.Length; ++i)
        {
            // Every prefab gets a pool entry, even those with a count of zero.
            ManagerPool.AddPool(zombie[i], enemyEveryCount[i]);
        }
        
    }

    /// <summary>
    /// Same preload for the timed format, mapping each spawn's name to its prefab position with
    /// GetEnemy.
    /// </summary>
    protected void ClearNewPoolAndCreatePool(WaveData wave)
    {
        ManagerPool.Clear();

        int[] enemyEveryCount = new int[zombie.Length];
        foreach (List<string> pathNames in wave.enemyName)
        {
            foreach (string enemyName in pathNames)
            {
                ++enemyEveryCount[GetEnemy(enemyName)];
                ++sumCurrentWaveNum;
            }
        }

        for (int i = 0; i != enemyEveryCount.Length; ++i)
        {
            ManagerPool.AddPool(zombie[i], enemyEveryCount[i]);
        }
    }
    //读取怪物相关的数据做出相应的动画  血量  攻击等  进行赋值
    protected void ReadEnemyData(string text)
    {
        int bigLevel = GameData.GetInt("BigLevel");
        EnemyData.Clear();
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(text);
        XmlNode rootNode = xmlDoc.SelectSingleNode("XmlInfo");
        // Rows are taken in document order, each one a list of every attribute value of a child
        // node.
        foreach (XmlNode dataNode in rootNode.ChildNodes)
        {
            List<float> attr = new List<float>(); 
            foreach (XmlAttribute attribute in dataNode.Attributes)
            {
                attr.Add(float.Parse(attribute.InnerXml));
            }
            EnemyData.Add(attr);
        }
    }

    //修改加载怪物属性数据
    protected void ReadNewEnemyData(string text)
    {
        EnemyData.Clear();

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(text);
        XmlNode rootNode = xmlDoc.SelectSingleNode("XmlInfo");
        // Picks one row per prefab so EnemyData stays parallel to zombie. The text after the first
        // 11 characters of the name is read as a 1-based row number, so Z1_zombie_Z013 gives 13
        // and row index 12.
        for (int i = 0; i != zombie.Length; ++i)
        {
            string rowNumber = zombie[i].name.Substring(11);

            XmlNode dataNode = rootNode.ChildNodes[int.Parse(rowNumber) - 1];

            List<float> attr = new List<float>();
            foreach (XmlAttribute attribute in dataNode.Attributes)
            {
                attr.Add(float.Parse(attribute.InnerXml));
            }
            EnemyData.Add(attr);
        }
        // The 13th and 14th rows hold the reward enemy stats used by CreateNewEnemy.
        for (int i = 0; i != 2; ++i)
        {
            XmlNode dataNode = rootNode.ChildNodes[12 + i];
            List<float> attr = new List<float>();
            foreach (XmlAttribute attribute in dataNode.Attributes)
            {
                attr.Add(float.Parse(attribute.InnerXml));
            }
            rewardData.Add(attr);
        }
    }



    /// <summary>
    /// Reads each prefab's Rate attribute using the same name-to-row rule as ReadNewEnemyData. The
    /// rate is stored as a percent, with any fraction dropped by the int cast.
    /// </summary>
    protected void ReadFissionRate(string text)
    {
        fissionRate.Clear();

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(text);
        XmlNode rootNode = xmlDoc.SelectSingleNode("XmlInfo");
        int noAutoGenIndex = -1;
        int rateSum = 0;
        for (int i = 0; i != zombie.Length; ++i)
        {
            string rowNumber = zombie[i].name.Substring(11);
            // The prefab on row 12 is remembered; when the total is short, it only receives what
            // is left after the others are topped up.
            if (int.Parse(rowNumber) == 12)
            {
                noAutoGenIndex = i;
            }
            XmlNode dataNode = rootNode.ChildNodes[int.Parse(rowNumber) - 1];
            float rate = float.Parse(dataNode.Attributes["Rate"].InnerXml) * 100;
            rateSum += (int)rate;
            fissionRate.Add((int)rate);
        }

        // Only totals under 100 are adjusted: the gap is spread evenly and the rounding remainder
        // goes to one entry. For example, with no row-12 prefab, rates 20, 20, 20, 25 leave 15, so
        // each of the first three gets 3 and the last gets 6, giving 23, 23, 23, 31.
        if (rateSum < 100)
        {
            int add = 100 - rateSum;
            // With a row-12 prefab the other entries share the gap. A gap of 16 over four entries
            // gives 16/3 = 5 to each of the other three, and the row-12 entry gets the leftover 1.
            if (noAutoGenIndex != -1)
            {
                int avg = add / (fissionRate.Count - 1);
                for (int i = 0; i != fissionRate.Count; ++i)
                {
                    if (i != noAutoGenIndex)
                    {
                        fissionRate[i] += avg;
                        add -= avg;
                    }
                }
                fissionRate[noAutoGenIndex] += add;
            }
            else
            {
                int avg = add / fissionRate.Count;
                for (int i = 0; i != fissionRate.Count - 1; ++i)
                {
                    fissionRate[i] += avg;
                    add -= avg;
                }
                fissionRate[fissionRate.Count - 1] += add;
            }
        }
    }

    /// <summary>
    /// Loads the timed format in a fixed order. The wave file comes first because it sets zombie,
    /// and stats and fission rates both index by zombie. Only one wave is read, so waveData holds a
    /// single entry.
    /// </summary>
    public void CreatNewWaveData(string bigLevel, string smallLevel)
    {
        waveData.Clear();
        EnemyData.Clear();
        currentWave = null;

        beginGameTime = 0;
        currentGameTime = 0;



        // The timing file is chosen by big level and the node inside it by small level, for
        // example Leveltime2 and Level3.
        TextAsset timeFile = Resources.Load("XmlData/Enemy/Leveltime" + bigLevel) as TextAsset;
        XmlDocument documentTimeFile = new XmlDocument();
        documentTimeFile.LoadXml(timeFile.text);
        XmlNode timeFileNode = documentTimeFile.SelectSingleNode("XmlInfo").SelectSingleNode("Level" + smallLevel);
        waveData.Add(ReadNewWaveDate(timeFileNode));
        currentWave = waveData[0];
       



        

           TextAsset enemyDataFile = Resources.Load("XmlData/Enemy/EnemyData" + bigLevel) as TextAsset;
            ReadNewEnemyData(enemyDataFile.text);
        
        TextAsset fissionFile = Resources.Load("XmlData/Enemy/fission_rate") as TextAsset;
        ReadFissionRate(fissionFile.text);
        
        
        waveIndex = 1;
        
        // Starts the live-enemy check after 3 s, repeating every 10 s.
        InvokeRepeating("CheckEnemyCount", 3, 10);
    }

    /// <summary>
    /// Loads the list-based format, where one level node holds several waves. ReadLevelData runs
    /// before the waves are read, so zombie is set for the stats and fission rates. Spawning begins
    /// through CreateEnemy after 3 s and repeats every 2 s, and it is not scheduled twice.
    /// </summary>
    public void CreatWaveData(string bigLevel, string smallLevel)
    {
        waveData.Clear();
        EnemyData.Clear();
        currentWave = null;

        TextAsset textFile = Resources.Load("XmlData/Enemy/Level" + bigLevel) as TextAsset;
        XmlDocument document = new XmlDocument();
        document.LoadXml(textFile.text);
                          
        XmlNode node = document.SelectSingleNode("XmlInfo").SelectSingleNode("Level" + smallLevel);


        ReadLevelData(node);//加载怪物动画

        XmlNodeList nodeDataList = node.ChildNodes;
        foreach (XmlNode waveNode in nodeDataList)
        {
            waveData.Add(ReadWaveData(waveNode));
        }
        currentWave = waveData[0];


        TextAsset enemyDataFile = Resources.Load("XmlData/Enemy/EnemyData" + bigLevel) as TextAsset;
        ReadNewEnemyData(enemyDataFile.text);

        TextAsset fissionFile = Resources.Load("XmlData/Enemy/fission_rate") as TextAsset;
        ReadFissionRate(fissionFile.text);

        if (!IsInvoking("CreateEnemy"))
        {
            InvokeRepeating("CreateEnemy", 3, 2);
        }
        waveIndex = 1;
    }

    //音效加载的请求
    public IEnumerator LoadSoundSources()
    {
        // Reads the bundle through WWW from the streaming assets folder; the yield waits for the
        // download to finish.
        string path = UnityEngine.Application.streamingAssetsPath + "/zombie_die_sound.unity3d";
        WWW www = new WWW(path);
        Debug.Log(path);
        yield return www;

        // The bundle is kept only if it loaded, and the WWW object is disposed either way.
        if (www.assetBundle != null)
        {
            dieSoundAssets = www.assetBundle;
        }
        www.Dispose();
    }

    /// <summary>
    /// Style 1 adds Rampage, which tints the enemy red and doubles its walk animation speed, move
    /// speed and damage. Style 2 adds Despair. Style 0 and any other value leave the enemy
    /// unchanged.
    /// </summary>
    protected void RandomSpecialEnemy(GameObject enemy,sbyte style)
    {
        Special specialEnemy = null;
        switch (style)
             {
                 case 0: break;
                 case 1: specialEnemy = enemy.AddComponent<Rampage>(); break;
                 case 2: specialEnemy = enemy.AddComponent<Despair>(); break;
              }
    }

   

    /// <summary>
    /// Linear search by method name; returns true on the first match.
    /// </summary>
    public bool CheckEvent(string method)
    {
        for (int i = 0; i != mainMethod.Count; ++i)
        {
            if (method.Equals(mainMethod[i].method))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Stores an absolute fire time: with Time.time at 10 and time 2.5, the event fires at 12.5 or
    /// later.
    /// </summary>
    public void AddMainEvent(string method, float time)
    {
        MainEvent newEvent = new MainEvent();
        newEvent.time = Time.time + time;
        newEvent.method = method;
        mainMethod.Add(newEvent);
    }


    /// <summary>
    /// Must be called repeatedly to fire events. It sends each due event's method to this
    /// GameObject and removes the event. The index does not advance after a removal, because the
    /// next event shifts into that slot.
    /// </summary>
    public void UpdateMainEvent()
    {
        int index = 0;
        while (index != mainMethod.Count)
        {
            if (Time.time >= mainMethod[index].time)
            {
                SendMessage(mainMethod[index].method);
                mainMethod.RemoveAt(index);
            }
            else
                ++index;
        }
    }
    

    /// <summary>
    /// Called every 10 s after CreatNewWaveData. It counts live enemies by kind and shows the
    /// matching tip for each kind above its limit, so a tip can repeat every 10 s while the count
    /// stays high.
    /// </summary>
    public void CheckEnemyCount()
    {
        
        currentZombieCount = new int[zombieName.Length];
        for (int i = 0; i != enemyArray.Count; ++i)
        {
            for (int j = 0; j != zombieName.Length; ++j)
            {
                // Only the first 14 characters of the object name are compared, so text appended
                // after the prefab name does not stop a match.
                if (zombieName[j] == (enemyArray[i].gameObject.name).Substring(0, 14))
                {
                    ++currentZombieCount[j];
                    
                    Debug.Log(zombieName[j]);
                    Debug.Log(currentZombieCount[j]);
                }
            }

 
        }


        for (int i = 0; i != zombieName.Length; ++i)
        {
            // The tip index equals the zombieName index, so gameTips must line up with that array.
            if (currentZombieCount[i] > messageZombieCount[i])
            {
                //从表里xml读取
                TotalManager.instance.ShowMessage(ReaderSkillData.skill_date.gameTips[i]);
            }
        }
    }
    

    void OnGUI()
    {
    }
}
