/*
 * Drives the menu scenes built by MenuScenes.Build through taps, frame runs and saved values, then
 * checks panels, sprites, labels and the save. It covers the welfare screen with its daily tasks
 * and diamond lottery, the world map strip, the level choice, the slot machine and dial, the
 * rank-up panel, the loading screen and UIChange rescaling. Each test starts from the fresh engine
 * and save that Game provides. It opens a level with Open and reads widgets under "UI Root" by
 * path. Effects of a tap are asserted right after Click when they are immediate, and after
 * EngineHost.Run when they wait for frames or timers.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	public MenuTests()
	{
		// This runs after Game's constructor has reset the engine, so the hook that builds a level
		// by name is set anew for every test, before any Open or Back tap loads a menu scene.
		EngineHost.BuildLevel = MenuScenes.Build;
	}

	static void Open(string level)
	{
		// Loading alone is not enough for the asserts that follow. The tenth of a second of frames
		// lets the new scene's start code fill its labels and show or hide its panels.
		Application.LoadLevel(level);
		EngineHost.Run(0.1f);
	}

	static GameObject UI(string path)
	{
		// Transform.Find is used under the root because, unlike GameObject.Find, it also reaches
		// inactive children, which the tests need in order to assert that a tab or panel is
		// hidden.
		return GameObject.Find("UI Root").transform.Find(path).gameObject;
	}

	static string Text(string path)
	{
		return UI(path).GetComponent<UILabel>().text;
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		// Vectors are compared within a thousandth of a unit, because rescaled positions come out
		// of float arithmetic. The failure message shows both vectors.
		Assert.True(Vector3.Distance(expected, actual) < 0.001f, expected + " != " + actual);
	}

	/// <summary>
	/// Gold and diamonds are read from the save, not from a label, so a payout is checked where it
	/// is stored; labels are checked separately.
	/// </summary>
	static int Gold { get { return GameData.GetInt("gold"); } }
	static int Diamond { get { return GameData.GetInt("diamond"); } }

	[Fact]
	public void J7_OpenTheWelfareScreenSwitchTabsAndGoBack()
	{
		// Only the level name is set and no scene is built, so the later Back tap has ShopMenu to
		// return to. The welfare button is made by hand and given its DailyButton.
		Application.loadedLevelName = "ShopMenu";
		GameObject button = new GameObject("Welfare");
		button.AddComponent<DailyButton>();
		Click(button);
		EngineHost.Run(0.1f);
		// Daily opens on the Land tab with Tasks hidden. Each tab tap below shows its own page and
		// hides the one shown before.
		Assert.Equal("Daily", Application.loadedLevelName);
		Assert.True(UI("Land").activeSelf);
		Assert.False(UI("Tasks").activeSelf);

		Click(UI("TaskTab"));
		Assert.True(UI("Tasks").activeSelf);
		Assert.False(UI("Land").activeSelf);
		Click(UI("LottoTab"));
		Assert.True(UI("Lotto").activeSelf);
		Assert.False(UI("Tasks").activeSelf);

		Click(UI("Back"));
		EngineHost.Run(0.1f);
		Assert.Equal("ShopMenu", Application.loadedLevelName);
	}

	[Fact]
	public void J8_DailyTasksAreDrawnShowTheirProgressAndPayTheirGold()
	{
		Open("Daily");
		// These are the third task slot's goal and award, which the UI shows in its Describe2,
		// Schedule2, Reward2 and Get2 widgets. id_3 must lie in 1 to 5.
		int goal = GameData.GetInt("Goal_3"), award = GameData.GetInt("Award_3");
		Assert.InRange(GameData.GetInt("id_3"), 1, 5);
		// Meeting the goal exactly is enough: with KillEnemy equal to the goal, the schedule reads
		// (goal/goal) and the claim sprite is lingqu_1.
		GameData.SetInt("KillEnemy", goal);
		Click(UI("TaskTab"));
		EngineHost.Run(0.1f);
		Assert.Equal("Kill " + goal + " zombies", Text("Tasks/Describe2"));
		Assert.Equal("(" + goal + "/" + goal + ")", Text("Tasks/Schedule2"));
		Assert.Equal(award.ToString(), Text("Tasks/Reward2"));
		Assert.Equal("lingqu_1", UI("Tasks/Get2").GetComponent<UISprite>().spriteName);
		foreach (string describe in DailyTask.DescribeArray)
			Assert.NotEqual("", describe);

		// Two taps pay once. For example, with the fresh save's 5000 gold and an award of 300,
		// gold ends at 5300, the Gold label shows the same figure and the sprite turns to gou_1.
		Click(UI("Tasks/Get2"));
		Click(UI("Tasks/Get2"));
		Assert.Equal(5000 + award, Gold);
		Assert.Equal((5000 + award).ToString(), Text("Gold"));
		Assert.Equal("gou_1", UI("Tasks/Get2").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void J8_ATaskWhoseGoalIsNotMetPaysNothing()
	{
		Open("Daily");
		// Here the kill count is one short of the goal. The claim button stays hidden, and after
		// more frames the gold and the GetGold2 flag are unchanged.
		GameData.SetInt("KillEnemy", GameData.GetInt("Goal_3") - 1);
		Click(UI("TaskTab"));
		EngineHost.Run(0.1f);
		Assert.False(UI("Tasks/Get2").activeSelf);
		EngineHost.Run(0.1f);
		Assert.Equal(5000, Gold);
		Assert.Equal(0, GameData.GetInt("GetGold2"));
	}

	[Fact]
	public void J8_AGoldFigureGivesEachDigitItsOwnSlot()
	{
		Open("Daily");
		// Wire hooks the figure up to the Land page's widgets. After one step, the digits 2, 1 and
		// 5 of 215 sit in slots Gold0 to Gold2 at x 0, 31 and 50.
		DailyGoldNum figure = MenuScenes.Wire(UI("Land").AddComponent<DailyGoldNum>(), UI("Land"));
		figure.ShowNum = 215;
		EngineHost.Step(0.05f);
		Assert.Equal(0f, figure.Gold.transform.Find("Gold0").localPosition.x);
		Assert.Equal(31f, figure.Gold.transform.Find("Gold1").localPosition.x);
		Assert.Equal(50f, figure.Gold.transform.Find("Gold2").localPosition.x);
	}

	[Fact]
	public void J9_TheDiamondLotteryTakesTheStakeAndPaysTheDraw()
	{
		Open("Daily");
		Click(UI("LottoTab"));
		EngineHost.Run(0.1f);
		// Before any draw, the labels show a stake of 10 diamonds, 6 draws left and a top prize of
		// 20.
		Assert.Equal("10", Text("Lotto/pourDiaOb"));
		Assert.Equal("6", Text("Lotto/pourCountOb"));
		Assert.Equal("20", Text("Lotto/getMaxDiaOb"));

		// The second tap lands while the first draw runs and is refused. The 50 diamonds drop once
		// by the stake to 40, and PourCount drops once from 6 to 5.
		Click(UI("Lotto/Draw"));
		Click(UI("Lotto/Draw"));
		Assert.Equal(40, Diamond);
		Assert.Equal(5, GameData.GetInt("PourCount"));
		Assert.False(GameObject.Find("Camera").transform.Find("DiamondGuide").gameObject.activeSelf);
		// Once the draw settles, the five digit labels read as one number give the payout; for
		// example, "00015" parses to 15. The payout must be 5, 10, 15 or 20 and is added to the 40
		// left. The next stake then shows 20 with 5 draws left.
		EngineHost.Run(1.2f);
		string digits = "";
		for (int i = 0; i < 5; i++)
			digits += Text("Lotto/Digit" + i);
		int payout = int.Parse(digits);
		Assert.Contains(payout, new[] { 5, 10, 15, 20 });
		Assert.Equal(40 + payout, Diamond);
		Assert.Equal("5", Text("Lotto/pourCountOb"));
		Assert.Equal("20", Text("Lotto/pourDiaOb"));
	}

	[Fact]
	public void J9_TheLotteryNeedsTheStakeInDiamonds()
	{
		// Five diamonds are below the stake of 10, so the tap draws nothing: diamonds stay at 5
		// and PourCount stays at 6.
		GameData.SetInt("diamond", 5);
		Open("Daily");
		Click(UI("LottoTab"));
		EngineHost.Run(0.1f);
		Click(UI("Lotto/Draw"));
		EngineHost.Run(1.2f);
		Assert.Equal(5, Diamond);
		Assert.Equal(6, GameData.GetInt("PourCount"));
	}

	[Fact]
	public void J10_ChooseAChapterOnTheStripAndGoBack()
	{
		Open("WorldMap");
		GameObject strip = UI("Strip");
		// Pressing, moving the clip range to x 400 and tapping Stage2 while still pressed imitates
		// a drag. That tap during the drag must not leave the map.
		UIPanel panel = strip.GetComponent<UIPanel>();
		strip.SendMessage("OnPress", true);
		panel.clipRange = new Vector4(400f, 0f, 340f, 200f);
		EngineHost.Run(0.2f);
		Click(UI("Strip/Stage2"));
		// On release the strip settles with the clip at x 340 and the strip at -340. Stage2's
		// scale becomes 380.8, compared to two decimals.
		strip.SendMessage("OnPress", false);
		EngineHost.Run(0.5f);
		Assert.Equal("WorldMap", Application.loadedLevelName);
		Assert.Equal(340f, panel.clipRange.x);
		Assert.Equal(-340f, strip.transform.localPosition.x);
		Assert.Equal(380.8f, UI("Strip/Stage2").transform.localScale.x, 2);

		// Once the strip is at rest, a tap on Stage2 saves BigLevel 2 and opens the level choice.
		Click(UI("Strip/Stage2"));
		EngineHost.Run(0.1f);
		Assert.Equal(2, GameData.GetInt("BigLevel"));
		Assert.Equal("ChoiceSLevel", Application.loadedLevelName);

		Click(UI("back"));
		EngineHost.Run(0.1f);
		// Back leads from the level choice to ChoiceMedal. From there, Escape held for one run
		// goes back to the map.
		Assert.Equal("ChoiceMedal", Application.loadedLevelName);
		Input.SetKey(KeyCode.Escape, true);
		EngineHost.Run(0.1f);
		Input.SetKey(KeyCode.Escape, false);
		Assert.Equal("WorldMap", Application.loadedLevelName);
		// After this return to the map, Go saves BigLevel 1, not the 2 chosen earlier.
		Click(UI("Go"));
		EngineHost.Run(0.1f);
		Assert.Equal(1, GameData.GetInt("BigLevel"));
		Assert.Equal("ChoiceSLevel", Application.loadedLevelName);

		Open("ChoiceMedal");
		// The easy medal also leads to the level choice.
		Click(UI("easy"));
		EngineHost.Run(0.1f);
		Assert.Equal("ChoiceSLevel", Application.loadedLevelName);
	}

	[Fact]
	public void J11_ChooseALevelTheBossOrTheLuckyLevel()
	{
		// These set values per level for chapter 2. Levels 1 and 2 hold 5 and 3, so level 3 shows
		// its self_obj marker without the suo_ lock, and the boss stays hidden.
		GameData.SetInt("BigLevel", 2);
		GameData.SetInt("BigLevel2SmallLevel1", 5);
		GameData.SetInt("BigLevel2SmallLevel2", 3);
		Open("ChoiceSLevel");
		Assert.Equal("numb_2", UI("Chapter").GetComponent<UISprite>().spriteName);
		Assert.True(UI("Level3/self_obj").activeSelf);
		Assert.False(UI("Level3/suo_").activeSelf);
		Assert.False(UI("Boss").activeSelf);
		// Go starts level 3 by saving SmallLevel 3 and opening the shop.
		Click(UI("Go"));
		EngineHost.Run(0.1f);
		Assert.Equal(3, GameData.GetInt("SmallLevel"));
		Assert.Equal("ShopMenu", Application.loadedLevelName);

		Open("ChoiceSLevel");
		// The first tap on an unlocked level only selects it; a second tap on the same level
		// starts it.
		Click(UI("Level2"));
		EngineHost.Run(0.1f);
		Assert.Equal("ChoiceSLevel", Application.loadedLevelName);
		Click(UI("Level2"));
		EngineHost.Run(0.1f);
		Assert.Equal(2, GameData.GetInt("SmallLevel"));
		Assert.Equal("ShopMenu", Application.loadedLevelName);

		// A value for level 6 makes the boss available, and the boss level is saved as 7.
		GameData.SetInt("BigLevel2SmallLevel6", 4);
		Open("ChoiceSLevel");
		Click(UI("Boss"));
		EngineHost.Run(0.1f);
		Assert.Equal(7, GameData.GetInt("SmallLevel"));
		Assert.Equal("ShopMenu", Application.loadedLevelName);

		Open("ChoiceSLevel");
		// The lucky level stays shut while LuckyEnemy is below LuckyEnemyMax. Once they are equal,
		// a tap sets IsLuckLevel to 1 and opens the shop.
		Click(UI("Lucky"));
		Assert.Equal(0, GameData.GetInt("IsLuckLevel"));
		GameData.SetInt("LuckyEnemy", GameData.GetInt("LuckyEnemyMax"));
		Click(UI("Lucky"));
		EngineHost.Run(0.1f);
		Assert.Equal(1, GameData.GetInt("IsLuckLevel"));
		Assert.Equal("ShopMenu", Application.loadedLevelName);
	}

	[Fact]
	public void J11_ALockedLevelStaysShutAndACompletedChapterStartsAtItsFirstLevel()
	{
		GameData.SetInt("BigLevel", 2);
		GameData.SetInt("BigLevel2SmallLevel1", 5);
		GameData.SetInt("BigLevel2SmallLevel2", 3);
		Open("ChoiceSLevel");
		// Level 4 comes after level 3 and is locked. Two taps neither select nor start it, and
		// SmallLevel keeps the fresh save's 0.
		Assert.True(UI("Level4/suo_").activeSelf);
		Click(UI("Level4"));
		Click(UI("Level4"));
		EngineHost.Run(0.1f);
		Assert.Equal("ChoiceSLevel", Application.loadedLevelName);
		Assert.Equal(0, GameData.GetInt("SmallLevel"));

		// All seven levels at 6 plus mapLock2 set mark chapter 2 as done. Go then starts level 1
		// even after a tap on level 3.
		for (int i = 1; i <= 7; i++)
			GameData.SetInt("BigLevel2SmallLevel" + i, 6);
		GameData.SetInt("mapLock2", 1);
		Open("ChoiceSLevel");
		Click(UI("Level3"));
		Click(UI("Go"));
		EngineHost.Run(0.1f);
		Assert.Equal(1, GameData.GetInt("SmallLevel"));
		Assert.Equal("ShopMenu", Application.loadedLevelName);

		// Emptying level 4 and reopening the screen changes nothing saved: the screen stays open
		// and SmallLevel keeps the 1 from before.
		GameData.SetInt("BigLevel2SmallLevel4", 0);
		Open("ChoiceSLevel");
		Assert.Equal("ChoiceSLevel", Application.loadedLevelName);
		Assert.Equal(1, GameData.GetInt("SmallLevel"));
	}

	[Fact]
	public void J12_TheSlotMachinePaysTheGoldAndBothDiamondReels()
	{
		Open("ChoiceMedal");
		// Opening the slot turns off the easy medal's collider and clears LottoIn.isStart_; Exit
		// turns both back on.
		Click(UI("SlotButton"));
		EngineHost.Run(0.1f);
		Assert.True(UI("Slot").activeSelf);
		Assert.False(UI("easy").GetComponent<BoxCollider>().enabled);
		Assert.False(LottoIn.isStart_);

		// The gold reel takes 800 at once (5000 to 4200) and pays GoldButton.LucyNum after it
		// stops. PrizeDigits gets one child per digit, so a prize of 500 gives three.
		Click(UI("Slot/GoldButton"));
		Assert.Equal(4200, Gold);
		EngineHost.Run(1.5f);
		Assert.Equal(4200 + GoldButton.LucyNum, Gold);
		Assert.True(UI("Slot/winGold").activeSelf);
		Assert.Equal(GoldButton.LucyNum.ToString(), Text("Slot/wingoldLabel"));
		Assert.Equal(GoldButton.LucyNum.ToString().Length, UI("Slot/PrizeDigits").transform.childCount);

		// The first diamond reel takes 4 (50 to 46) and the second takes 10. Each prize is added
		// after 1.5 seconds, and SlotMachine counts all three spins.
		Click(UI("Slot/DiamondOne"));
		Assert.Equal(46, Diamond);
		EngineHost.Run(1.5f);
		int afterOne = 46 + DiamonButtonOne.LuckNumOne;
		Assert.Equal(afterOne, Diamond);
		Assert.Equal(DiamonButtonOne.LuckNumOne.ToString(), Text("Slot/winDiamondOne"));

		Click(UI("Slot/DiamondTwo"));
		Assert.Equal(afterOne - 10, Diamond);
		EngineHost.Run(1.5f);
		Assert.Equal(afterOne - 10 + DiamonButtonTwo.LucyNumTwo, Diamond);
		Assert.Equal(3, GameData.GetInt("SlotMachine"));

		Click(UI("Slot/Exit"));
		Assert.False(UI("Slot").activeSelf);
		Assert.True(UI("easy").GetComponent<BoxCollider>().enabled);
		Assert.True(LottoIn.isStart_);
	}

	[Fact]
	public void J12_J13_WithoutEnoughGoldOrDiamondsNoSlotOrDialStarts()
	{
		// 700 gold is below the gold reel's 800, and 3 diamonds are below the first diamond reel's
		// 4, so each tap shows its not-enough notice. The diamond notice replaces the gold one.
		GameData.SetInt("gold", 700);
		GameData.SetInt("diamond", 3);
		Open("ChoiceMedal");
		Click(UI("SlotButton"));
		EngineHost.Run(0.1f);
		Click(UI("Slot/GoldButton"));
		Assert.True(UI("Slot/NEnoughGold").activeSelf);
		Click(UI("Slot/DiamondOne"));
		Assert.True(UI("Slot/NEnoughDiamond").activeSelf);
		Assert.False(UI("Slot/NEnoughGold").activeSelf);

		// The dial checks the stake the same way. With a diamond bet picked, Rock shows the dial's
		// own notice and does not start turning. After 5.5 seconds the save is unchanged and no
		// slot spin has been counted.
		Click(UI("Dial/DiamondOneLeft"));
		Click(UI("Dial/Rock"));
		Assert.True(UI("Dial/NEnoughDiamond").activeSelf);
		Assert.False(rockbegin.isMove);
		EngineHost.Run(5.5f);
		Assert.Equal(700, Gold);
		Assert.Equal(3, Diamond);
		Assert.Equal(0, GameData.GetInt("SlotMachine"));
	}

	[Fact]
	public void J12_J13_ASecondSpinWhileOneRunsIsRefused()
	{
		Open("ChoiceMedal");
		Click(UI("SlotButton"));
		EngineHost.Run(0.1f);
		// Taps while the gold reel runs are refused: a second spin, the diamond reel and Exit
		// leave gold, diamonds and the open panel as they were, and only one spin is counted.
		Click(UI("Slot/GoldButton"));
		Click(UI("Slot/GoldButton"));
		Click(UI("Slot/DiamondOne"));
		Click(UI("Slot/Exit"));
		Assert.Equal(4200, Gold);
		Assert.Equal(50, Diamond);
		Assert.True(UI("Slot").activeSelf);
		EngineHost.Run(1.5f);
		Assert.Equal(1, GameData.GetInt("SlotMachine"));
		int gold = Gold;

		// A second bet and Rock tapped while the dial turns are refused. The left bet stays and
		// the right one is not taken. Once the dial stops, gold has moved by exactly one 800 bet,
		// won or lost.
		Click(UI("Dial/GoldLeft"));
		Click(UI("Dial/Rock"));
		EngineHost.Run(1f);
		Click(UI("Dial/GoldRight"));
		Click(UI("Dial/Rock"));
		Assert.True(GoldLeft.isLeft);
		Assert.False(GoldRight.isRight);
		EngineHost.Run(4.5f);
		Assert.False(rockbegin.isMove);
		Assert.Equal(800, Math.Abs(Gold - gold));
	}

	[Fact]
	public void J13_TheDialSettlesTheBetOnTheSideItStopsOn()
	{
		Open("ChoiceMedal");
		// Picking the left gold bet changes its sprite to leftdown. Rock then turns the dial for
		// just over five seconds.
		Click(UI("Dial/GoldLeft"));
		Assert.Equal("leftdown", UI("Dial/name_left").GetComponent<UISprite>().spriteName);
		Click(UI("Dial/Rock"));
		Assert.True(rockbegin.isMove);
		EngineHost.Run(5.3f);
		Assert.False(rockbegin.isMove);
		// labelleft shows which side the dial stopped on. A left stop adds 800 to the 5000 (5800),
		// a right stop loses the bet (4200), and the matching notice is shown.
		bool left = UI("Dial/labelleft").activeSelf;
		Assert.Equal(left ? 5800 : 4200, Gold);
		Assert.Equal(left, UI("Dial/goldwin").activeSelf);
		Assert.Equal(!left, UI("Dial/goldlose").activeSelf);
	}

	[Fact]
	public void J16_ARankUpShowsTheNewRankAndPaysItsDiamonds()
	{
		// A militaryValue of 3 makes levelUpActive on the active panel raise the rank from 1 to 2
		// and add 2 diamonds to the 50, giving 52.
		GameData.SetInt("militaryValue", 3);
		GameObject ui = new GameObject("UI Root");
		LevelUp up = MenuScenes.RankUp(ui);
		up.gameObject.SetActive(true);
		up.levelUpActive();
		EngineHost.Step(0.05f);
		Assert.Equal(52, Diamond);
		Assert.Equal(2, GameData.GetInt("MilitaryLevel"));
		// The description is compared with its line breaks removed. The rank button stays off
		// while the panel shows.
		Assert.Equal(up.funDecribe[1], Text("MilitaryUp/decribeOb").Replace("\n", ""));
		Assert.Equal("Rank 1", Text("MilitaryUp/UpName1"));
		Assert.Equal("Rank 2", Text("MilitaryUp/UpName2"));
		Assert.Equal("military_rank_2", UI("MilitaryUp/UpIcon2").GetComponent<UISprite>().spriteName);
		Assert.False(up.militaryBtn[0].enabled);

		// Confirming re-enables the rank button, hides the panel and shows share. It also fills
		// the rank page for the next rank: progress 3/6, an empty bar, the names Rank 2 and Rank
		// 3, and the next description split over three labels.
		Click(up.sureBtn);
		Assert.True(up.militaryBtn[0].enabled);
		Assert.False(up.gameObject.activeSelf);
		Assert.True(up.share.activeSelf);
		Assert.Equal("3/6", up.progressFont.GetComponent<UILabel>().text);
		Assert.Equal(0f, up.progressFg.GetComponent<UISprite>().fillAmount);
		Assert.Equal("Rank 2", up.militaryName.GetComponent<UILabel>().text);
		Assert.Equal("Rank 3", up.militaryName1.text);
		Assert.Equal(up.funDecribe[2], up.militaryInfo.text + up.militaryInfo2.text + up.militaryInfo3.text);
		Assert.Equal(BillListener.BitmapType.Bitmap_Two, BillListener.Instance.bitmap_type);
	}

	[Fact]
	public void J17_TheLoadingScreenLoadsTheNormalBossOrLuckyLevel()
	{
		GameData.SetInt("BigLevel", 2);
		GameData.SetInt("SmallLevel", 3);
		// Chapter 2, level 3: the tip begins with the enemy name shown beside it.
		Open("Loading");
		string tip = Text("tips").Replace("\n", "");
		Assert.StartsWith("Tip about the enemy " + Text("Lable_EnemyName"), tip);
		// A tap right after opening has loaded nothing even three seconds later; a second tap then
		// loads Level2.
		Click(UI("clickContinue"));
		EngineHost.Run(3f);
		Assert.Equal("Loading", Application.loadedLevelName);
		Click(UI("clickContinue"));
		EngineHost.Run(0.1f);
		Assert.Equal("Level2", Application.loadedLevelName);

		// SmallLevel 7 loads Level2_boss. Each later Open runs 2.1 seconds of frames before the
		// tap that continues.
		GameData.SetInt("SmallLevel", 7);
		Open("Loading");
		EngineHost.Run(2.1f);
		Click(UI("clickContinue"));
		EngineHost.Run(0.1f);
		Assert.Equal("Level2_boss", Application.loadedLevelName);

		// IsLuckLevel takes precedence over chapter and level: scenes_lucky is loaded, and the
		// flag is cleared to 0 on the way.
		GameData.SetInt("IsLuckLevel", 1);
		Open("Loading");
		EngineHost.Run(2.1f);
		Click(UI("clickContinue"));
		EngineHost.Run(0.1f);
		Assert.Equal("scenes_lucky", Application.loadedLevelName);
		Assert.Equal(0, GameData.GetInt("IsLuckLevel"));
	}

	[Fact]
	public void J37_UIChangeRescalesAHierarchyFromItsDesignScreen()
	{
		GameObject root = new GameObject("UI Root");
		UIChange change = root.AddComponent<UIChange>();
		change.anniu_btn = new UIAtlas();
		change.mm_btn = new UIAtlas();
		GameObject panel = TitleScene.Child(root, "Panel");
		panel.transform.localPosition = new Vector3(400f, 270f, 0f);
		GameObject button = TitleScene.Child(panel, "Button");
		button.transform.localPosition = new Vector3(200f, 540f, 0f);
		button.transform.localScale = new Vector3(100f, 54f, 1f);
		UISprite sprite = button.AddComponent<UISprite>();
		sprite.atlas = change.anniu_btn;
		sprite.pivot = UIWidget.Pivot.TopLeft;
		button.AddComponent<BoxCollider>().size = new Vector3(80f, 27f, 0f);
		GameObject label = TitleScene.Child(panel, "Label");
		label.AddComponent<UILabel>();
		label.transform.localScale = new Vector3(40f, 27f, 1f);
		EngineHost.Step(0.05f);

		// In this case UIChange scales x by a quarter and y by 80/270. The panel at (400, 270)
		// goes to (100, 80) and the button at (200, 540) goes to (50, 160).
		Near(new Vector3(100f, 80f, 0f), panel.transform.localPosition);
		Near(new Vector3(50f, 160f, 0f), button.transform.localPosition);
		Near(new Vector3(25f, 16f, 1f), button.transform.localScale);
		Near(new Vector3(20f, 8f, 0f), button.GetComponent<BoxCollider>().size);
		// The sprite on anniu_btn is moved to mm_btn with a centred pivot. The collider (80, 27)
		// and both scales shrink by the same factors, and z is kept.
		Assert.Same(change.mm_btn, sprite.atlas);
		Assert.Equal(UIWidget.Pivot.Center, sprite.pivot);
		Near(new Vector3(10f, 8f, 1f), label.transform.localScale);
	}
}
