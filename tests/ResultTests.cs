// The end of a battle and the lucky level: pause (J31), the win and lose screens and the weapon offer
// (J32), the lucky bonus level (J33).
using UnityEngine;
using Xunit;

public class ResultTests : Game
{
	// A chapter's dialog queued by a win is a static the world map would clear.
	public override void Dispose()
	{
		NPCDialog.isDialog = false;
		base.Dispose();
	}

	// A tap on the device (the "tap to go on" prompts read touches).
	static void Tap()
	{
		// Only the touch's phase is set; a tenth of a second of frames lets the prompt see it.
		Input.SetTouches(new Touch { phase = TouchPhase.Began });
		EngineHost.Run(0.1f);
	}

	static void Escape()
	{
		// The key is down for exactly one step, which J31 counts as one pause toggle per call.
		Input.SetKey(KeyCode.Escape, true);
		EngineHost.Step(0.05f);
		Input.SetKey(KeyCode.Escape, false);
	}

	// A result screen is shown and its buttons are on (they wait for its animation).
	static bool Ready(GameObject panel)
	{
		// For the result panels, the first collider found is the Again button's.
		return panel.activeInHierarchy && panel.GetComponentInChildren<BoxCollider>().enabled;
	}

	// The weapon offer comes only for a weapon not owned yet.
	static void OwnWeapons(params int[] except)
	{
		// Indexes 1 to 15 of ButtonName are marked owned unless listed; index 0 is not touched.
		// OwnWeapons(2) leaves only index 2 unowned, so the offer has that weapon to sell.
		for (int i = 1; i < 16; i++)
			GameData.SetInt(LookAndBug.ButtonName[i], System.Array.IndexOf(except, i) < 0 ? 1 : 0);
	}

	// The battle ends: the wall is broken, the lose prompt comes, a tap shows the lose screen.
	static void Lose()
	{
		// Health 0 ends the battle as lost, and the prompt must come within two seconds.
		BattleScene.Wall.health = 0;
		Assert.True(EngineHost.RunUntil(() => ResultScene.LosePrompt.activeSelf, 2f));
		Tap();
	}

