// The host's part for the menu scenes (engine scenes are not written): builds the objects the
// welfare screen, the world map, the chapter and level screens, the slot overlay and the loading
// screen hold, joined as the scenes join them; art is blank placeholders.
using System;
using System.Reflection;
using UnityEngine;
using static TitleScene;

/// <summary>
/// Builds the objects of each menu screen when the game loads it. Build picks a builder by level
/// name, and each builder makes its own camera and a "UI Root" of components and named children.
/// Builders first set the references they join by hand, then call Wire, which fills each still-null
/// public reference by reflection from a child of that name, found case-insensitively or made with
/// a UILabel. So a Wire call must come after the hand-set fields, and a later FindChild or field
/// read can depend on what an earlier Wire made. RankUp builds the result screen's popup for
/// callers outside this class.
/// </summary>
public static class MenuScenes
{
	/// <summary>Builds the named menu scene when the game loads it; battle levels and the shop stay empty.</summary>
	public static void Build(string level)
	{
		// Any other name, such as "Level3" or the shop, matches no case and builds nothing.
		switch (level)
		{
			case "Daily": Daily(); break;
			case "WorldMap": WorldMap(); break;
			case "ChoiceMedal": ChoiceMedal(); break;
			case "ChoiceSLevel": ChoiceSLevel(); break;
			case "Loading": Loading(); break;
		}
	}

	// 福利界面: back and three tabs (sign-in, daily tasks, diamond lottery).
	static void Daily()
	{
		GameObject cam = UICam();
		cam.AddComponent<NewbieGuide>().diamondGuide = Child(cam, "DiamondGuide");
		GameObject ui = new GameObject("UI Root");
		ui.AddComponent<DailyTask>();
		Wire(ui.AddComponent<Economy>(), ui);
		GameObject land = Child(ui, "Land"), tasks = Child(ui, "Tasks"), lotto = Child(ui, "Lotto");
		// Only Land stays visible at the start; the task and lottery panels open hidden.
		tasks.SetActive(false);
		lotto.SetActive(false);

		DailyTaskShow show = tasks.AddComponent<DailyTaskShow>();
		show.describeOb = Many(tasks, "Describe", 5);
		show.scheduleOb = Many(tasks, "Schedule", 5);
		show.rewardNumOb = Many(tasks, "Reward", 5);
		show.getBtnOb = Many(tasks, "Get", 5);
		// The Get buttons come from Many, so each one carries a UILabel as well as this UISprite.
		show.getSprite = Array.ConvertAll(show.getBtnOb, b => b.AddComponent<UISprite>());

		GameObject draw = Child(lotto, "Draw");
		draw.AddComponent<BoxCollider>();
		LottoShow lottoShow = draw.AddComponent<LottoShow>();
		lottoShow.getDiaOb = Many(lotto, "Digit", 5);
		// The lottery's only button is the collider added to Draw just above.
		lottoShow.btnArray = new BoxCollider[] { draw.GetComponent<BoxCollider>() };
		// The only step here that can have made "Gold" and "Diamond" under ui is the Wire of
		// Economy above, so that call must stay first.
		lottoShow.gold = ui.transform.FindChild("Gold").GetComponent<UILabel>();
		lottoShow.diamond = ui.transform.FindChild("Diamond").GetComponent<UILabel>();
		Wire(lottoShow, lotto);

		WelfareSelect select = ui.AddComponent<WelfareSelect>();
		// Button holds Back and then the three tabs; showDetail holds the three panels in the same
		// tab order.
		select.Button = new GameObject[] { Child(ui, "Back"), Child(ui, "LandTab"), Child(ui, "TaskTab"), Child(ui, "LottoTab") };
		select.showDetail = new GameObject[] { land, tasks, lotto };
	}

	// 世界地图: the swipe strip of six chapter cards (stops 340 apart).
	static void WorldMap()
	{
		UICam();
		GameObject ui = new GameObject("UI Root");
		GameObject strip = Child(ui, "Strip");
		strip.AddComponent<UIPanel>();
		strip.AddComponent<UIDraggablePanel>();
		PanelMove move = strip.AddComponent<PanelMove>();
		move.scaleX = 1f;
		move.trans = ui.transform;
		Type[] cards = { typeof(Stagehit), typeof(Stagehit1), typeof(Stagehit2), typeof(Stagehit3), typeof(Stagehit4), typeof(Stagehit5) };
		for (int i = 0; i < cards.Length; i++)
		{
			Component card = Child(strip, "Stage" + (i + 1)).AddComponent(cards[i]);
			// The six card classes are distinct types, so their fields are set by reflection. Each
			// one must declare public move_, scaleX and trans fields, or GetField returns null and
			// SetValue throws.
			cards[i].GetField("move_").SetValue(card, move);
			cards[i].GetField("scaleX").SetValue(card, 1f);
			cards[i].GetField("trans").SetValue(card, ui.transform);
		}
		Child(ui, "Title").AddComponent<UISprite>().gameObject.AddComponent<Eyes>();
		ChoiceLevelGo go = Child(ui, "Go").AddComponent<ChoiceLevelGo>();
		go.uipanel = strip.GetComponent<UIPanel>();
		go.draggablepanel = strip.GetComponent<UIDraggablePanel>();
		go.scaleX = 1f;
		go.trans = ui.transform;
		Child(go.gameObject, "Sprite").AddComponent<UISprite>().gameObject.AddComponent<ChoiceLevelGoButton>();
	}

