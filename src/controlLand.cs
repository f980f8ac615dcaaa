/*
 * On start, it creates any missing daily-task keys in GameData and clears the daily counters when
 * the stored day differs from today. It then either shows the landing object and locks the five
 * menu colliders, or hides it and unlocks them, depending on bLand.
 */
using UnityEngine;
using System;

public class ControlLand : MonoBehaviour {
	public GameObject landGameObject;
	public BoxCollider shop_;
	public BoxCollider begin_;
	public BoxCollider set_;
	public BoxCollider about_;	
	public BoxCollider email_;
	// Use this for initialization
	void Start () {
		if(!GameData.HasKey("bLand"))
			GameData.SetInt("bLand",0);
		if(!GameData.HasKey("LastData"))
			GameData.SetInt("LastData",0);

		DailyTaskDecide();
		// LastData defaults to 0 and DayOfYear runs from 1 to 366, so a fresh save always takes
		// the reset branch; stored 44 with today 45 also resets.
		int today = DateTime.Now.DayOfYear;
		//日期变化时重置每日任务数据
		if(GameData.GetInt("LastData") != today)
		{

			GameData.SetInt("bLand",0);
			// Only slot 0 of DailyTask.RealArray is cleared on a new day.
			GameData.SetInt(DailyTask.RealArray[0],0);
			GameData.SetInt("Clearance",0);
			GameData.SetInt("PerfectClearance",0);
			GameData.SetInt("DailyBoss",0);
			GameData.SetInt("DailyLucky",0);
			GameData.SetInt("KillEnemy",0);
			GameData.SetInt("KillBlink",0);
			GameData.SetInt("KillFatty",0);
			GameData.SetInt("KillBiochemistry",0);
			GameData.SetInt("KillFission",0);
			GameData.SetInt("KillDog",0);
		}
		
		// The new-day reset sets bLand to 0, so on a new day the landing object shows and the menu
		// stays locked until bLand changes.
		if(GameData.GetInt("bLand") == 0)
		{
			landGameObject.SetActive(true);
			shop_.enabled = false;
			begin_.enabled = false;
			set_.enabled = false;
			about_.enabled = false;
			email_.enabled = false;
		}
		else
		{
			landGameObject.SetActive(false);
			shop_.enabled = true;
			begin_.enabled = true;
			set_.enabled = true;
			about_.enabled = true;
			email_.enabled = true;
		}
	}
	void DailyTaskDecide()
	{
		// TaskData starts one day before today; on January 1 that is 1 - 1 = 0.
		if(!GameData.HasKey("TaskData"))
			GameData.SetInt("TaskData",(DateTime.Now.DayOfYear-1));
		if(!GameData.HasKey("Clearance"))
			GameData.SetInt("Clearance",0);
		if(!GameData.HasKey("PerfectClearance"))
			GameData.SetInt("PerfectClearance",0);
		if(!GameData.HasKey("DailyBoss"))
			GameData.SetInt("DailyBoss",0);
		if(!GameData.HasKey("DailyLucky"))
			GameData.SetInt("DailyLucky",0);
		if(!GameData.HasKey("KillEnemy"))
			GameData.SetInt("KillEnemy",0);
		if(!GameData.HasKey("KillBlink"))
			GameData.SetInt("KillBlink",0);
		if(!GameData.HasKey("KillFatty"))
			GameData.SetInt("KillFatty",0);
		if(!GameData.HasKey("KillBiochemistry"))
			GameData.SetInt("KillBiochemistry",0);
		if(!GameData.HasKey("KillFission"))
			GameData.SetInt("KillFission",0);
		if(!GameData.HasKey("KillDog"))
			GameData.SetInt("KillDog",0);
		// Each of the four DailyTask arrays must hold at least five entries; missing keys start at
		// 0 and existing ones are kept.
		for(int i=0;i<5;i++)
		{
			if(!GameData.HasKey(DailyTask.RealArray[i]))
				GameData.SetInt(DailyTask.RealArray[i],0);
			if(!GameData.HasKey(DailyTask.GoalArray[i]))
				GameData.SetInt(DailyTask.GoalArray[i],0);
			if(!GameData.HasKey(DailyTask.AwardArray[i]))
				GameData.SetInt(DailyTask.AwardArray[i],0);
			if(!GameData.HasKey(DailyTask.IdArray[i]))
				GameData.SetInt(DailyTask.IdArray[i],0);
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
