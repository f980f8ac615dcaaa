/*
 * Runs a loading screen that shows a random enemy picture with its name and tip and animates a row
 * of dots. After two seconds it starts loading the next scene asynchronously, with activation held
 * back. Start picks the scene name from the saved BigLevel and SmallLevel. Update starts the load
 * once and drives the dots, and a click on the continue button lets the loaded scene activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
public class Loading : MonoBehaviour {
	AsyncOperation async;
	bool isLoading = false;
	public UILabel tips;
	public UITexture texture;
	public GameObject clickContinue;
	private string[] levelNum = new string[] { "1-3",
	                                           "1-5",
	                                           "1-6",
	                                           "2-1", 
	                                           "2-2", 
	                                           "2-3", 
	                                           "3-1", 
	                                           "3-2", 
	                                           "3-4", 
	                                           "4-1"};
	private int[] anchorNum = new int[]{0,1,2,3,17,16,9,8,19,18};

	public Transform loading;
	int loadingNum = 0;
	/// <summary>
	/// Static, so the last chosen scene name survives scene loads; Start overwrites it each time.
	/// </summary>
	public  static string levelName="Level1";
	public UILabel Lable_EnemyName;
	float loadingTime;
	/// <summary>
	/// Holds 21 names against 26 textures; Start maps every texture index from 20 upward to the
	/// last name.
	/// </summary>
	private string[] enemyName = new string[]{"肥仔僵尸","投手僵尸","生化犬","裂变僵尸",
	                                          "瞬移僵尸","冷冻僵尸","暗黑使徒","疯狂屠夫",
	                                          "电锯狂人","虐杀机器","幽冥行者","嗜血妖兽",
	                                          "金币僵尸","钻石僵尸","急救僵尸","迟缓僵尸",
	                                          "工程僵尸","自爆僵尸","狂热僵尸","毒化僵尸",
	                                          "普通僵尸"};
	public static string[] enemyType = new string[]{"jiangshitietu0008","jiangshitietu0005","jiangshitietu0004","jiangshitietu0006",
	                                           "jiangshitietu0007","jiangshitietu0011","jiangshitietu0013","jiangshitietu0015",
	                                           "jiangshitietu0016","jiangshitietu0017","jiangshitietu0018","jiangshitietu0014",
	                                           "jiangshitietu0019","jiangshitietu0025","jiangshitietu0020","jiangshitietu0022",
	                                           "jiangshitietu0023","jiangshitietu0021","jiangshitietu0024","jiangshitietu0026",
	                                           "jiangshitietu0001","jiangshitietu0002","jiangshitietu0003","jiangshitietu0009",
	                                           "jiangshitietu0010","jiangshitietu0012"};
	public static string[] textureName = new string[]{"main_zlp","main_nlp","main_chp","main_xin1",
	                                                  "main_lzptp","main_xin2","main_lxnlp","main_ltp",
	                                                  "main_ptip","main_zjphp","main_ptp","main_fsp",
	                                                  "main_hjpjp"};
	int bigLevel;
	int smallLevel;
	float jumpTime;
	
	void Start ()
	{
		bigLevel = GameData.GetInt ("BigLevel");
		smallLevel = GameData.GetInt ("SmallLevel");
		// SmallLevel 7 loads the boss scene, so BigLevel 2 gives "Level2_boss"; any other value
		// gives "Level2".
		if (smallLevel == 7) {
			levelName = "Level" + bigLevel.ToString () + "_boss";
		} else {
			levelName = "Level" + GameData.GetInt ("BigLevel").ToString ();	
		}
		int randomEnemy = UnityEngine.Random.Range(0,enemyType.Length);
		texture.mainTexture = Resources.Load("Prefabs_Ui/EnemyTexture/"+enemyType[randomEnemy]) as Texture;
		if(randomEnemy>=20)
		{
			randomEnemy = 20;
		}
		// Tips sit at skillIntroduce indexes 49 to 69 and follow the clamped index; they are
		// wrapped every 14 width units.
		tips.text = toMultiLine(ReaderSkillData.skill_date.skillIntroduce[49+randomEnemy],14);
		Lable_EnemyName.text=enemyName[randomEnemy];
		isLoading = false;
		UIEventListener.Get (clickContinue).onClick = Login;
		// The load starts no sooner than two seconds after Start. Setting jumpTime to now makes
		// the first dot jump on the first frame.
		loadingTime = Time.time + 2f;
		jumpTime = Time.time;
	}
	
	/// <summary>
	/// Counts characters below code 255 as width 1 and the rest as 2, and appends two newlines once
	/// the running width reaches len. With len 14, seven Chinese characters fill a line. An empty
	/// string returns null because returnStr starts as null.
	/// </summary>
	public string toMultiLine (string str, int len)
	{
		string returnStr = null; 
		int byteCount = 0;
		for (int i = 0; i < str.Length; i++) {
			byteCount += ((str [i] < 255) ? 1 : 2);            
			returnStr += str [i]; 
			if (byteCount >= len) {
				byteCount = 0;
				returnStr = returnStr + "\n" + "\n"; 
			}
		}    
		return returnStr; 
	}
	IEnumerator loadScene ()
	{
		// The null fallback also stores "Level1" back into the static name.
		if (levelName != null) {
			async = Application.LoadLevelAsync (levelName);
		} else {
			levelName = "Level1";
			async = Application.LoadLevelAsync ("Level1");
		}
		async.allowSceneActivation = false;
		yield return async;
	}
	IEnumerator loadLuckScene ()
	{
		async = Application.LoadLevelAsync ("scenes_lucky");
		async.allowSceneActivation = false;
		yield return async;
	}
	// Update is called once per frame
	void Update ()
	{
		// isLoading makes this block run once. A pending lucky level loads scenes_lucky and clears
		// its flags, so the next load is a normal one.
		if (isLoading == false && Time.time > loadingTime) {
			Resources.UnloadUnusedAssets ();
			if (GameData.GetInt ("IsLuckLevel") == 1) {
				StartCoroutine (loadLuckScene ());
				GameData.SetInt ("LuckyEnemy",0);
				GameData.SetInt ("IsLuckLevel", 0);				
			} else {
				StartCoroutine (loadScene ());	
			}
			isLoading = true;
		}
		bool jump = Time.time >= jumpTime;
		if (jump) {
			// The index advances before the wrap check, so it stays within 0 to childCount-1 where
			// it is used below.
			loadingNum ++;
			jumpTime = Time.time + 0.2f;
		}
		if (loadingNum == loading.childCount) {
			loadingNum = 0;	
		}
		// On each jump every dot goes back to base size and only the current dot is tweened to the
		// enlarged size.
		if (jump) {
			for (int i = 0; i != loading.childCount; i ++) {
				loading.GetChild (i).localScale = new Vector3 (16, 20, 1);
			}
			UITweener tw = TweenScale.Begin (loading.GetChild (loadingNum).gameObject, 0.3f, new Vector3 (25f, 31f, 1f));
			tw.method = UITweener.Method.EaseIn;
		}
	}

	void Login (GameObject ob)
	{
		// Scene activation waits for the continue click, and only once the async load has
		// loaded the level (progress stops at 0.9 while activation is held).
		if (async != null && async.progress >= 0.9f) {
			async.allowSceneActivation = true;
		}
	}


}
