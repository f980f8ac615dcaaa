/*
 * Drives the server-facing parts of the game through the test host: title-scene mail and notices,
 * name registration, payment and weapon reports, the resource zip download and the bundle path
 * XML. Each test seeds the static fake Server's collections (Mail, Messages, Names), which are
 * keyed by the device Imei. It then builds the scene or component and advances EngineHost time
 * until the expected label, GameData value, log line or server record appears. Waits are bounded
 * by RunUntil timeouts or by WaitForNotice, so a reply that never comes fails an assert instead of
 * hanging. Tests that change shared Server flags or LatestNotice put them back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;
using Xunit;

public class ServerTests : Game
{
	/// <summary>
	/// Every server record these tests seed or check is keyed by this id, the same value the fake
	/// device hands to BillListener.
	/// </summary>
	const string Imei = AndroidJavaObject.DeviceImei;

	static UILabel Label(string path) { return GameObject.Find(path).GetComponent<UILabel>(); }

	// The title scene with this device's mailbox on the server; UserMail asks for it after a second.
	static void StartTitle(params string[] mail)
	{
		// Replaces the mailbox instead of appending to it, so each call starts with exactly the
		// given mail. With no arguments the list is empty but still present, which the
		// drained-mailbox assert relies on.
		Server.Mail[Imei] = new List<string>(mail);
		Application.loadedLevelName = "Land";
		TitleScene.Build();
		// 1.5 s of game time passes the one-second request, so the mail has arrived by the time
		// StartTitle returns.
		EngineHost.Run(1.5f);
	}

	// NoticeScroll's thread asks the server every 4 s of real time.
	static bool WaitForNotice(Func<bool> shown)
	{
		// Up to 200 rounds of a 0.05 s engine step plus 50 ms of real sleep give about 10 s of
		// wall time, which covers two 4 s polls. The real sleep is needed because the poller runs
		// on its own thread against real time, which Step alone does not advance.
		for (int i = 0; i < 200 && !shown(); i++)
		{
			EngineHost.Step(0.05f);
			Thread.Sleep(50);
		}
		// Checked once more after the loop, so a notice that lands during the last sleep still
		// counts.
		return shown();
	}

	// Disabling the notices ends NoticeScroll's polling thread.
	public override void Dispose()
	{
		// GameObject.Find returns only active objects. Tests that never built the title scene get
		// null here and skip the disable.
		GameObject notice = GameObject.Find("Notice");
		if (notice != null)
			notice.SetActive(false);
		base.Dispose();
	}

	[Fact]
	public void J4_ReadTheMailGoToTheNextAndCollectGoldAndDiamonds()
	{
		// Entries are '#'-separated: a number, the text shown, the currency and the amount.
		// Starting balances are 5000 gold and 50 diamonds, the values the attachment-less test
		// asserts stay untouched. The +300 and +20 attachments therefore give 5300 and 70.
		StartTitle("1#Gold from the server#gold#300", "2#Diamonds from the server#diamond#20");
		// The flag marks unread mail; closing the view must remove it again.
		Assert.NotNull(GameObject.Find("UI Root/Email/Flag"));
		Assert.Equal("你有2封新邮件，请注意查收！", Label("Notice/UserNotice").text);
		Assert.Contains("SendHandelMessage(12)", AndroidJavaObject.Calls);

		Click("UI Root/Email");
		UILabel text = Label("UI Root/Mail/MailView/Text");
		Assert.Equal("Gold from the server", text.text);
		// Next collects the shown mail's attachment and moves on. Collection finishes
		// asynchronously, hence RunUntil and not an immediate check.
		Click("UI Root/Mail/MailView/Next");
		Assert.True(EngineHost.RunUntil(() => GameData.GetInt("gold") == 5300, 2f));
		Assert.Equal("Diamonds from the server", text.text);
		// One of the two mails has been consumed, so the count label reports one left.
		Assert.Equal("剩余邮件：1", Label("UI Root/Mail/MailView/Count").text);
		Click("UI Root/Mail/MailView/Next");
		Assert.True(EngineHost.RunUntil(() => GameData.GetInt("diamond") == 70, 2f));
		// After the last mail, the empty-mailbox text replaces it, Next is removed, and the
		// server's list is drained, so collecting also deletes the mail on the server.
		Assert.Equal("\n您的邮件为空！", text.text);
		Assert.Null(GameObject.Find("UI Root/Mail/MailView/Next"));
		Assert.Empty(Server.Mail[Imei]);

		Click("UI Root/Mail/MailView/Exit");
		Assert.Null(GameObject.Find("UI Root/Mail/MailView"));
		Assert.Null(GameObject.Find("UI Root/Email/Flag"));
		// Closing the mail view must leave the Begin button clickable again.
		Assert.True(GameObject.Find("UI Root/Begin").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void J4_AnEmptyMailboxShowsNoMail()
	{
		StartTitle();
		// The device call is made even when the mailbox is empty.
		Assert.Contains("SendHandelMessage(12)", AndroidJavaObject.Calls);
		Click("UI Root/Email");
		Assert.Equal("\n您的邮件为空！", Label("UI Root/Mail/MailView/Text").text);
		Assert.Null(GameObject.Find("UI Root/Mail/MailView/Next"));
	}

	[Fact]
	public void J4_AServerThatDoesNotAnswerLeavesTheMailboxEmpty()
	{
		// Mail is seeded, but with the server unreachable the request logs an error and the view
		// falls back to the empty-mailbox text.
		WhileTheServerIsDown(() =>
		{
			StartTitle("1#Gold from the server#gold#300");
			Assert.Contains("Log: error", EngineHost.Log);
			Click("UI Root/Email");
			Assert.Equal("\n您的邮件为空！", Label("UI Root/Mail/MailView/Text").text);
		});
	}

	[Fact]
	public void J4_AMailWithoutItsAttachmentIsNotCollected()
	{
		// The entry lacks the currency and amount fields the other mails carry. Next therefore
		// logs delete_wrong, credits nothing and leaves the mail on the server.
		StartTitle("5#A mail without its attachment");
		Click("UI Root/Email");
		Assert.Equal("剩余邮件：1", Label("UI Root/Mail/MailView/Count").text);
		Click("UI Root/Mail/MailView/Next");
		Assert.True(EngineHost.RunUntil(() => EngineHost.Log.Contains("Log: delete_wrong"), 2f));
		Assert.Equal(5000, GameData.GetInt("gold"));
		Assert.Equal(50, GameData.GetInt("diamond"));
		Assert.Single(Server.Mail[Imei]);
	}

	[Fact]
	public void J5_ANoticeSentWithSetNoticeShowsAsTheUserThenTheSystemNotice_AlsoAfterAPollFailed()
	{
		// A poll is made to fail first, so the notices below must still arrive through later polls
		// once the server answers again.
		WhileTheServerIsDown(() =>
		{
			StartTitle();
			Assert.True(WaitForNotice(() => EngineHost.Log.Exists(l => l.StartsWith("Log: Connection refused"))));
		});
		// The ids passed to SetNotice are keys into Messages; the labels must show the mapped
		// text, not the id.
		Server.Messages["7"] = "A user notice";
		Server.Messages["8"] = "A system notice";
		SetNotice set = new GameObject("SetNotice").AddComponent<SetNotice>();
		try
		{
			// SetNoticeToWWW feeds the user line and SetNoticeToWWWServer the system line. Each
			// shows only after NoticeScroll's next poll, hence WaitForNotice.
			set.StartCoroutine(set.SetNoticeToWWW("7"));
			Assert.True(WaitForNotice(() => Label("Notice/UserNotice").text == "A user notice"));
			set.StartCoroutine(set.SetNoticeToWWWServer("8"));
			Assert.True(WaitForNotice(() => Label("Notice/SystemNotice").text == "A system notice"));
		}
		finally
		{
			// LatestNotice is shared server state; clearing it keeps this notice out of later
			// tests.
			Server.LatestNotice = "";
		}
	}

	static ReName StartReName()
	{
		// ReName runs beside a BillListener. 0.2 s lets both finish their start-up before messages
		// are sent.
		new GameObject("BillListener").AddComponent<BillListener>();
		ReName rename = new GameObject("ReName").AddComponent<ReName>();
		EngineHost.Run(0.2f);
		return rename;
	}

	[Fact]
	public void J6_RegisterANameWithTheServer()
	{
		// SendMessage looks the method up by this exact string, so the spelling must match the
		// component's method name.
		StartReName().SendMessage("RigisterName", "Zed Hunter");
		Assert.True(EngineHost.RunUntil(() => EngineHost.Log.Contains("Log: Success"), 2f));
		Assert.Equal("Zed Hunter", Server.Names[Imei]);
	}

	[Fact]
	public void J6_ANameTakenByAnotherPlayerIsRefusedThreeTimes()
	{
		// Another device already holds the name. Exactly three Success log lines are expected, and
		// this device must never end up with the name.
		Server.Names["another device"] = "Taken";
		StartReName().SendMessage("RigisterName", "Taken");
		EngineHost.Run(1f);
		Assert.Equal(3, EngineHost.Log.FindAll(l => l == "Log: Success").Count);
		// GetValueOrDefault gives null when this device has no entry, which also satisfies
		// NotEqual.
		Assert.NotEqual("Taken", Server.Names.GetValueOrDefault(Imei));
	}

	[Fact]
	public void J14_APaidPackIsReportedAndTheServerAnswersUpdated()
	{
		new GameObject("BillListener").AddComponent<BillListener>();
		EngineHost.Run(0.2f);
		// Simulates the device reporting a finished payment for pack code 0. The server's answer
		// sets CrackedVersion to 1, and the pack takes diamonds from 50 to 60.
		AndroidJavaObject.UnitySendMessage("BillListener", "BillFinishListener", "0");
		Assert.True(EngineHost.RunUntil(() => GameData.GetInt("CrackedVersion") == 1, 2f));
		Assert.Equal(60, GameData.GetInt("diamond"));
		Assert.Contains("SendHandelMessage(12)", AndroidJavaObject.Calls);
		// Pack code 0 is reported as propId=1.
		Assert.Contains("recharge.php?imei=" + Imei + "&propId=1&signcode=", Server.Reports);
	}

	[Fact]
	public void J15_AGoldWeaponPurchaseIsReportedAnnouncedAndCounted()
	{
		Server.Messages["5"] = "A player bought a gold weapon";
		new GameObject("BillListener").AddComponent<BillListener>();
		new GameObject("BuyGoldWeapon").AddComponent<BuyGoldWeapon>();
		EngineHost.Run(0.2f);
		// Reports weapon type 12 and asks for notice 5. The server stores the notice text with a
		// user& prefix.
		BuyGoldWeapon.message.StartCoroutine(BuyGoldWeapon.message.SendWeaponMessage("12", "5"));
		try
		{
			Assert.True(EngineHost.RunUntil(() => Server.LatestNotice == "user&A player bought a gold weapon", 2f));
			Assert.Contains("importantWeapon.php?imei=" + Imei + "&weaponTypeId=12", Server.Reports);
			// With AnswerWeaponCount set, the server replies with this device's gold-weapon count.
			// The one-argument call stores it under GoldWeapom, a key spelled as the code has it.
			Server.AnswerWeaponCount = true;
			BuyGoldWeapon.message.StartCoroutine(BuyGoldWeapon.message.SendWeaponMessage("12"));
			Assert.True(EngineHost.RunUntil(() => GameData.GetInt("GoldWeapom") > 0, 2f));
			Assert.Equal(Server.GoldWeapons[Imei], GameData.GetInt("GoldWeapom"));
		}
		finally
		{
			// Shared server flags are reset even if an assert fails, so later tests see the
			// default replies.
			Server.AnswerWeaponCount = false;
			Server.LatestNotice = "";
		}
	}

	[Fact]
	public void J34_AMissingZipIsAskedForOnce_TheResourceZipIsDownloadedAndUnzipped()
	{
		DownLoadZip download = new GameObject("DownLoadZip").AddComponent<DownLoadZip>();
		// An absent zip yields exactly one download attempt within a second, and isZipOver stays
		// false.
		download.StartDownLoad("Missing.zip");
		EngineHost.Run(1f);
		Assert.Single(EngineHost.Log.FindAll(l => l.StartsWith("Log: Begin download")));
		Assert.False(download.isZipOver);

		// The zip is written under ServerData/files, where the next StartDownLoad fetches it from.
		Directory.CreateDirectory(Path.Combine(ServerData, "files"));
		using (ZipOutputStream zip = new ZipOutputStream(File.Create(Path.Combine(ServerData, "files", "Resources.zip"))))
		{
			// The entry path decides where unzipping writes:
			// localFilePath/Bundles/mianju.assetbundle.
			zip.PutNextEntry(new ZipEntry("Bundles/mianju.assetbundle"));
			byte[] bundle = Encoding.UTF8.GetBytes("bundle bytes");
			zip.Write(bundle, 0, bundle.Length);
		}
		download.StartDownLoad("Resources.zip");
		Assert.True(EngineHost.RunUntil(() => download.isZipOver, 3f));
		// The downloaded archive is kept in persistentDataPath, and its contents are unpacked
		// under SourcesPath.localFilePath.
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Resources.zip")));
		Assert.Equal("bundle bytes", File.ReadAllText(Path.Combine(SourcesPath.localFilePath, "Bundles", "mianju.assetbundle")));
		// A second downloader in the same run (its scene loaded again) fetches and unzips it again.
		download = new GameObject("DownLoadZip").AddComponent<DownLoadZip>();
		download.StartDownLoad("Resources.zip");
		Assert.True(EngineHost.RunUntil(() => download.isZipOver, 3f));
	}

	[Fact]
	public void J35_PathXmlNamesTheBundlesAnObjectAndASceneAreLoadedFrom()
	{
		GameObject sources = new GameObject("Sources");
		// CreateXmlPath has written PathXML.xml with two entries by the time AddComponent returns.
		sources.AddComponent<CreateXmlPath>();
		string pathXml = Path.Combine(SourcesPath.localFilePath, "PathXML.xml");
		Assert.Equal(2, PathEntries(pathXml).Count);

		Directory.CreateDirectory(Path.Combine(SourcesPath.localFilePath, "Bundles"));
		File.WriteAllText(Path.Combine(SourcesPath.localFilePath, "Bundles", "mianju.assetbundle"), "bundle");
		File.WriteAllText(Path.Combine(SourcesPath.localFilePath, "Bundles", "111.unity3d"), "bundle");
		// Each Export appends one entry, taking the count from 2 to 4. Paths are stored relative
		// to localFilePath, so entry 2, the first one added, reads /Bundles/mianju.assetbundle.
		ExportXml.Export("mianju", SourcesPath.localFilePath + "/Bundles/mianju.assetbundle", ".prefab");
		ExportXml.Export(new string[] { "111" }, SourcesPath.localFilePath + "/Bundles/111.unity3d", new string[] { ".unity" });
		XmlNodeList entries = PathEntries(pathXml);
		Assert.Equal(4, entries.Count);
		Assert.Equal("/Bundles/mianju.assetbundle", ((XmlElement)entries[2]).GetAttribute("path"));

		// ReadSources instantiates mianju from its bundle, and LoadScene then switches to scene
		// 111.
		sources.AddComponent<ReadSources>();
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("mianju(Clone)") != null, 3f));
		sources.AddComponent<LoadScene>();
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "111", 3f));
	}

	/// <summary>
	/// Returns the child elements of the root XmlInfo. If that element is missing, SelectSingleNode
	/// returns null and the call throws.
	/// </summary>
	static XmlNodeList PathEntries(string file)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(file);
		return doc.SelectSingleNode("XmlInfo").ChildNodes;
	}
}
