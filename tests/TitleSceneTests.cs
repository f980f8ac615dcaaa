/*
 * xUnit tests that drive the title scene through a simulated engine host. Each test optionally
 * seeds saved integers in GameData, builds the scene with Start, and advances simulated time with
 * EngineHost. It then clicks UI objects by path and asserts on saved values, scene objects, sprite
 * names and collider states. The tests cover first launch, the daily counter reset, the sign-in
 * streak and the music toggle.
 */
using System;
using UnityEngine;
using Xunit;

public class TitleSceneTests : Game
{
	/// <summary>
	/// Local day of year; tests store Today minus some days in "LastData" to make the scene see an
	/// earlier visit.
	/// </summary>
	static int Today { get { return DateTime.Now.DayOfYear; } }

	/// <summary>
	/// The level name is set before Build, and one simulated second runs afterwards so the scene's
	/// startup code finishes before any test asserts.
	/// </summary>
	static void Start()
	{
		Application.loadedLevelName = "Land";
		TitleScene.Build();
		EngineHost.Run(1f);
	}

	[Fact]
	public void J1_StartMakesANewPlayersSaveAndChecksTheEventDate()
	{
		Start();
		Assert.Equal(5000, GameData.GetInt("gold"));
		Assert.Equal(0, GameData.GetInt("Military_40"));
		Assert.Contains("GetImei()", AndroidJavaObject.Calls);
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "GameData.txt")));
		// Waits up to five simulated seconds for a log line mentioning getServerDate, then runs
		// two more seconds so the event flag is written.
		Assert.True(EngineHost.RunUntil(() => EngineHost.Log.Exists(l => l.Contains("getServerDate")), 5f));
		EngineHost.Run(2f);
		// Encodes the date as month times 100 plus day, so February 15 gives 215 and expects 1,
		// while February 16 gives 216 and expects 0.
		int monthDay = DateTime.Now.Month * 100 + DateTime.Now.Day;
		Assert.Equal(monthDay > 215 ? 0 : 1, GameData.GetInt("IsEventDate"));
		Assert.DoesNotContain("Log: www false", EngineHost.Log);
		Assert.True(GameObject.Find("UI Root/Daily").activeSelf);
		Assert.False(GameObject.Find("UI Root/Begin").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void J1_ANewDayResetsTheDailyCounters()
	{
		// "LastData" one below Today makes this launch count as a new day.
		GameData.SetInt("LastData", Today - 1);
		GameData.SetInt("bLand", 1);
		GameData.SetInt("KillEnemy", 7);
		GameData.SetInt("DailyBoss", 2);
		Start();
		Assert.Equal(0, GameData.GetInt("KillEnemy"));
		Assert.Equal(0, GameData.GetInt("DailyBoss"));
		Assert.True(GameObject.Find("UI Root/Daily").activeSelf);
	}

	[Fact]
	public void J1_TheSameDayKeepsTheCountersAndHidesTheCalendar()
	{
		GameData.SetInt("LastData", Today);
		GameData.SetInt("bLand", 1);
		GameData.SetInt("KillEnemy", 7);
		Start();
		Assert.Equal(7, GameData.GetInt("KillEnemy"));
		// On the same day the Daily object is absent rather than hidden, so Find returns null.
		Assert.Null(GameObject.Find("UI Root/Daily"));
		Assert.True(GameObject.Find("UI Root/Begin").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void J2_ClaimTheFirstDayThenClose()
	{
		Start();
		Assert.Equal(1, GameData.GetInt("SignNum"));
		// Claiming day one raises gold from 5000 to 5100 and sets "FirDate" to 2.
		Click("UI Root/Daily/getbuttonOne");
		Assert.Equal(5100, GameData.GetInt("gold"));
		Assert.Equal(2, GameData.GetInt("FirDate"));
		Assert.Equal(1, GameData.GetInt("bLand"));
		Assert.Equal("yilingqu", GameObject.Find("UI Root/Daily/getbuttonOne/Foreground").GetComponent<UISprite>().spriteName);
		Assert.False(GameObject.Find("UI Root/Daily/getbuttonOne").GetComponent<BoxCollider>().enabled);

		// A second click on the claimed button must not pay again.
		Click("UI Root/Daily/getbuttonOne");
		Assert.Equal(5100, GameData.GetInt("gold"));

		Click("UI Root/Daily/Exit");
		EngineHost.Run(0.1f);
		Assert.Null(GameObject.Find("UI Root/Daily"));
		Assert.True(GameObject.Find("UI Root/Begin").GetComponent<BoxCollider>().enabled);
		Assert.True(GameObject.Find("UI Root/Shop").GetComponent<BoxCollider>().enabled);

		// This reward adds 200 gold, and after 0.1 seconds four sprites sit under the Gold object.
		Click("UI Root/NewYear/getbuttonTwo");
		Assert.Equal(5300, GameData.GetInt("gold"));
		EngineHost.Run(0.1f);
		Assert.Equal(4, GameObject.Find("UI Root/GoldDiamond/Gold").transform.childCount);
		Assert.Equal("ui_202", GameObject.Find("UI Root/GoldDiamond/Gold/Gold1").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void J2_AConsecutiveDayAdvancesTheStreakAndDaySevenPaysDiamonds()
	{
		// A streak of 6 with a visit yesterday advances "SignNum" to 7.
		GameData.SetInt("SignNum", 6);
		GameData.SetInt("LastData", Today - 1);
		Start();
		Assert.Equal(7, GameData.GetInt("SignNum"));
		Assert.False(GameObject.Find("UI Root/Daily/getbuttonSix").GetComponent<BoxCollider>().enabled);
		Click("UI Root/Daily/getbuttonSeven");
		// Day seven pays 1000 gold on top of the starting 5000, plus 60 diamonds.
		Assert.Equal(6000, GameData.GetInt("gold"));
		Assert.Equal(60, GameData.GetInt("diamond"));
	}

	[Fact]
	public void J2_AMissedDayStartsTheStreakAgain()
	{
		GameData.SetInt("SignNum", 4);
		GameData.SetInt("FouDate", 2);
		// A three-day gap resets "SignNum" and "FirDate" to 1 and clears "FouDate" to 0.
		GameData.SetInt("LastData", Today - 3);
		Start();
		Assert.Equal(1, GameData.GetInt("SignNum"));
		Assert.Equal(1, GameData.GetInt("FirDate"));
		Assert.Equal(0, GameData.GetInt("FouDate"));
	}

	[Fact]
	public void J3_MusicOffAndOn()
	{
		Start();
		AudioSource music = GameObject.Find("AudioManager").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		// Turning music off writes 0 to "BackGroundMusic" and stops the AudioSource found on
		// AudioManager.
		Click("UI Root/MusicOff");
		Assert.Equal(0, GameData.GetInt("BackGroundMusic"));
		Assert.False(music.isPlaying);
		Assert.Equal("btn_wx", GameObject.Find("UI Root/MusicOn/Sprite").GetComponent<UISprite>().spriteName);

		Click("UI Root/MusicOn");
		Assert.Equal(1, GameData.GetInt("BackGroundMusic"));
		Assert.True(music.isPlaying);
		Assert.Equal("btn_yx", GameObject.Find("UI Root/MusicOn/Sprite").GetComponent<UISprite>().spriteName);
	}
}
