/*
 * Seeds the saved kill, military and weapon counters with 0 where they are missing, then sets the
 * "IsEventDate" flag by comparing the current month and day to 215 read as MMDD. The date comes
 * from a web request when a connection exists, and from the device clock otherwise or when the
 * reply is unusable. Awake runs init first, then starts the date coroutine, then points instance
 * at this component.
 */
using UnityEngine;
using System.Collections;
using System;


public class TaskData : MonoBehaviour {
	
	//每日需要完成的击杀目标	击杀场景怪物
	public string[] DialyKill = new string[]{"KillEnemy", "KillBlink", "KillFatty", "KillBiochemistry", "KillFission", "KillDog"}; 

	LoadState state = LoadState.LOADING;

	/// <summary>
	/// Reassigned to the scene component at the end of Awake.
	/// </summary>
	public static TaskData instance = new TaskData();
	
	void Start () 	
	{

	}
	
	public static TaskData Instance()
	{
		return instance;
	}
	void Awake()
	{
		// init runs first so "IsEventDate" exists with its default before the date check
		// overwrites it.
		init ();
		StartCoroutine(GetSeverDateWWW());
		instance = this;
	}
	public void init ()	//初始化	
	{
		// D2 pads the number, so i = 0 writes Military_01 and i = 39 writes Military_40.
		for (int i = 0; i < 40; i++)
		{
			if (!GameData.HasKey("Military_" + (i + 1).ToString("D2")))
			{
				GameData.SetInt("Military_" + (i + 1).ToString("D2"), 0);
			}
		}
		
		// Existing values are kept; only absent keys are set to 0.
		if (!GameData.HasKey("KillEnemy"))
		{
			GameData.SetInt("KillEnemy", 0);
		}
		
		if (!GameData.HasKey("KillBlink"))
		{
			GameData.SetInt("KillBlink", 0);
		}
		
		if (!GameData.HasKey("KillFatty"))
		{
			GameData.SetInt("KillFatty", 0);
		}
		if (!GameData.HasKey("LuckyEnemy"))
		{
			GameData.SetInt("LuckyEnemy", 0);
		}
		
		if (!GameData.HasKey("BufferEnemy"))
		{
			GameData.SetInt("BufferEnemy", 0);
		}
		
		if(!GameData.HasKey("Kill_EnemyMax"))
		{
			GameData.SetInt("Kill_EnemyMax", 0);
		}
		
		if(!GameData.HasKey("KillBiochemistry"))
		{
			GameData.SetInt("KillBiochemistry", 0);
		}
		
		if(!GameData.HasKey("KillFission"))
		{
			GameData.SetInt("KillFission", 0);
		}
		
		if(!GameData.HasKey("KillDog"))
		{
			GameData.SetInt("KillDog", 0);
		}
		
		if(!GameData.HasKey("GoldWeapom"))
		{
			GameData.SetInt("GoldWeapom", 0);
		}
		
		if(!GameData.HasKey("IsEventDate"))
		{
			GameData.SetBool("IsEventDate" , true);
		}
		GameData.Flush();
	}
	
	void Update () 	
	{
	
	}
	
	IEnumerator GetSeverDateWWW()
	{
		// Three cases fall back to the device clock: no connection, a request error, and a reply
		// that does not start with the expected year prefix.
		if(Internal.isConnectInternal())
		{
			string url="http://app.gamestudio.example/smalljs/getServerDate.php";
			string backstring=null;
			print("url:"+url);
			WWW www=new WWW(url);
			yield return www;
			if (www.error != null)
			{
				Debug.Log ("www false");
				GetSystemDate();
				state = LoadState.ERROR;
			}
			else if (www.isDone)
			{
				backstring = www.text;
				state = LoadState.END;
				if(backstring.StartsWith("2014"))
				{
					// The month is read from characters 5 to 6 and the day from 8 to 9, so the
					// reply must be at least 10 characters long; month "03" and day "01" join to
					// "0301", which parses to 301 and switches the event off.
					string month = backstring.Substring(5, 2);
					string day = backstring.Substring(8, 2);
					
					int SeverDate = int.Parse(month+day);
					if(SeverDate > 215)
					{
						//超过二月十五日
						GameData.SetBool("IsEventDate",false);
					}
					else
					{
						 //未超过二月十五日
						GameData.SetBool("IsEventDate" , true);
					}
				}
				else
				{
					GetSystemDate();
				}
			}
			else
			{
				GetSystemDate();
			}
			
			// The NewYear object is run again after a reply or an error so that it reads the
			// updated flag; the no-connection branch skips this.
			if(GameObject.Find("NewYear"))
			{
				GameObject.Find("NewYear").SendMessage("Start");
			}
		}
		else
		{
			GetSystemDate();
			state = LoadState.NONET;
		}		
	}
	
	void GetSystemDate()
	{
		// D2 padding keeps the MMDD value comparable: month 2 day 15 gives 215, which leaves the
		// event on, while day 16 gives 216, which switches it off.
		string month = DateTime.Now.Month.ToString("D2");
		string day = DateTime.Now.Day.ToString("D2");

		int SeverDate =  int.Parse(month + day);		
		if(SeverDate > 215)
		{
			//超过二月十五日
			GameData.SetBool("IsEventDate",false);
			
		}
		else
		{
			 //未超过二月十五日
			GameData.SetBool("IsEventDate" , true);
			
		}
	}
}
