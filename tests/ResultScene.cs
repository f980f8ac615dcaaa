// The host's part for the end of a battle (engine scenes are not written): adds to a battle scene
// (BattleScene.Build) what it holds besides the fight, joined as the scene joins them.
//
// Use: ResultScene.Build(bigLevel, smallLevel) - the battle, then under "UI Root": the pause button and its
// panel (PauseButton, PauseBack, PauseExit); "GameOver" with the two "tap to go on" prompts (ResultPre) in
// front of the win panel (Win, WinNum, WinButton "Again"/"Next") and the lose panel (LoseNum, LoseAgain,
// LoseChoice); the weapon offer "Push" and the in-level shop it opens (LevelShopBack).
// ResultScene.BuildLucky() builds the lucky level "scenes_lucky" the same way, with the lucky spawner
// (OpenWeal turns on WealManage, which sends gold zombies down three paths) in place of the level's own.
using System.Collections.Generic;
using UnityEngine;

public static class ResultScene
{
	public static GameObject Pause, WinPrompt, LosePrompt, WinPanel, LosePanel, Offer, Shop;
	public static UICamera Cam;

	public static void Build(int bigLevel, int smallLevel)
	{
		BattleScene.Build(bigLevel, smallLevel);
		GameObject ui = BattleScene.UI;
		Cam = ui.GetComponentInChildren<UICamera>();

		GameObject pauseBtn = Button(ui, "PauseButton");
		Pause = Panel(ui, "PausePanel");
		pauseBtn.AddComponent<PauseButton>().pause = Pause;
		pauseBtn.GetComponent<PauseButton>().camera_ = Cam;
		PauseBack back = Button(Pause, "Back").AddComponent<PauseBack>();
		back.pause = Pause;
		back.camera_ = Cam;
		Button(Pause, "Exit").AddComponent<PauseExit>();

		WinPanel = Panel(ui, "WinPanel");
		LosePanel = Panel(ui, "LosePanel");
		Offer = Panel(ui, "Push");
		WinPrompt = Panel(ui, "WinPrompt");
		WinPrompt.AddComponent<ResultPre>().resultOb = WinPanel;
		LosePrompt = Panel(ui, "LosePrompt");
		LosePrompt.AddComponent<ResultPre>().resultOb = LosePanel;
		GameOver over = TitleScene.Child(ui, "GameOver").AddComponent<GameOver>();
		over.Win = WinPrompt;
		over.Lose = LosePrompt;
		over.winOb = WinPanel;
		over.loseOb = LosePanel;
		over.camera_ = Cam;

		Win win = WinPanel.AddComponent<Win>();
		win.Score_ = TitleScene.Child(WinPanel, "Grade").AddComponent<UISprite>();
		win.scoreTar = win.Score_.gameObject;
		win.shakeTar = WinPanel;
		win.push = Offer;
		win.camera_ = Cam;
		win.leftScore = Slides(WinPanel, "Left", -400f);
		win.rightScore = Slides(WinPanel, "Right", 400f);
		win.luckyLevel = TitleScene.Child(WinPanel, "LuckyLevel");
		win.militaryUp = MenuScenes.RankUp(ui).gameObject;
		win.share = Panel(ui, "Share");
		GameObject again = Button(WinPanel, "Again"), next = Button(WinPanel, "Next");
		WinButton a = again.AddComponent<WinButton>(), n = next.AddComponent<WinButton>();
		a.type_ = WinButton.ButtonType.ButtonType_Again;
		n.type_ = WinButton.ButtonType.ButtonType_Next;
		a.sprite = again.GetComponent<UISprite>();
		n.sprite = next.GetComponent<UISprite>();
		win.BtnArray = new BoxCollider[] { again.collider as BoxCollider, next.collider as BoxCollider };
		MenuScenes.Wire(TitleScene.Child(WinPanel, "Numbers").AddComponent<WinNum>(), WinPanel);

		LoseNum lose = LosePanel.AddComponent<LoseNum>();
		lose.Lose = LosePanel;
		lose.push = Offer;
		lose.camera_ = Cam;
		lose.shakeTar = LosePanel;
		lose.scoreTar = TitleScene.Child(LosePanel, "Grade");
		lose.leftScore = Slides(LosePanel, "Left", -400f);
		lose.rightScore = Slides(LosePanel, "Right", 400f);
		lose.luckyLevel = TitleScene.Child(LosePanel, "LuckyLevel");
		MenuScenes.Wire(lose, LosePanel);
		GameObject retry = Button(LosePanel, "Again"), choice = Button(LosePanel, "Choice");
		retry.AddComponent<LoseAgain>().sprite = retry.GetComponent<UISprite>();
		choice.AddComponent<LoseChoice>().sprite = choice.GetComponent<UISprite>();
		lose.BtnArray = new BoxCollider[] { retry.collider as BoxCollider, choice.collider as BoxCollider };

		Shop = Panel(ui, "LevelShop");
		GameObject shopBack = Panel(ui, "ShopBack");
		LevelShopBack close = Button(Shop, "Close").AddComponent<LevelShopBack>();
		close.shop = Shop;
		close.PushBK = shopBack;
		close.camera_ = Cam;
		MenuScenes.Wire(close, Shop, "GoldNum=Gold");

		// The offer: a dialog panel with its three pages (leave, bought, time is up), the price labels and icons.
		Push push = Offer.AddComponent<Push>();
		push.panel = TitleScene.Child(Offer, "Panel");
		push.Back = Panel(push.panel, "Back");
		push.Buy = Panel(push.panel, "Buy");
		push.End = Panel(push.panel, "End");
		push.panel.SetActive(false);
		push.BackButton = Button(Offer, "BackButton");
		push.BuyButton = Button(Offer, "BuyButton");
		push.backbutton = new GameObject[] { Button(push.Back, "Yes"), Button(push.Back, "No") };
		push.buybutton = new GameObject[] { Button(push.Buy, "Ok") };
		push.endbutton = new GameObject[] { Button(push.End, "Ok") };
		push.shop = new GameObject[] { Shop, shopBack };
		push.win = WinPanel;
		push.lose = LosePanel;
		MenuScenes.Wire(push, Offer, "lable=Time");
		TitleScene.Child(Offer, "guang");
		foreach (string label in new[] { "Money", "MoneyT", "WeaponDescribe", "WeaponName" })
			TitleScene.Child(Offer, label).AddComponent<UILabel>();
		TitleScene.Child(Offer, "jinbi_1").AddComponent<UISprite>();
		TitleScene.Child(Offer, "jinbi_2").AddComponent<UISprite>();
	}

