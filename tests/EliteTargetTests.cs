/*
 * Drives the elite target mode through the game's own singletons. Each run is started the way the
 * storyboard starts it, shots are fed in with a chosen hit distance and aim time, and the judge's
 * return value, run counters, saved bests, coins and screens are checked after each step. Further
 * tests cover the first-continue dialog's coin, video and timeout paths. They also cover how the
 * daily best is cleared on a new Pacific day, once a loopback time server answers or its wait runs
 * out.
 */
using System;
using System.Buffers.Binary;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EliteTargetTests
{
	static DataClass Data { get { return DataClass.Instance; } }

	// Today's date on the Pacific clock the game estimates from the local clock.
	static DateTime PdtToday()
	{
		// Takes a fixed seven hours off UTC and keeps only the date, so near midnight this date
		// can differ from the local one.
		DateTime pdt = DateTime.UtcNow.AddHours(-7);
		return new DateTime(pdt.Year, pdt.Month, pdt.Day);
	}

	// The elite start as the storyboard runs it.
	static void StartRun()
	{
		Data.gameData.gameMode = DCGameMode.elite;
		Data.SendEliteTargetAnalystic();
		Data.UpdateFinalOption();
		Data.ResetRoundData();
		GameControl.Instance.UpdateBG();
	}

	// One shot: standby, aim for the given seconds, fire, hit at dist; the judge's answer.
	static int Shoot(float dist, float seconds)
	{
		// shotStartTime and shotEndTime bracket RunFor, so their gap is the aim time in game
		// seconds that picks the quick multiplier; the hit distance is set after
		// ShotArrowElitTarget and before ShotResult runs.
		GameData game = Data.gameData;
		GameControl.Instance.StartShotStandby();
		game.shotStartTime = Time.time;
		Engine.RunFor(seconds);
		game.shotEndTime = Time.time;
		Data.ShotArrowElitTarget();
		game.currenHitDistance = dist;
		GameControl.Instance.ShotResult();
		return Data.JudgeShotResult();
	}

	[Fact]
	public void AnEliteRunMultipliesComboAndQuickShotsAndKeepsTheBestScores()
	{
		Scene.Start();
		SocialManager.Instance.SignToSocial();
		UserData save = Data.userData;
		EliteTargetGameData elite = save.eliteTargetGameData;
		// Last attendance is today, so no new day is seen and DailyBestScore stays 100 on the
		// screens below.
		save.lastAttendanceDatePDT = PdtToday().ToOADate();
		elite.TotalScore = 5000;
		elite.BestScore = 1000;
		elite.DailyBestScore = 100;
		GameData game = Data.gameData;
		// All four counters start at 7 so that the zero sum after StartRun shows each one was
		// reset.
		game.EliteTargetCombo = game.EliteTargetScore = game.eliteBullseyeCount = game.gameContinueCount = 7;

		// The three field slots sit 150 apart on x, so the selection effect's x names the chosen
		// slot.
		EliteTargetStartInfoUI info = Scene.Show<EliteTargetStartInfoUI>(setup: ui =>
		{
			ui.gameObject.AddComponent<ScrollRect>();
			ui.fieldSlot = new FriendFieldSlot[3];
			for (int i = 0; i < 3; i++)
			{
				ui.fieldSlot[i] = StartScene.Add(ui.fieldContents.gameObject, "field" + i, null, typeof(FriendFieldSlot)).GetComponent<FriendFieldSlot>();
				ui.fieldSlot[i].bgId = "bg0" + (i + 1);
				ui.fieldSlot[i].activator = ui.gameObject;
				ui.fieldSlot[i].transform.localPosition = new Vector3(150 * i, 0, 0);
			}
		});
		Assert.Equal(new[] { "5,000", "100", "1,000" }, new[] { info.totalScoreText.text, info.dailyScoreText.text, info.bestScoreText.text });
		Assert.True(info.fieldSlot[0].selectedMark.activeSelf);
		info.fieldSlot[1].ButtonAct_Self();
		Assert.Equal("bg02", elite.bgId);
		Assert.True(info.fieldSlot[1].selectedMark.activeSelf && !info.fieldSlot[0].selectedMark.activeSelf);
		Assert.Equal(150f, info.fieldSelFxObj.localPosition.x);

		StartRun();
		Assert.Equal(2000000000, game.playerRemainArrow);
		Assert.Equal(0, game.EliteTargetCombo + game.EliteTargetScore + game.eliteBullseyeCount + game.gameContinueCount);
		Assert.True(GameObjectProvider.Instance.GetObject("bg02").activeSelf && !GameObjectProvider.Instance.GetObject("bg01").activeSelf);

		RoundEliteGameInfo round = Scene.Show<RoundEliteGameInfo>();
		Assert.Equal(new[] { "5,000", "1,000", "100" }, new[] { round.totalScoreText.text, round.bestScoreText.text, round.dailyScoreText.text });

		InGameMenuEliteTargetUI pause = Scene.Show<InGameMenuEliteTargetUI>(setup: menu =>
		{
			menu.optionSlot = new ItemOptSlot[5];
			for (int i = 0; i < 5; i++)
				menu.optionSlot[i] = StartScene.Add(menu.gameObject, "opt" + i, null, typeof(ItemOptSlot)).GetComponent<ItemOptSlot>();
		});
		Assert.Equal(new[] { false, true, true, false, true }, Array.ConvertAll(pause.optionSlot, s => s.optObj.activeSelf));
		Assert.Equal("WindDecrease +1", pause.optionSlot[1].optText.text);

		ScoreboardEliteTarget board = GameObjectProvider.Instance.GetObject("scoreboardEliteTarget").GetComponent<ScoreboardEliteTarget>();
		// (distance, seconds aimed) -> run score after the shot: ring (12-ring scale) x combo x quick.
		float[,] shots = {
			{ 0.01f, 0.5f, 120 },   // 12 x 1 x 10
			{ 0.01f, 1.5f, 216 },   // 12 x 2 x 4
			{ 0.01f, 2.5f, 288 },   // 12 x 3 x 2
			{ 0.01f, 3.5f, 336 },   // 12 x 4 x 1
			{ 0.01f, 0.5f, 936 },   // 12 x 5 x 10, fifth bullseye in a row
			{ 0.1f, 0.5f, 1486 },   // 11 x 5 (combo 6) x 10
			{ 0.3f, 0.5f, 1576 },   // 9 resets the combo: 9 x 1 x 10
			{ 0.2f, 0.5f, 1676 },   // 10 x 1 x 10
		};
		// Each row adds its ring x combo x quick product to the run score, e.g. row two is 120 +
		// 12 x 2 x 4 = 216. The sharpshooter step appears from the fifth bullseye in a row, index
		// 4.
		for (int i = 0; i < shots.GetLength(0); i++)
		{
			Assert.Equal(0, Shoot(shots[i, 0], shots[i, 1]));
			Assert.Equal((i + 1).ToString(), board.shotText.text);
			Assert.Equal(i < 4 ? 0 : 1, DCAchievementManager.Instance.GetAchieveEntityByName("sharpshooter").currentStep);
			Assert.Equal((int)shots[i, 2], game.EliteTargetScore);
		}
		Assert.Equal("10 x 1 x 10 = 100", board.bonusText.text);
		// At 0.4 the ring is 12 - floor(0.4 x 12) = 8, which ends the run with 1; the score stays
		// 1676.
		Assert.Equal(1, Shoot(0.4f, 0.5f));
		Assert.Equal(0, game.EliteTargetCombo);
		Assert.False(board.bonusObj.activeSelf);
		// The run's 1676 is added to the total (5000 + 1676) and replaces both lower bests.
		Assert.Equal(new[] { 6676, 1676, 1676 }, new[] { elite.TotalScore, elite.BestScore, elite.DailyBestScore });

		Data.EndRound(false);
		// Coins are one per ring point of every shot, the run-ending 8 included: 60 + 11 + 9 + 10
		// + 8 = 98.
		Assert.Equal(12 * 5 + 11 + 9 + 10 + 8, save.CoinNum);
		ResultEliteTarget screen = Scene.Show<ResultEliteTarget>();
		Assert.Equal(new[] { "1,676", "6,676", "1,676", "1,676" }, new[] { screen.scoreText.text, screen.totalScoreText.text, screen.bestScoreText.text, screen.dailyScoreText.text });
		Assert.True(screen.newDailyBestScoreObj.activeSelf && screen.newAllTimeBestScoreObj.activeSelf);
		Assert.Equal(1676, GooglePlayManager.instance.leaderboards["leaderboard_elite"]["Player"]);
		Assert.Equal(1, Data.rankCache[3]);

		// A weaker second run the same day leaves both bests.
		screen.gameObject.SetActive(false);
		// The second run scores ring 9 at 3.5 s of aim (9 x 1 x 1 = 9), then 0.9 gives ring 2 and
		// ends it, so only the total grows: 6676 + 9 = 6685.
		StartRun();
		Assert.Equal(0, Shoot(0.3f, 3.5f));
		Assert.Equal(1, Shoot(0.9f, 3.5f));
		screen.gameObject.SetActive(true);
		Assert.Equal(new[] { 6685, 1676, 1676 }, new[] { elite.TotalScore, elite.BestScore, elite.DailyBestScore });
		Assert.Equal("9", screen.scoreText.text);
		Assert.False(screen.newDailyBestScoreObj.activeSelf || screen.newAllTimeBestScoreObj.activeSelf);
		Scene.NoErrors();
	}

	/// <summary>
	/// Each row gives the dialog action, the starting coins, the coins after, and the events sent
	/// by 4.9 s and by 5.9 s. Coins pay the 100 cost only when at least 100 are held. A video sends
	/// CONTINUE unless it fails. Otherwise the wait sends NEXT between 4.9 and 5.9 s.
	/// </summary>
	[Theory]
	[InlineData("coins", 150, 50, "CONTINUE NEXT", "CONTINUE NEXT")]
	[InlineData("coins", 99, 99, "", "NEXT")]
	[InlineData("wait", 150, 150, "", "NEXT")]
	[InlineData("video", 150, 150, "CONTINUE", "CONTINUE")]
	[InlineData("failed video", 150, 150, "", "NEXT")]
	public void TheFirstContinueOffersCoinsOrAVideoUntilItsWaitRunsOut(string choice, int coins, int coinsLeft, string sentBy4s, string sentAfter)
	{
		Scene.Start();
		Data.userData.CoinNum = coins;
		StartRun();
		// A 0.5 hit is ring 6, which ends the run, the point where a continue is offered.
		Assert.Equal(1, Shoot(0.5f, 1f));
		PlayMakerFSM story = GameObjectProvider.Instance.GetFSM("storyboard");
		GameControl.Instance.EliteGameContinue();
		EliteContinueDlg dlg = StartScene.UIAnchor.GetComponentInChildren<EliteContinueDlg>();
		Assert.Equal("100", dlg.continueCost.amountText.text);
		if (choice == "coins")
			dlg.Button_CostAD();
		else if (choice.EndsWith("video"))
		{
			Adunion4Unity.videoFails = choice == "failed video";
			dlg.ButtonAct_AD();
		}
		Engine.RunFor(4.9f);
		Assert.Equal(sentBy4s, string.Join(" ", story.SentEvents));
		Assert.Equal(coinsLeft, Data.userData.CoinNum);
		// Under 100 coins, paying opens the not-enough-coins dialog; yes opens the coin shop, and
		// the wait does not count down while the shop is open.
		if (coins < 100)
		{
			Dialogue shortDlg = StartScene.UIAnchor.GetComponentInChildren<Dialogue>();
			Assert.Equal(Localization.Get("notEnoughCoin"), shortDlg.titleText.text);
			Program.Answer(true);
			Assert.True(GameObjectProvider.Instance.GetObject("coinShop").activeSelf);
			// The shop pauses the wait until it closes.
			Engine.RunFor(1f);
			Assert.Equal("", string.Join(" ", story.SentEvents));
			GameObjectProvider.Instance.QuitObject("coinShop");
		}
		Assert.Equal(choice.EndsWith("video"), Adunion4Unity.log.Contains("video 14"));
		Engine.RunFor(1f);
		Assert.Equal(sentAfter, string.Join(" ", story.SentEvents));
		Assert.True(dlg == null || !dlg.gameObject.activeSelf);

		// Later continues in the run go straight on.
		story.SentEvents.Clear();
		GameControl.Instance.EliteGameContinue();
		Assert.Equal("NEXT", string.Join(" ", story.SentEvents));
		Assert.Null(StartScene.UIAnchor.GetComponentInChildren<EliteContinueDlg>());
		Scene.NoErrors();
	}

	// A tiny SNTP server on 127.0.0.1 that answers every request with the given time, once opened.
	sealed class TimeServer : IDisposable
	{
		/// <summary>
		/// Port 0 lets the system choose a free loopback port, which Address reads back for the
		/// game's setting.
		/// </summary>
		readonly UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
		public readonly ManualResetEventSlim open = new ManualResetEventSlim();
		public string Address { get { return "127.0.0.1:" + ((IPEndPoint)udp.Client.LocalEndPoint).Port; } }

		public TimeServer(DateTime utc)
		{
			// The 48-byte reply sets only its first byte and the transmit-seconds field at offset
			// 40: big-endian whole seconds since the NTP epoch, with the fraction truncated by the
			// uint cast.
			byte[] answer = new byte[48];
			answer[0] = 0x1C;
			BinaryPrimitives.WriteUInt32BigEndian(answer.AsSpan(40), (uint)(utc - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
			Thread thread = new Thread(() =>
			{
				try
				{
					// The loop blocks on open until Set; after that, each pass receives one
					// request, filling from with its sender, and the iterator step sends the fixed
					// answer back to that sender.
					for (IPEndPoint from = null; open.Wait(-1); udp.Send(answer, answer.Length, from))
						udp.Receive(ref from);
				}
				catch (Exception) { }
			});
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Disposing the socket makes a pending Receive throw, which the empty catch turns into the
		/// thread's end; if the server is disposed before open is Set, its background thread keeps
		/// waiting.
		/// </summary>
		public void Dispose() { udp.Dispose(); }
	}

	[Fact]
	public void WithoutATimeServerTheBetterRunOfTheDayStaysTheDailyBest()
	{
		// With no time server answering, the day is judged by the local estimate: the first run's
		// 120 becomes the daily best, and a same-day run of 9 leaves it.
		Scene.Start();
		StartRun();
		Assert.Equal(0, Shoot(0.01f, 0.5f));
		Assert.Equal(1, Shoot(0.9f, 0.5f));
		Data.EndRound(false);
		int best = Data.userData.eliteTargetGameData.DailyBestScore;
		Assert.True(best > 9);

		StartRun();
		Assert.Equal(0, Shoot(0.3f, 3.5f));
		Assert.Equal(1, Shoot(0.9f, 3.5f));
		Assert.Equal(best, (int)Data.userData.eliteTargetGameData.DailyBestScore);
		Assert.Equal(PdtToday(), DateTime.FromOADate(Data.userData.lastAttendanceDatePDT));
		Scene.NoErrors();
	}

	[Theory]
	[InlineData(true, 1, 0, true)]
	[InlineData(true, 0, 0, false)]
	[InlineData(false, 0, -1, true)]
	[InlineData(false, 0, 0, false)]
	public void ANewPacificDayClearsTheDailyBestOnceTheTimeIsKnown(bool serverUp, int serverDays, int lastDays, bool cleared)
	{
		// Each row gives whether the server answers, how many days its time is ahead, the days
		// from today to the saved last attendance, and whether the daily best is cleared.
		TimeServer server = new TimeServer(DateTime.UtcNow.AddDays(serverDays));
		SettingData.Instance.timeServer = server.Address;
		if (!serverUp)
			server.Dispose();
		// A fresh start: the time is not known yet.
		NTPTime.Instance.isReady = false;
		try
		{
			Scene.Start();
			TimeSpan estimate = Data.timeDiffToPDT;
			EliteTargetGameData elite = Data.userData.eliteTargetGameData;
			Data.userData.lastAttendanceDatePDT = PdtToday().AddDays(lastDays).ToOADate();
			elite.DailyBestScore = 500;
			Data.rankCache[3] = 4;
			// The check does not clear at once; it waits for the time, which is why the server is
			// opened only afterwards.
			Data.CheckPDTDayPass();
			Assert.Equal(500, elite.DailyBestScore);
			server.open.Set();

			// The check waits for the time server's answer, at most 10 seconds of game time.
			Stopwatch watch = Stopwatch.StartNew();
			// With a server, the loop frames until NTPTime is ready, bounded by 5 s of real time
			// and sleeping 1 ms per frame so the reply can arrive. Without one, it frames to 9.9 s
			// of game time, just short of the wait.
			while (serverUp ? !NTPTime.Instance.isReady && watch.ElapsedMilliseconds < 5000 : Time.time < 9.9f)
			{
				if (serverUp)
					Thread.Sleep(1);
				Engine.Frame();
			}
			Assert.Equal(serverUp, NTPTime.Instance.isReady);
			Assert.Equal(serverUp && cleared ? 0 : 500, elite.DailyBestScore);
			Engine.RunFor(0.2f);
			// The extra 0.2 s passes the 10 s wait, so the third row's local-estimate clear lands.
			// A clear also zeroes rankCache[3] and moves last attendance to the server's day, or
			// to today.
			Assert.Equal(cleared ? 0 : 500, (int)elite.DailyBestScore);
			Assert.Equal(cleared ? 0 : 4, Data.rankCache[3]);
			Assert.Equal(PdtToday().AddDays(cleared ? serverDays : lastDays), DateTime.FromOADate(Data.userData.lastAttendanceDatePDT));
			// An answer shifts timeDiffToPDT by the server's day offset; without one the start-up
			// estimate is kept.
			Assert.Equal(serverUp ? serverDays : 0, Math.Round((estimate - Data.timeDiffToPDT).TotalDays));
			Scene.NoErrors();
		}
		finally
		{
			SettingData.Instance.timeServer = "";
			NTPTime.Instance.isReady = false;
			server.Dispose();
		}
	}
}