	// 难度选择: easy, back, and the slot machine overlay with its three reels.
	static void ChoiceMedal()
	{
		UICam();
		GameObject ui = new GameObject("UI Root");
		ChoiceMedalEasy easy = Child(ui, "easy").AddComponent<ChoiceMedalEasy>();
		easy.gameObject.AddComponent<BoxCollider>();
		Wire(easy, ui);
		Wire(Child(ui, "back").AddComponent<ChoiceMedalBack>(), ui).gameObject.AddComponent<BoxCollider>();
		Child(ui, "BackButton").AddComponent<UISprite>().gameObject.AddComponent<ChoiceMedalBackButton>();
		Child(ui, "Title").AddComponent<UISprite>().gameObject.AddComponent<Eyes>();

		GameObject slot = Child(ui, "Slot");
		slot.SetActive(false);
		GameObject rock = Child(ui, "SlotButton");
		// The pairs send the field slotObj to the "Slot" object made above and medal_self to
		// "SlotButton". Every other null reference is found under ui by its own field name.
		BeginMedal begin = Wire(rock.AddComponent<BeginMedal>(), ui, "slotObj=Slot", "medal_self=SlotButton");
		begin.lights_obj = Many(rock, "Light", 4);
		Wire(slot.AddComponent<LightContorl>(), slot);
		Wire(Child(slot, "Light").AddComponent<LightMove>(), slot);
		Child(slot, "Check").AddComponent<UITexture>().gameObject.AddComponent<ColorChange>();
		Wire(Child(slot, "GoldButton").AddComponent<GoldButton>(), slot);
		Wire(Child(slot, "DiamondOne").AddComponent<DiamonButtonOne>(), slot, "diamondOneLabel=diamondLabel");
		Wire(Child(slot, "DiamondTwo").AddComponent<DiamonButtonTwo>(), slot, "diamondTwoLabel=diamondLabel");
		Wire(Child(slot, "Prize").AddComponent<LuckGold>(), slot, "Gold=PrizeDigits");
		ExitMedal exit = Child(slot, "Exit").AddComponent<ExitMedal>();
		exit.Slotobj = slot;
		// These read references that the Wire of BeginMedal has just filled, so they must come
		// after it.
		exit.medalself = begin.medal_self; exit.back = begin.back; exit.easy = begin.easy;
		exit.mid = begin.mid; exit.hard = begin.hard; exit.huodong = begin.huodong;
		Wire(exit, slot, "Ngold=NEnoughGold", "Ndiamond=NEnoughDiamond");

		GameObject dial = Child(ui, "Dial");
		Wire(Child(dial, "Rock").AddComponent<rockbegin>(), dial);
		// Each bet component sits on a child named after its class, for example "GoldLeft".
		foreach (Type bet in new[] { typeof(GoldLeft), typeof(GoldRight), typeof(DiamondOneLeft), typeof(DiamondOneRight), typeof(DiamondTwoLeft), typeof(DiamondTwoRight) })
			Wire(Child(dial, bet.Name).AddComponent(bet), dial);
	}

	// 选关: six small levels of the chapter, the go button, the boss, the lucky level and back.
	static void ChoiceSLevel()
	{
		UICam();
		GameObject ui = new GameObject("UI Root");
		GameObject loading = Child(ui, "Loading");
		loading.SetActive(false);
		ChoiceSLevelGo go = Child(ui, "Go").AddComponent<ChoiceSLevelGo>();
		go.loading = loading;
		Wire(go, go.gameObject);
		for (int i = 1; i <= 6; i++)
		{
			GameObject level = Child(ui, "Level" + i);
			SmallLevel small = level.AddComponent<SmallLevel>();
			// small_level_ runs 1 to 6, matching the child names "Level1" to "Level6".
			small.small_level_ = i;
			small.go_button_ = go;
			small.loading = loading;
			small.guang_obj = Many(level, "Glow", 6);
			Wire(small, level);
			// LevelTexture and ScoreTexture are expected under level already; only the Wire just
			// before can have made them.
			level.transform.FindChild("LevelTexture").gameObject.AddComponent<UITexture>();
			level.transform.FindChild("ScoreTexture").gameObject.AddComponent<UITexture>();
		}
		GameObject bossObj = Child(ui, "Boss");
		Child(bossObj, "Sprite").AddComponent<UISprite>();
		ChooseBosslevel boss = bossObj.AddComponent<ChooseBosslevel>();
		boss.next = go;
		boss.loading = loading;
		Wire(boss, bossObj);
		Wire(Child(ui, "Lucky").AddComponent<LuckyLevelBtn>(), ui);
		Child(ui, "Chapter").AddComponent<UISprite>().gameObject.AddComponent<ShowLevelNum>();
		Wire(Child(ui, "back").AddComponent<ChoiceSLevelBack>(), ui).gameObject.AddComponent<BoxCollider>();
	}

