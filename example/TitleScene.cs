// The host's part for the title scene (engine scenes are not written): creates the objects the scene
// holds, joined as the scene joins them, with blank placeholders for its art and clips.
using UnityEngine;

public static class TitleScene
{
	/// <summary>
	/// Names of the seven day buttons, shared by the NewYear and Daily panels; entry i of this
	/// array, of DayGold and of each panel's getButton array all refer to the same button.
	/// </summary>
	public static readonly string[] DayButtons = { "getbuttonOne", "getbuttonTwo", "getbuttonThree", "getbuttonFour", "getbuttonFive", "getbuttonSix", "getbuttonSeven" };
	/// <summary>
	/// Gold for each button, in DayButtons order; both panels get this same array instance, so
	/// changing an entry in one panel changes it in the other.
	/// </summary>
	public static readonly int[] DayGold = { 100, 200, 300, 400, 500, 600, 1000 };
	/// <summary>
	/// A single diamond amount given to both panels, not one per button.
	/// </summary>
	public const int DayDiamonds = 10;

	/// <summary>
	/// Builds the scene in one pass: audio first, then the listeners, the UI root with its five
	/// main buttons, the panels that take those buttons as fields, and last the mail and notice
	/// objects.
	/// </summary>
	public static void Build()
	{
		Audio();

		new GameObject("BillListener").AddComponent<BillListener>();

		new GameObject("TaskData").AddComponent<TaskData>();

		GameObject ui = new GameObject("UI Root");
		// The five main buttons are created before any panel because DailyExit, ControlLand,
		// EmailEnter and EmailExit all hold them.
		BoxCollider shop = Button(ui, "Shop"), begin = Button(ui, "Begin"), set = Button(ui, "Set"), about = Button(ui, "About"), email = Button(ui, "Email");

		GameObject counters = Child(ui, "GoldDiamond");
		// Deactivated before AddComponent, so Unity holds back the component's Awake until
		// SetActive(true) below, by which time its atlas and both children are set.
		counters.SetActive(false);
		DailyShowGoldDiamond show = counters.AddComponent<DailyShowGoldDiamond>();
		show.at = new UIAtlas();
		show.Gold = Child(counters, "Gold");
		show.Diamond = Child(counters, "Diamond");
		counters.SetActive(true);

		GameObject newYear = Child(ui, "NewYear");
		// NewYear stays inactive after setup, so GetAwardLand does not wake until something
		// activates it; DailyExit keeps it as newYearOb.
		newYear.SetActive(false);
		GetAwardLand award = newYear.AddComponent<GetAwardLand>();
		award.getButton = new GameObject[7];
		for (int i = 0; i < 7; i++)
			award.getButton[i] = Button(newYear, DayButtons[i]).gameObject;
		award.goldNum = DayGold;
		award.diamondNum = DayDiamonds;

		GameObject daily = Child(ui, "Daily");
		// Daily also stays inactive; ControlLand holds it as landGameObject and DailyExit as
		// daily.
		daily.SetActive(false);
		DailyLandShow land = daily.AddComponent<DailyLandShow>();
		land.getButton = new GameObject[7];
		land.btnSpriteFg = new UISprite[7];
		for (int i = 0; i < 7; i++)
		{
			land.getButton[i] = Button(daily, DayButtons[i]).gameObject;
			// Each day button gets a Foreground child carrying the sprite that DailyLandShow keeps
			// at the same index.
			land.btnSpriteFg[i] = Child(land.getButton[i], "Foreground").AddComponent<UISprite>();
		}
		land.goldNum = DayGold;
		land.diamondNum = DayDiamonds;
		land.todayObject = Child(daily, "Today");
		BoxCollider close = Button(daily, "Exit");
		// The exit component sits on the Exit button itself, with its own UISprite on that object.
		DailyExit exit = close.gameObject.AddComponent<DailyExit>();
		exit.daily = daily;
		exit.begin_ = begin; exit.shop_ = shop; exit.set_ = set; exit.about_ = about; exit.email_ = email;
		exit.sprite = close.gameObject.AddComponent<UISprite>();
		exit.newYearOb = newYear;

		ControlLand control = new GameObject("ControlLand").AddComponent<ControlLand>();
		control.landGameObject = daily;
		control.shop_ = shop; control.begin_ = begin; control.set_ = set; control.about_ = about; control.email_ = email;

		// Both music buttons share one pair of sprite objects, so either component can switch both
		// sprites.
		GameObject musicOn = Button(ui, "MusicOn").gameObject, musicOff = Button(ui, "MusicOff").gameObject;
		GameObject spriteOn = Child(musicOn, "Sprite"), spriteOff = Child(musicOff, "Sprite");
		spriteOn.AddComponent<UISprite>();
		spriteOff.AddComponent<UISprite>();
		MusicOnButton on = musicOn.AddComponent<MusicOnButton>();
		on.sprite_on = spriteOn; on.sprite_off = spriteOff;
		MusicOffButton off = musicOff.AddComponent<MusicOffButton>();
		off.sprite_on = spriteOn; off.sprite_off = spriteOff;

		Mail(ui, about, set, shop, email, begin);
		Notices();
	}

