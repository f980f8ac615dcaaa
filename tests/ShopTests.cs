/*
 * Exercises the shop and the device bridge: diamond packs paid through BillListener, the sale pack
 * and its weapon, enchantment slots, the in-battle shop button, and the device's pause, resume,
 * screenshot and analytics messages. Small builders assemble only the GameObjects each component
 * expects: the weapon panel, a pack, the battle shop button and the music source. Tests then click
 * or send BillListener messages and check GameData, the calls recorded on AndroidJavaObject,
 * Time.timeScale and whether the music plays.
 */
using System.IO;
using UnityEngine;
using static TitleScene;
using Xunit;

public class ShopTests : Game
{
	// What the shop scene "ShopMenu" holds: BillListener (kept from the title scene) and the weapon panel "Weapons"
	// with its enchantment slots (gas, flame, blood: the sprite names Enchanting knows them by).
	static BillListener Billing()
	{
		// The level name is set before BillListener is added, so the listener starts up already in
		// ShopMenu.
		Application.loadedLevelName = "ShopMenu";
		return new GameObject("BillListener").AddComponent<BillListener>();
	}

	static Enchanting WeaponPanel()
	{
		GameObject weapons = new GameObject("Weapons");
		// Components added to an inactive object do not wake until it is activated. Enchanting and
		// LookAndBug therefore first see the Enchant array only after every slot is filled.
		weapons.SetActive(false);
		weapons.AddComponent<LookAndBug>();
		Enchanting enchanting = weapons.AddComponent<Enchanting>();
		string[] names = { "duqidan", "huoyandan", "lianjin" };
		enchanting.Enchant = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			enchanting.Enchant[i] = Child(weapons, "Enchant" + i);
			enchanting.Enchant[i].AddComponent<BoxCollider>();
			Child(enchanting.Enchant[i], "Texture").AddComponent<UISprite>().spriteName = names[i];
			Child(enchanting.Enchant[i], "Black");
		}
		weapons.SetActive(true);
		return enchanting;
	}

	static BuyGoods Pack(BillListener.GoodsType type)
	{
		// The object is named after the pack type, and the collider makes it clickable.
		GameObject go = new GameObject(type.ToString());
		go.AddComponent<BoxCollider>();
		BuyGoods pack = go.AddComponent<BuyGoods>();
		pack.sprite = go.AddComponent<UISprite>();
		pack.good_type_ = type;
		return pack;
	}

	// The battle HUD's shop button, the shop it opens and the UI camera.
	static LevelShopButton ShopButton(string level, GameState state)
	{
		Billing();
		Application.loadedLevelName = level;
		GameObject shop = new GameObject("Shop");
		// The shop starts hidden; clicking the button must reveal it.
		shop.SetActive(false);
		LevelShopButton open = new GameObject("ShopButton").AddComponent<LevelShopButton>();
		open.shop = shop;
		open.camera_ = new GameObject("Camera").AddComponent<UICamera>();
		open.sprite = open.gameObject.AddComponent<UISprite>();
		EngineHost.Step(0.05f);
		// The state is set after the first step, so the state the test asks for is the one in
		// force when the click comes.
		TotalManager.GAMESTATE = state;
		return open;
	}

	static AudioSource Music()
	{
		AudioManager music = new GameObject("AudioManager").AddComponent<AudioManager>();
		// A single clip is enough for the background music; the AudioSource sits on AudioManager's
		// own object.
		music.BGM = new AudioClip[] { new AudioClip { name = "BGM0" } };
		return music.GetComponent<AudioSource>();
	}

	[Fact]
	public void J14_APackIsGrantedOnlyByAPaidAnswer_TheSalePackOnceWithItsWeapon()
	{
		BillListener bill = Billing();
		WeaponPanel();
		BuyGoods fifty = Pack(BillListener.GoodsType.Diamond_Three), sale = Pack(BillListener.GoodsType.Diamond_Seven);
		EngineHost.Run(0.2f);

		// Diamond_Three is requested from the device as BuyGoods(2). Diamonds stay at 50 until a
		// paid answer arrives.
		Click(fifty.gameObject);
		EngineHost.Run(1f);
		Assert.Contains("BuyGoods(2)", AndroidJavaObject.Calls);
		Assert.Equal(50, GameData.GetInt("diamond"));

		// Answers 2 and 3 together take diamonds from 50 to 100 and gold from 5000 to 5010.
		bill.SendMessage("BillFinishListener", "2");
		bill.SendMessage("BillFinishListener", "3");
		Assert.Equal(100, GameData.GetInt("diamond"));
		Assert.Equal(5010, GameData.GetInt("gold"));

		Click(sale.gameObject);
		Assert.Contains("BuyGoods(6)", AndroidJavaObject.Calls);
		// Diamond_Seven's answer 6 adds 58 diamonds (100 to 158) and grants the weapon in slot 7
		// of ButtonName. It also disables the pack's collider and dims its sprite to 0.3.
		bill.SendMessage("BillFinishListener", "6");
		EngineHost.Step(0.05f);
		Assert.Equal(158, GameData.GetInt("diamond"));
		Assert.Equal(1, GameData.GetInt(LookAndBug.ButtonName[7]));
		Assert.False(sale.collider.enabled);
		Assert.Equal(0.3f, sale.sprite.alpha);
		// A repeated answer 6 adds nothing; the sale pack pays only once.
		bill.SendMessage("BillFinishListener", "6");
		Assert.Equal(158, GameData.GetInt("diamond"));
	}

	[Fact]
	public void J14_TheSalePackPaidAwayFromTheWeaponPanelGivesItsWeaponWhenThePanelStarts()
	{
		BillListener bill = Billing();
		Pack(BillListener.GoodsType.Diamond_Seven);
		EngineHost.Step(0.05f);
		// With no weapon panel in the scene, the payment gives the diamonds but not yet the
		// weapon.
		bill.SendMessage("BillFinishListener", "6");
		Assert.Equal(0, GameData.GetInt(LookAndBug.ButtonName[7]));

		WeaponPanel();
		EngineHost.Step(0.05f);
		Assert.Equal(1, GameData.GetInt(LookAndBug.ButtonName[7]));
	}

	[Fact]
	public void J15_AnEnchantmentIsChosenForAnOwnedWeaponOnly()
	{
		Billing();
		Enchanting enchanting = WeaponPanel();
		LookAndBug weapons = enchanting.GetComponent<LookAndBug>();
		EngineHost.Step(0.05f);

		// Slot 1 carries the flame sprite. Clicking it stores Flame for weapon 0 under
		// Enchanting0, uncovers that slot's Black overlay and covers slot 0.
		Click(enchanting.Enchant[1]);
		Assert.Equal((int)enchantingStyle.Flame, GameData.GetInt("Enchanting0"));
		Assert.False(enchanting.Enchant[1].transform.FindChild("Black").gameObject.activeSelf);
		Assert.True(enchanting.Enchant[0].transform.FindChild("Black").gameObject.activeSelf);

		// Weapon 4 is not owned, so the click is ignored and Enchanting4 stays 0.
		weapons.select_num = 4;
		Click(enchanting.Enchant[0]);
		Assert.Equal(0, GameData.GetInt("Enchanting4"));
	}

	[Fact]
	public void J15_TheShopOpenedInARunningBattlePausesItAndClosingItResumes()
	{
		AudioSource music = Music();
		LevelShopButton open = ShopButton("Level1", GameState.RUN);
		// The back button sits inside the shop and shares its shop object and UI camera.
		LevelShopBack back = Child(open.shop, "Back").AddComponent<LevelShopBack>();
		back.shop = open.shop;
		back.camera_ = open.camera_;
		Click(open.gameObject);
		Assert.True(open.shop.activeSelf);
		Assert.Equal(GameState.PAUSE, TotalManager.GAMESTATE);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(music.isPlaying);
		// While the shop is open, the camera takes events only from the Win layer. Closing the
		// shop restores Default.
		Assert.Equal(1 << LayerMask.NameToLayer("Win"), open.camera_.eventReceiverMask.value);

		Click(back.gameObject);
		Assert.False(open.shop.activeSelf);
		Assert.Equal(GameState.RUN, TotalManager.GAMESTATE);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(music.isPlaying);
		Assert.Equal(1 << LayerMask.NameToLayer("Default"), open.camera_.eventReceiverMask.value);
	}

	[Fact]
	public void J15_TheShopDoesNotOpenInABattleThatIsNotRunning()
	{
		Music();
		// In a battle already in the WIN state the click does nothing, and time keeps running at
		// scale 1.
		LevelShopButton open = ShopButton("Level2_boss", GameState.WIN);
		Click(open.gameObject);
		Assert.False(open.shop.activeSelf);
		Assert.Equal(GameState.WIN, TotalManager.GAMESTATE);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void J36_TheDeviceSendsTheImeiPausesAndResumesTheMusicAndTakesAScreenshot()
	{
		AudioSource music = Music();
		BillListener bill = Billing();
		// 0.1 s of engine time is enough for the device to hand BillListener the Imei.
		EngineHost.Run(0.1f);
		Assert.Equal(AndroidJavaObject.DeviceImei, bill.Imei);
		Assert.True(music.isPlaying);

		// UnitySendMessage stands in for messages the device sends to the named object.
		AndroidJavaObject.UnitySendMessage("BillListener", "PauseGame", "");
		EngineHost.Step(0.05f);
		Assert.False(music.isPlaying);
		Assert.Equal(0f, Time.timeScale);
		AndroidJavaObject.UnitySendMessage("BillListener", "ResumeGame", "");
		EngineHost.Step(0.05f);
		Assert.True(music.isPlaying);
		Assert.Equal(1f, Time.timeScale);

		AndroidJavaObject.UnitySendMessage("BillListener", "ScreenBytes", "");
		EngineHost.Step(0.05f);
		// The screenshot is written to persistentDataPath as Screenshot.png.
		Assert.NotEmpty(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "Screenshot.png")));
	}

	[Fact]
	public void J36_TheAnalyticsReachTheDeviceOnlyOnceTheImeiIsKnown()
	{
		BillListener bill = Billing();
		EngineHost.Step(0.05f);
		// This call comes one step in, before the Imei is known, and produces no device call. Only
		// the call after the next step reaches the device.
		bill.CallUmeng("Click_shop_1");
		Assert.DoesNotContain("UmengStatistics(Click_shop_1)", AndroidJavaObject.Calls);
		EngineHost.Step(0.05f);
		bill.CallUmeng("Click_shop_1");
		Assert.Contains("UmengStatistics(Click_shop_1)", AndroidJavaObject.Calls);
	}
}