	// 加载界面: enemy portrait, its name and tip, the five loading dots and the continue button.
	static void Loading()
	{
		UICam();
		GameObject ui = new GameObject("UI Root");
		Loading load = Wire(ui.AddComponent<Loading>(), ui);
		// load.loading was filled by the Wire just before; the dots Dot0 to Dot4 go under its
		// object.
		Many(load.loading.gameObject, "Dot", 5);
	}

	/// <summary>The rank-up popup of the result screen (Win.militaryUp), hidden until a rank-up.</summary>
	public static LevelUp RankUp(GameObject ui)
	{
		GameObject popup = Child(ui, "MilitaryUp");
		popup.SetActive(false);
		LevelUp up = popup.AddComponent<LevelUp>();
		foreach (string icon in new[] { "UpIcon1", "UpIcon2", "militaryIcon", "militaryIcon1", "progressFg" })
			Child(popup, icon).AddComponent<UISprite>();
		// The two task buttons sit under ui, not under the hidden popup.
		up.militaryBtn = new BoxCollider[] { Child(ui, "MilitaryTask0").AddComponent<BoxCollider>() };
		up.dailyBtn = new BoxCollider[] { Child(ui, "DailyTask0").AddComponent<BoxCollider>() };
		// Wire runs last, so it fills only the references still null, searching under the popup.
		return Wire(up, popup);
	}

	static GameObject UICam()
	{
		GameObject cam = new GameObject("Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<UICamera>();
		return cam;
	}

	/// <summary>
	/// Names run from prefix+0, for example "Describe0" to "Describe4", and every child gets a
	/// UILabel.
	/// </summary>
	static GameObject[] Many(GameObject parent, string prefix, int n)
	{
		GameObject[] all = new GameObject[n];
		for (int i = 0; i < n; i++)
		{
			all[i] = Child(parent, prefix + i);
			all[i].AddComponent<UILabel>();
		}
		return all;
	}

	/// <summary>
	/// Joins the still empty scene references of c as the scene does: each one to the object under
	/// parent named after the field (or "field=object"), made (with a label) when missing; "sprite" is the
	/// button's own.
	/// </summary>
	public static T Wire<T>(T c, GameObject parent, params string[] names) where T : Component
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Fields already set are skipped, which is why hand-set references must be assigned
			// before Wire.
			if (f.GetValue(c) != null) continue;
			string name = f.Name;
			foreach (string n in names)
				if (n.StartsWith(f.Name + "=")) name = n.Substring(f.Name.Length + 1);
			Type t = f.FieldType;
			// A Texture[] field always gets seven fresh textures, whatever the scene holds.
			if (t == typeof(Texture[]))
				f.SetValue(c, Array.ConvertAll(new int[7], i => new Texture()));
			else if (t == typeof(UIAtlas))
				f.SetValue(c, new UIAtlas());
			else if (t == typeof(GameObject) || t == typeof(Transform) || typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t) || typeof(UIWidget).IsAssignableFrom(t))
			{
				GameObject go = name == "sprite" ? c.gameObject : Find(parent, name);
				if (t == typeof(GameObject)) f.SetValue(c, go);
				else if (t == typeof(Transform)) f.SetValue(c, go.transform);
				else f.SetValue(c, go.GetComponent(t) ?? go.AddComponent(t));
			}
		}
		return c;
	}

	static GameObject Find(GameObject parent, string name)
	{
		// The search includes inactive objects and parent itself, ignores case so "back" matches
		// "Back", and returns the first match found.
		foreach (Transform t in parent.GetComponentsInChildren<Transform>(true))
			if (string.Equals(t.name, name, StringComparison.OrdinalIgnoreCase)) return t.gameObject;
		// With no match, a new child is made and given a UILabel, so a label field always gets a
		// component.
		GameObject made = Child(parent, name);
		made.AddComponent<UILabel>();
		return made;
	}
}