	[Fact]
	public void J31_PauseStopsTheBattle_BackResumesIt_ExitQuitsToTheLevelChoice()
	{
		// Three seconds of battle give enemyArray a first enemy to watch.
		ResultScene.Build(1, 1);
		EngineHost.Run(3f);
		// While the camera takes only the Guide layer, Escape is ignored; with all layers (-1) it
		// pauses.
		ResultScene.Cam.eventReceiverMask.value = 1 << LayerMask.NameToLayer("Guide");
		Escape();
		Assert.False(ResultScene.Pause.activeSelf);
		ResultScene.Cam.eventReceiverMask.value = -1;
		Escape();
		Assert.True(ResultScene.Pause.activeSelf);
		Assert.Equal(GameState.PAUSE, TotalManager.GAMESTATE);
		// While paused, the enemy keeps its position over a second. After resuming, it moves
		// within half a second.
		Vector3 at = ProduceEnemy.enemyArray[0].transform.position;
		EngineHost.Run(1f);
		Assert.Equal(at, ProduceEnemy.enemyArray[0].transform.position);

		Escape();
		Assert.False(ResultScene.Pause.activeSelf);
		Assert.Equal(GameState.RUN, TotalManager.GAMESTATE);
		EngineHost.Run(0.5f);
		Assert.NotEqual(at, ProduceEnemy.enemyArray[0].transform.position);

		// The pause button stops time (timeScale 0). Exit sets it back to 1 and leaves for the
		// level choice.
		Click("UI Root/PauseButton");
		Assert.Equal(0f, Time.timeScale);
		Click("UI Root/PausePanel/Exit");
		EngineHost.Step(0.05f);
		Assert.Equal("ChoiceSLevel", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void J32_AWinIsGradedByTheWallsHealth_ItsGoldIsSaved_AgainKeepsTheLevel()
	{
		ResultScene.Build(1, 2);
		OwnWeapons();
		EngineHost.Run(1f);
		int gold = GameData.GetInt("gold");
		// Wall health of 900 out of 1000 gives grade msg_a and the label 90%. The level stores 6
		// and militaryValue is 1.
		BattleScene.Wall.health = 900;
		TotalManager.zombieCoin = 200;
		TotalManager.GAMESTATE = GameState.WIN;
		Assert.True(EngineHost.RunUntil(() => ResultScene.WinPrompt.activeSelf, 2f));
		Tap();
		Assert.True(EngineHost.RunUntil(() => Ready(ResultScene.WinPanel), 5f));

		Assert.Equal("msg_a", GameObject.Find("UI Root/WinPanel/Grade").GetComponent<UISprite>().spriteName);
		Assert.Equal(6, GameData.GetInt("BigLevel1SmallLevel2"));
		Assert.Equal(1, GameData.GetInt("militaryValue"));
		Assert.Equal("90%", GameObject.Find("UI Root/WinPanel/Blood").GetComponent<UILabel>().text);
		// 200 kill gold + 64 rank bonus (32% at rank 1) + 170 grade bonus (85%); the kill gold is already in the purse.
		Assert.Equal("434", GameObject.Find("UI Root/WinPanel/Gold").GetComponent<UILabel>().text);
		// The purse therefore grows by the bonuses only: 64 + 170 = 234.
		Assert.Equal(gold + 234, GameData.GetInt("gold"));
		// Again keeps SmallLevel 2 and returns by way of the shop.
		Click("UI Root/WinPanel/Again");
		EngineHost.Step(0.05f);
		Assert.Equal("ShopMenu", Application.loadedLevelName);
		Assert.Equal(2, GameData.GetInt("SmallLevel"));
	}

	[Fact]
	public void J32_AFlawlessWinOfAChaptersLastLevel_UnlocksTheMap_AndNextGoesToTheNextChapter_WhoseFirstLevelCountsOnItsOwn()
	{
		ResultScene.Build(1, 1);
		OwnWeapons();
		EngineHost.Run(1f);
		// Setting SmallLevel to 7 after the build makes the win count for the chapter's last
		// level. The untouched wall gives msg_s.
		GameData.SetInt("SmallLevel", 7);
		int diamond = GameData.GetInt("diamond");
		TotalManager.zombieCoin = 100;
		TotalManager.GAMESTATE = GameState.WIN;
		Assert.True(EngineHost.RunUntil(() => ResultScene.WinPrompt.activeSelf, 2f));
		Tap();
		Assert.True(EngineHost.RunUntil(() => Ready(ResultScene.WinPanel), 5f));

		Assert.Equal("msg_s", GameObject.Find("UI Root/WinPanel/Grade").GetComponent<UISprite>().spriteName);
		Assert.Equal(7, GameData.GetInt("BigLevel1SmallLevel7"));
		// Winning level 7 unlocks map 1, sets Military_12, adds one diamond, shows Share and
		// queues the dialog that Dispose clears.
		Assert.Equal(1, GameData.GetInt("mapLock1"));
		Assert.Equal(1, GameData.GetInt("Military_12"));
		Assert.Equal(diamond + 1, GameData.GetInt("diamond"));
		Assert.True(ResultScene.WinPanel.transform.parent.Find("Share").gameObject.activeSelf);
		Assert.True(NPCDialog.isDialog);
		// Next goes to the map with chapter 2, level 1 saved.
		Click("UI Root/WinPanel/Next");
		EngineHost.Step(0.05f);
		Assert.Equal("WorldMap", Application.loadedLevelName);
		Assert.Equal(2, GameData.GetInt("BigLevel"));
		Assert.Equal(1, GameData.GetInt("SmallLevel"));

		// A flawless win of 2-1 is that stage's first top grade: it earns its own gem.
		EngineHost.Reset();
		// The save outlives EngineHost.Reset, so the diamond won above still counts. The stage's
		// own gem brings the total to diamond + 2, shows as 1 on the panel and sets Level_SS7.
		ResultScene.Build(2, 1);
		EngineHost.Run(1f);
		TotalManager.GAMESTATE = GameState.WIN;
		Assert.True(EngineHost.RunUntil(() => ResultScene.WinPrompt.activeSelf, 2f));
		Tap();
		Assert.True(EngineHost.RunUntil(() => Ready(ResultScene.WinPanel), 5f));
		Assert.Equal("1", GameObject.Find("UI Root/WinPanel/Diamond").GetComponent<UILabel>().text);
		Assert.Equal(diamond + 2, GameData.GetInt("diamond"));
		Assert.Equal(1, GameData.GetInt("Level_SS7"));
	}

	[Fact]
	public void J32_ALossShowsItsScreen_AndAgainGoesBackToTheShop()
	{
		ResultScene.Build(1, 1);
		OwnWeapons();
		EngineHost.Run(1f);
		// On a loss, the 30 coins show as the gold earned and the broken wall shows as 0 blood;
		// Military_11 is set. With every weapon owned, no offer comes.
		TotalManager.zombieCoin = 30;
		Lose();
		Assert.True(EngineHost.RunUntil(() => Ready(ResultScene.LosePanel), 5f));
		Assert.Equal("0", GameObject.Find("UI Root/LosePanel/Blood").GetComponent<UILabel>().text);
		Assert.Equal("30", GameObject.Find("UI Root/LosePanel/Gold").GetComponent<UILabel>().text);
		Assert.Equal(1, GameData.GetInt("Military_11"));
		Assert.False(ResultScene.Offer.activeSelf);
		Click("UI Root/LosePanel/Again");
		EngineHost.Step(0.05f);
		Assert.Equal("ShopMenu", Application.loadedLevelName);
	}

	[Fact]
	public void J32_TheOfferSellsTheWeaponForSeventyPercentOfItsGoldPrice_ThenTheLoseScreenLeadsToTheLevelChoice()
	{
		ResultScene.Build(1, 1);
		// With weapon 2 unowned, the offer replaces the lose panel at 4200 against 6000, which is
		// seventy percent.
		OwnWeapons(2);
		EngineHost.Run(1f);
		Lose();
		Assert.True(EngineHost.RunUntil(() => ResultScene.Offer.activeSelf, 5f));
		Assert.False(ResultScene.LosePanel.activeSelf);
		EngineHost.Run(0.1f);
		Assert.Equal("￥4200", GameObject.Find("UI Root/Push/Money").GetComponent<UILabel>().text);
		Assert.Equal("￥6000", GameObject.Find("UI Root/Push/MoneyT").GetComponent<UILabel>().text);
		// Buying in gold takes 4200 from 5000, leaving 800, marks Weapon2 as owned and shows the
		// Buy page. Its Ok closes the offer and brings back the lose panel within a second.
		Click("UI Root/Push/BuyButton");
		Assert.Equal(800, GameData.GetInt("gold"));
		Assert.Equal(1, GameData.GetInt("Weapon2"));
		Assert.True(GameObject.Find("UI Root/Push/Panel/Buy").activeSelf);
		Click("UI Root/Push/Panel/Buy/Ok");
		Assert.False(ResultScene.Offer.activeSelf);
		Assert.True(EngineHost.RunUntil(() => Ready(ResultScene.LosePanel), 1f));
		Click("UI Root/LosePanel/Choice");
		EngineHost.Step(0.05f);
		Assert.Equal("ChoiceSLevel", Application.loadedLevelName);
	}

	[Fact]
	public void J32_WithoutDiamondsTheOfferOpensTheShopAndStopsItsClock_ThenSellsForDiamonds()
	{
		ResultScene.Build(1, 1);
		// With weapon 15 unowned, the price is in diamonds, as the zuanshi_1 icon shows.
		OwnWeapons(15);
		EngineHost.Run(1f);
		Lose();
		Assert.True(EngineHost.RunUntil(() => ResultScene.Offer.activeSelf, 5f));
		EngineHost.Run(2f);
		Assert.Equal("zuanshi_1", GameObject.Find("UI Root/Push/jinbi_1").GetComponent<UISprite>().spriteName);
		// With 50 diamonds the buy fails and leaves the save alone. It opens the level shop, and
		// while the shop is open the offer's countdown stays frozen.
		Click("UI Root/Push/BuyButton");
		Assert.Equal(0, GameData.GetInt("Weapon15"));
		Assert.Equal(50, GameData.GetInt("diamond"));
		Assert.True(ResultScene.Shop.activeSelf);
		UILabel clock = GameObject.Find("UI Root/Push/Time").GetComponent<UILabel>();
		string left = clock.text;
		EngineHost.Run(2f);
		Assert.Equal(left, clock.text);

		// With 100 diamonds set, closing the shop refreshes its Diamond label and restarts the
		// clock. The buy then costs 70, leaving 30.
		GameData.SetInt("diamond", 100);
		Click("UI Root/LevelShop/Close");
		Assert.False(ResultScene.Shop.activeSelf);
		Assert.Equal("100", ResultScene.Shop.transform.Find("Diamond").GetComponent<UILabel>().text);
		EngineHost.Run(2f);
		Assert.NotEqual(left, clock.text);
		Click("UI Root/Push/BuyButton");
		Assert.Equal(30, GameData.GetInt("diamond"));
		Assert.Equal(1, GameData.GetInt("Weapon15"));
	}

	[Fact]
	public void J33_TheLuckyLevelSendsGoldZombiesUntilItsTimeRunsOut_ThenIsWonWithTheirGold()
	{
		// The first visit saves LuckyTime 1 and LuckyEnemyMax 200.
		ResultScene.BuildLucky();
		Assert.Equal(1, GameData.GetInt("LuckyTime"));
		Assert.Equal(200, GameData.GetInt("LuckyEnemyMax"));
		// Between Hold and Release, 170 seconds pass in 0.1 steps. The level still runs and has
		// earned coins, and it must end within 11 more seconds.
		BattleScene.Hold(new Vector3(0f, 0f, 1f));
		EngineHost.Run(170f, 0.1f);
		Assert.Equal(GameState.RUN, TotalManager.GAMESTATE);
		Assert.True(TotalManager.zombieCoin > 0);
		Assert.True(EngineHost.RunUntil(() => TotalManager.GAMESTATE != GameState.RUN, 11f, 0.1f));
		BattleScene.Release();
		// The end sets DailyLucky, and the wall keeps all 1000 health. The win screen's KillGold
		// equals the coins, and the purse grows by more than them.
		Assert.Equal(1, GameData.GetInt("DailyLucky"));
		Assert.Equal(1000, BattleScene.Wall.health);
		int gold = GameData.GetInt("gold");
		Assert.True(EngineHost.RunUntil(() => ResultScene.WinPrompt.activeSelf, 2f));
		Tap();
		Assert.True(EngineHost.RunUntil(() => Ready(ResultScene.WinPanel), 5f));
		Assert.Equal(TotalManager.zombieCoin.ToString(), GameObject.Find("UI Root/WinPanel/KillGold").GetComponent<UILabel>().text);
		Assert.True(GameData.GetInt("gold") > gold + TotalManager.zombieCoin);
	}

	[Fact]
	public void J33_EachVisitRaisesTheLuckyCount_WhichStopsAtSix()
	{
		// Starting from 5, a visit raises LuckyTime to 6, LuckyEnemyMax to 1000 and the first gold
		// zombie's health to 2500; a further visit leaves LuckyTime at 6.
		GameData.SetInt("LuckyTime", 5);
		ResultScene.BuildLucky();
		Assert.Equal(6, GameData.GetInt("LuckyTime"));
		Assert.Equal(1000, GameData.GetInt("LuckyEnemyMax"));
		EngineHost.Run(2f);
		Assert.Equal(2500, ProduceEnemy.enemyArray[0].attributes.health);
		EngineHost.Reset();
		ResultScene.BuildLucky();
		Assert.Equal(6, GameData.GetInt("LuckyTime"));
	}
}