	/// <summary>The lucky level: the battle's paths (and a third one between them) walked by the lucky spawner.</summary>
	public static WealManage BuildLucky()
	{
		Build(1, 1);
		Application.loadedLevelName = "scenes_lucky";
		// The lucky zombie (the last of XmlData/Enemy/WealLevel1): a gold zombie, paying for hits, leaving at the wall.
		BattleScene.Zombie("Z1_zombie_Z013", typeof(MoneyEnemy));
		((GameObject)Resources.Load("Prefabs_Monster/Z1_zombie_Z013")).GetComponent<MoneyEnemy>().type = "GoldZombie";
		GameObject produce = new GameObject("WealManage");
		produce.SetActive(false);
		WealManage weal = produce.AddComponent<WealManage>();
		List<Transform> paths = new List<Transform>(BattleScene.Spawner.PathTran);
		GameObject middle = TitleScene.Child(produce, "Path3");
		foreach (Vector3 p in new[] { new Vector3(0f, 0f, 14f), new Vector3(0f, 0f, 6f), new Vector3(0f, 0f, 0f) })
			TitleScene.Child(middle, "Point").transform.position = p;
		middle.AddComponent<PathNode>();
		paths.Add(middle.transform);
		foreach (Transform t in paths)
			t.parent = produce.transform;
		weal.PathTran = paths.ToArray();
		weal.pathEnd = BattleScene.Spawner.pathEnd;
		weal.pathEnd.parent = produce.transform;
		Object.DestroyImmediate(BattleScene.Spawner.gameObject);

		GameObject root = new GameObject("OpenWeal");
		root.SetActive(false);
		root.AddComponent<OpenWeal>().Produce = new GameObject[] { produce };
		root.SetActive(true);
		return weal;
	}

	static GameObject Panel(GameObject parent, string name)
	{
		GameObject go = TitleScene.Child(parent, name);
		go.SetActive(false);
		return go;
	}

	static GameObject Button(GameObject parent, string name)
	{
		GameObject go = TitleScene.Child(parent, name);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UISprite>();
		return go;
	}

	// The four score pieces that slide in from one side.
	static GameObject[] Slides(GameObject parent, string name, float x)
	{
		GameObject[] all = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			all[i] = TitleScene.Child(parent, name + i);
			all[i].transform.localPosition = new Vector3(x, 0f, -5f);
		}
		return all;
	}
}