	// The mailbox: UserMail fetches this device's mail from the game server; the Email button opens its view (as
	// NGUI's button message does), Next collects the mail shown and goes on, Exit closes the view.
	static void Mail(GameObject ui, BoxCollider about, BoxCollider set, BoxCollider shop, BoxCollider email, BoxCollider begin)
	{
		UserMail mail = Child(ui, "Mail").AddComponent<UserMail>();
		mail.mailView = Child(mail.gameObject, "MailView");
		mail.emailText = Child(mail.mailView, "Text").AddComponent<UILabel>();
		mail.mailCountLable = Child(mail.mailView, "Count").AddComponent<UILabel>();
		mail.nextMail = Button(mail.mailView, "Next").gameObject;
		// Next reaches UserMail only by the method name ReadToNext through SendMessage, so
		// renaming that method breaks this without a compile error.
		UIEventListener.Get(mail.nextMail).onClick = delegate { mail.SendMessage("ReadToNext"); };
		EmailExit exit = Button(mail.mailView, "Exit").gameObject.AddComponent<EmailExit>();
		exit.sprite = exit.gameObject.AddComponent<UISprite>();
		mail.mailView.SetActive(false);
		EmailEnter enter = email.gameObject.AddComponent<EmailEnter>();
		enter.sprite = email.gameObject.AddComponent<UISprite>();
		// The chained assignments give EmailEnter and EmailExit the same five button references.
		exit.about_ = enter.about_ = about; exit.set_ = enter.set_ = set; exit.shop_ = enter.shop_ = shop; exit.email_ = enter.email_ = email; exit.begin_ = enter.begin_ = begin;
		// The Email button carries both the EmailEnter component and this click delegate.
		UIEventListener.Get(email.gameObject).onClick = delegate { mail.SendMessage("EnterMailView"); };
		mail.hasEmailFlag = Child(email.gameObject, "Flag");
		mail.hasEmailFlag.SetActive(false);
	}

	// The announcements, kept across scenes: the user notice line, the system notice ticker, and NoticeScroll's
	// thread that asks the game server for the latest notice.
	static void Notices()
	{
		// Notice is a top-level object, not a child of UI Root; NoticeScroll reaches both notice
		// components through its userNotice and systemNotice fields.
		GameObject notice = new GameObject("Notice");
		notice.AddComponent<Notice>();
		NoticeScroll scroll = notice.AddComponent<NoticeScroll>();
		GameObject user = Child(notice, "UserNotice");
		user.AddComponent<UILabel>();
		scroll.userNotice = user.AddComponent<NoticeUp>();
		scroll.userNotice.bk = Child(user, "Background");
		GameObject system = Child(notice, "SystemNotice");
		system.AddComponent<UILabel>();
		scroll.systemNotice = system.AddComponent<SystemNotice>();
	}

	/// <summary>The music player, kept from the title scene on (DontDestroyOnLoad), with its clips.</summary>
	public static void Audio()
	{
		GameObject audio = new GameObject("AudioManager");
		// Inactive while BGM is filled, so AudioManager's Awake, which claims Instance and adds
		// the AudioSource, runs only on reactivation, with the clips already in place.
		audio.SetActive(false);
		AudioManager music = audio.AddComponent<AudioManager>();
		music.BGM = new AudioClip[7];
		// Seven blank clips, named BGM0 to BGM6 by index; AudioManager's Start plays index 0.
		for (int i = 0; i < music.BGM.Length; i++)
			music.BGM[i] = new AudioClip { name = "BGM" + i };
		audio.SetActive(true);
	}

	/// <summary>
	/// The child inherits its parent's active state, so anything made under an inactive panel stays
	/// inactive until the panel is activated.
	/// </summary>
	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// A button here is only a child with a BoxCollider, which NGUI needs in order to pass clicks
	/// to the object; callers take gameObject when they need the object itself.
	/// </summary>
	static BoxCollider Button(GameObject parent, string name)
	{
		return Child(parent, name).AddComponent<BoxCollider>();
	}
}
