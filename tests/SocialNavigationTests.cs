/*
 * Drives the game's social, navigation and dialog code inside a simulated engine. It covers
 * achievements and leaderboards routed through a Play Games manager, the back key and app-pause
 * handling, nested pausing, dialogs and button helper components, the toaster queue, the
 * saved-game load dialog, PlayMaker Photon actions and the native ad panel. Each test starts with
 * Scene.Start, whose returned data path StartScene.Build reuses to rebuild the scene and check
 * what was persisted. Most tests end with Scene.NoErrors. Shared helpers write image files, attach
 * and click button components, read the events an FSM received and count open dialogs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SocialNavigationTests
{
	// The start of a PNG file, up to its size.
	static byte[] Png(int width, int height)
	{
		// Width and height are appended as eight hex digits each, so a width of 320 becomes
		// 00000140, and the image tests later assert that the loaded texture reports these sizes.
		return Convert.FromHexString("89504E470D0A1A0A0000000D49484452" + width.ToString("X8") + height.ToString("X8") + "0806000000");
	}

	static string FileUrl(byte[] data)
	{
		// The file is always named image.png inside the directory Scene.NewDataPath returns.
		// AbsoluteUri turns the local path into a file URI, because the dialog and ad loaders take
		// URLs.
		string file = Path.Combine(Scene.NewDataPath(), "image.png");
		File.WriteAllBytes(file, data);
		return new Uri(file).AbsoluteUri;
	}

	static T Click<T>(Action<T> set) where T : DCButtonToAction
	{
		// The object is parented under UIAnchor and named after the component type. The set
		// callback runs before the click because the click handler reads the fields it fills in.
		T button = StartScene.Add(StartScene.UIAnchor, typeof(T).Name, null, typeof(Button), typeof(T)).GetComponent<T>();
		set(button);
		// Passing null as the event data still runs the Button's click listeners.
		button.GetComponent<Button>().OnPointerClick(null);
		return button;
	}

	/// <summary>
	/// Tests compare this list with exact arrays, so any extra event sent to the FSM makes them
	/// fail.
	/// </summary>
	static List<string> Sent(GameObject fsm) => fsm.GetComponent<PlayMakerFSM>().SentEvents;

	/// <summary>
	/// FindObjectsOfType counts only active Dialogue components, including derived types.
	/// </summary>
	static int Dialogs() => UnityEngine.Object.FindObjectsOfType<Dialogue>().Length;

	[Fact]
	public void AchievementsCountOnlyWhenSignedInAndFireOnPlayGamesAtTheirGoal()
	{
		string path = Scene.Start();
		DCAchievementManager achieve = DCAchievementManager.Instance;
		GooglePlayManager play = GooglePlayManager.instance;
		DCAchievementEntity firstWin = achieve.GetAchieveEntityByName("first_win"), rivalry = achieve.GetAchieveEntityByName("beating_rivalry");
		// This increase comes before SignToSocial, so the assertion checks that it is dropped.
		firstWin.Increase(1);
		Assert.Equal(0, firstWin.currentStep);

		// The Play console's step achievement counts 5 steps; one step is ten local wins.
		play.achievements.Add(new GPAchievement("beating_rivalry", 5, GPAchievementState.STATE_REVEALED));
		SocialManager.Instance.SignToSocial();
		firstWin.Increase(1);
		// Nine wins stay below one Play step, so the Play Games count is still zero.
		rivalry.Increase(9);
		Assert.Equal(0, play.GetAchievement("beating_rivalry").currentSteps);
		// The tenth win completes one Play step and, in the same call chain, unlocks first_win.
		rivalry.Increase(1);
		Assert.Equal(GPAchievementState.STATE_UNLOCKED, play.GetAchievement("first_win").state);
		Assert.True(firstWin.isComplete);
		Assert.Equal(1, play.GetAchievement("beating_rivalry").currentSteps);
		// Play Games' answer takes the place of the reset local steps.
		Assert.Equal(1, rivalry.currentStep);
		Assert.Equal(5, rivalry.goalStep);
		Assert.False(rivalry.isComplete);

		// The hidden second cans achievement counts only once the first one has revealed it.
		DCAchievementEntity cans = achieve.GetAchieveEntityByName("piles_of_cans"), cans2 = achieve.GetAchieveEntityByName("piles_of_cans2");
		// While piles_of_cans2 is hidden, its increase is ignored.
		cans2.Increase(1);
		Assert.Equal(0, cans2.currentStep);
		cans.Increase(1);
		Assert.False(cans2.isHidden);
		cans2.Increase(1);
		Assert.True(cans2.isComplete);

		// ResetAchieveStep clears only the named entity, while InitAchieveStep clears the steps of
		// every entity. first_win keeps isComplete here even though its steps are cleared.
		achieve.ResetAchieveStep("beating_rivalry");
		Assert.Equal(0, rivalry.currentStep);
		Assert.Equal(1, firstWin.currentStep);
		achieve.InitAchieveStep();
		Assert.Equal(0, firstWin.currentStep);

		// The rebuilt manager still reports first_win complete and piles_of_cans2 revealed, so
		// completion and reveal state survive separately from the cleared steps.
		StartScene.Build(path);
		Engine.Frame();
		Assert.True(DCAchievementManager.Instance.GetAchieveEntityByName("first_win").isComplete);
		Assert.False(DCAchievementManager.Instance.GetAchieveEntityByName("piles_of_cans2").isHidden);
		Scene.NoErrors();
	}

	[Fact]
	public void TitleRankSlotSubmitsTheModeScoreAndShowsAndCachesTheRank()
	{
		Scene.Start();
		GooglePlayManager play = GooglePlayManager.instance;
		TitleRankSlot slot = Scene.Show<TitleRankSlot>();
		// Before sign-in the slot shows tab 1, and enabling it submits nothing.
		Assert.True(slot.rankTab.tabs[1].activeSelf);
		Assert.Empty(play.leaderboards);

		SocialManager.Instance.SignToSocial();
		play.SubmitScoreById("leaderboard_single", 500, "Rival");
		play.SubmitScoreById("leaderboard_single", 50, "Novice");
		// The slot for mode 0 reads its score from index 0 of both singleSeasonInfo and roundInfo.
		DataClass.Instance.userData.recordData.singleSeasonInfo[0].roundInfo[0].bestScore = 120;
		// Disabling then enabling reruns the slot's enable logic. It submits 120 as Player, which
		// ranks between 500 and 50, so the slot shows 2nd and caches 2 at rankCache[0].
		slot.gameObject.SetActive(false);
		slot.gameObject.SetActive(true);
		Assert.Equal(120, play.leaderboards["leaderboard_single"]["Player"]);
		Assert.True(slot.rankTab.tabs[0].activeSelf);
		Assert.Equal("2nd", slot.rankText.text);
		Assert.Equal(2, DataClass.Instance.gameData.rankCache[0]);
		Assert.False(slot.loadingObj.activeSelf);

		// The next enable shows the cache; a reload asks again.
		play.SubmitScoreById("leaderboard_single", 900, "Champion");
		slot.gameObject.SetActive(false);
		slot.gameObject.SetActive(true);
		Assert.Equal("2nd", slot.rankText.text);
		// A reload skips the cache, and the Champion's 900 pushes Player down to 3rd.
		slot.ButtonAct_Reload();
		Assert.Equal("3rd", slot.rankText.text);

		int rank = 0;
		SocialManager.Instance.GetRank(0, 1, (board, window, r) => rank = r);
		Assert.Equal(3, rank);
		Scene.NoErrors();
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void PlayGamesScreensAndRanksOnlyWhenSignedIn(bool signedIn)
	{
		Scene.Start();
		if (signedIn)
			SocialManager.Instance.SignToSocial();
		GPLoginUI login = Scene.Show<GPLoginUI>();
		Assert.Equal(signedIn, login.loginState.tabs[0].activeSelf);
		// Each of the three Show calls returns false when signed out and logs one entry containing
		// " UI" when signed in, which gives the count of 3.
		Assert.Equal(signedIn, SocialManager.Instance.ShowLeaderboard());
		Assert.Equal(signedIn, SocialManager.Instance.ShowLeaderboard("leaderboard_duel"));
		Assert.Equal(signedIn, SocialManager.Instance.ShowAchievement());
		Assert.Equal(signedIn ? 3 : 0, AN_Log.entries.FindAll(e => e.Contains(" UI")).Count);
		int rank = 0;
		SocialManager.Instance.SetAndGetRank(10, 2, (board, r) => rank = r);
		// The callback receives -1 when signed out, instead of a rank.
		Assert.Equal(signedIn ? 1 : -1, rank);

		// The plus button is made once and shown again.
		SocialManager.Instance.ShowPlusButton();
		AN_PlusButton plus = SocialManager.Instance.PlusButton;
		SocialManager.Instance.HidePlusButton();
		SocialManager.Instance.ShowPlusButton();
		// Reference equality proves that a second ShowPlusButton reuses the button hidden earlier.
		Assert.True(plus == SocialManager.Instance.PlusButton && plus.IsShowing);
		Scene.NoErrors();
	}

	[Theory]
	[InlineData(AndroidDialogResult.RATED, 1)]
	[InlineData(AndroidDialogResult.DECLINED, 0)]
	public void TheRatePopUpsAnswerIsSavedAndItIsNotAskedAgain(AndroidDialogResult answer, int flag)
	{
		string path = Scene.Start();
		GameControl.Instance.RatePop();
		AndroidPopUpBase.open[0].Answer(answer);
		StartScene.Build(path);
		// The flag is read after a rebuild, so RATED persists as 1 and DECLINED as 0. In either
		// case RatePop opens no second pop-up.
		Assert.Equal(flag, DataClass.Instance.userData.GetFlag("rate"));
		GameControl.Instance.RatePop();
		Assert.Empty(AndroidPopUpBase.open);
	}

	[Fact]
	public void BackOpensTheExitDialogOnceWhichResumesOrQuits()
	{
		Scene.Start();
		// The first back opens the Exit Game dialog, sets timeScale to 0 and requests a fullscreen
		// ad, whose log line the test matches literally.
		Program.Command("back");
		Engine.Frame();
		Assert.Equal(1, Dialogs());
		Assert.Equal("Exit Game", StartScene.UIAnchor.GetComponentInChildren<Dialogue>().titleText.text);
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("fullscreen 13", Adunion4Unity.log);

		// A base screen opened above it asks again, but the dialog shows once.
		GameObject title = StartScene.Add(StartScene.UIAnchor, "title", "UIBase");
		Program.Command("back");
		Engine.Frame();
		Assert.Equal(1, Dialogs());

		// Back on the dialog itself is its resume button.
		UnityEngine.Object.Destroy(title);
		Engine.Frame();
		Program.Command("back");
		// Half a second gives the dialog's closing enough time to finish before its removal and
		// the restored timeScale are checked.
		Engine.RunFor(0.5f);
		Assert.Equal(0, Dialogs());
		Assert.Equal(1f, Time.timeScale);

		Program.Command("back");
		Engine.Frame();
		// Confirming the second exit dialog requests quit and also unwinds the pause, leaving
		// pauseDepth at 0.
		Program.Answer(true);
		Engine.Frame();
		Assert.True(Engine.QuitRequested);
		Assert.Equal(0, GameControl.pauseDepth);
		Scene.NoErrors();
	}

	// The newest active panel under UIAnchor decides by its tag; untagged or inactive ones are passed.
	[Theory]
	[InlineData("UIDelegate", "event")]
	[InlineData("UIDontBack", "event")]
	[InlineData("UIBackable", "BACK")]
	[InlineData("UIOverlap", "quit")]
	[InlineData("UIInstance", "kill")]
	[InlineData("UIBase", "exit")]
	[InlineData("Untagged", "exit")]
	public void BackActsOnTheNewestPanelByItsTag(string tag, string expected)
	{
		Scene.Start();
		List<int> picks = new List<int>();
		// The panel carries both a BackEventAct, aimed at the storyboard's CLOSE event, and a
		// DialogueSimple that records picks, so each tag case shows which of them back uses.
		GameObject panel = StartScene.Add(StartScene.UIAnchor, "panel", tag, typeof(BackEventAct), typeof(DialogueSimple));
		BackEventAct back = panel.GetComponent<BackEventAct>();
		back.fsmObjName = "storyboard";
		back.eventName = "CLOSE";
		panel.GetComponent<DialogueSimple>().Init(picks.Add, true);
		// This backable panel is added later but left inactive, so it checks that back passes over
		// inactive panels.
		StartScene.Add(StartScene.UIAnchor, "closed", "UIBackable").SetActive(false);

		Program.Command("back");
		Engine.RunFor(0.5f);
		Assert.Equal(expected == "event", Sent(StartScene.Storyboard).Contains("CLOSE"));
		Assert.Equal(expected == "BACK", Sent(StartScene.MainFsm).Contains("BACK"));
		// For the quit and kill tags back selects button 1 on the DialogueSimple. quit only
		// deactivates the panel, while kill destroys it.
		Assert.Equal(expected == "quit" || expected == "kill" ? new[] { 1 } : new int[0], picks);
		// Unity's overloaded == makes a destroyed GameObject compare equal to null.
		Assert.Equal(expected == "kill", panel == null);
		Assert.Equal(expected != "kill" && expected != "quit", panel != null && panel.activeSelf);
		Assert.Equal(expected == "exit" ? 1 : 0, Dialogs());
		Scene.NoErrors();
	}

	// Coming back to the app prompts to exit only in a game with no panel open.
	[Theory]
	[InlineData("singleGame", "Untagged", 1)]
	[InlineData("eliteGame", "UIBase", 1)]
	[InlineData("dualGame", "UIBackable", 0)]
	[InlineData("huntingGame", "UIInstance", 0)]
	[InlineData("title", "Untagged", 0)]
	public void ReturningToTheAppPromptsOnlyInAGame(string state, string tag, int dialogs)
	{
		Scene.Start();
		// The main FSM state marks whether a game is in progress. Pausing and resuming open the
		// exit dialog only in a game state with an untagged or UIBase panel on top.
		StartScene.MainFsm.GetComponent<PlayMakerFSM>().ActiveStateName = state;
		StartScene.Add(StartScene.UIAnchor, "panel", tag);
		Engine.SendApplicationPause(true);
		Engine.SendApplicationPause(false);
		Assert.Equal(dialogs, Dialogs());
		// The pause round trip never sends an event to the main FSM, whichever dialog result it
		// leads to.
		Assert.Empty(Sent(StartScene.MainFsm));
		Scene.NoErrors();
	}

	[Fact]
	public void PausesNestAndTheLastResumeRestoresTheSavedScale()
	{
		Scene.Start();
		Time.timeScale = 0.5f;
		// The first pause saves the current scale of 0.5, and the second only deepens the nesting.
		GameControl.PauseGame();
		GameControl.PauseGame();
		GameControl.ResumeGame();
		Assert.Equal(0f, Time.timeScale);
		// ForcedResume restores normal speed but keeps the pause depth at 1.
		GameControl.ForcedResume();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, GameControl.pauseDepth);
		// The last matching resume brings back the 0.5 saved by the first pause.
		GameControl.ResumeGame();
		Assert.Equal(0.5f, Time.timeScale);
		// A resume with no pause open leaves pauseDepth at 0 and does not go negative.
		GameControl.ResumeGame();
		Assert.Equal(0, GameControl.pauseDepth);

		// A game paused from a stop resumes at normal speed.
		Time.timeScale = 0f;
		GameControl.PauseGame();
		GameControl.ResumeGame();
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void DialogsHideEmptyCaptionsCallTheirHandlerOnceAndClose()
	{
		Scene.Start();
		List<int> picks = new List<int>();
		Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchor").GetComponent<Dialogue>();
		// The empty "no" caption hides noBtn, and the null icon hides iconImage.
		dlg.Init("Title", null, "Message", "OK", "", picks.Add);
		Assert.True(dlg.yesBtn.activeSelf);
		Assert.False(dlg.noBtn.activeSelf);
		Assert.False(dlg.iconImage.gameObject.activeSelf);
		dlg.ButtonActSelect(0);
		// The second select on the same dialog is ignored, so picks gets only the 0 from this
		// dialog.
		dlg.ButtonActSelect(1);

		DialogueCost cost = Scene.Show<DialogueCost>();
		cost.Init("Buy", null, "Sure?", "Yes", "No", new DCCost(DCCostType.gold, 150), picks.Add);
		Assert.Equal("150", cost.costControl.amountText.text);
		cost.ButtonActSelect(1);
		// Here select 1 comes first and is the only one recorded, which gives the picks sequence
		// 0, 1, 0 once the simple dialog adds its 0.
		cost.ButtonActSelect(0);

		DialogueSimple simple = StartScene.Add(StartScene.UIAnchor, "simple", null, typeof(DialogueSimple)).GetComponent<DialogueSimple>();
		simple.Init(picks.Add);
		simple.ButtonActSelect(0);
		// Closing is delayed, so the test waits 0.3 s before checking that all three dialogs are
		// destroyed.
		Engine.RunFor(0.3f);
		Assert.Equal(new[] { 0, 1, 0 }, picks);
		Assert.True(dlg == null && cost == null && simple == null);
		Scene.NoErrors();
	}

	[Fact]
	public void ButtonHelpersActThroughTheProviders()
	{
		Scene.Start();
		GameObject fireCancel = GameObjectProvider.Instance.GetObject("fireCancel"), scorePop = GameObjectProvider.Instance.GetObject("scorePop");
		Click<DCButtonToEvent>(b => { b.fsmObjName = "storyboard"; b.eventName = "GO"; });
		Click<DCButtonToInstance>(b => { b.prefabName = "dlg"; b.parentTag = "UIAnchor"; });
		Click<DCButtonToToggleObject>(b => b.toggleObjectName = "fireCancel");
		Assert.True(fireCancel.activeSelf);
		// The radio toggle turns scorePop on and turns its named siblings off.
		Click<DCButtonToRadioToggle>(b => { b.toggleObjectName = "scorePop"; b.siblingToggleObjName = new[] { "fireCancel" }; });
		Assert.True(scorePop.activeSelf);
		Assert.False(fireCancel.activeSelf);
		BackEventAct back = StartScene.Add(StartScene.UIAnchor, "back", null, typeof(BackEventAct)).GetComponent<BackEventAct>();
		back.fsmObj = StartScene.MainFsm.GetComponent<PlayMakerFSM>();
		back.eventName = "BACKED";
		// The message button calls BackEvent on the BackEventAct, which sends BACKED to the main
		// FSM.
		Click<DCButtonToMessage>(b => { b.targetObject = back.gameObject; b.message = "BackEvent"; });
		Click<DCButtonToClose>(b => b.parentObj = scorePop);
		// DCButtonToClose deactivates its parent only after a frame has passed.
		Assert.True(scorePop.activeSelf);
		Engine.Frame();
		Assert.False(scorePop.activeSelf);
		Assert.Equal(new[] { "GO" }, Sent(StartScene.Storyboard));
		Assert.Equal(new[] { "BACKED" }, Sent(StartScene.MainFsm));
		// The single dialog comes from the DCButtonToInstance click, which instantiated the dlg
		// prefab.
		Assert.Equal(1, Dialogs());
		Scene.NoErrors();
	}

	[Fact]
	public void ToasterShowsQueuedMessagesOneAtATime()
	{
		Scene.Start();
		ToasterMessage toaster = ToasterMessage.Instance;
		toaster.SetSimpleMessage("one");
		MsgTownLvUp lvUp = Scene.Show<MsgTownLvUp>(StartScene.Root);
		lvUp.Init(1, 2);
		toaster.SetObject(lvUp.transform);
		// Both messages wait in storeAnchor until the toaster moves them to displayAnchor one at a
		// time.
		Assert.Equal(2, toaster.storeAnchor.childCount);
		Engine.RunFor(0.6f);
		Assert.Equal("one", toaster.displayAnchor.GetChild(0).GetComponent<MsgSimpleText>().msgText.text);
		Assert.Equal(1, toaster.storeAnchor.childCount);
		// After another second the level-up message replaces the text one, shows Lv3 and plays the
		// levelUp sound.
		Engine.RunFor(1f);
		Assert.Same(lvUp.transform, toaster.displayAnchor.GetChild(0));
		Assert.Equal("Lv3", lvUp.levelupText.text);
		Assert.Contains("sound : levelUp", Engine.Log);
		Engine.RunFor(1.6f);
		Assert.Equal(0, toaster.displayAnchor.childCount);

		// Once idle, a new message shows at once.
		toaster.SetSimpleMessage("two");
		Assert.Equal(1, toaster.displayAnchor.childCount);
		Scene.NoErrors();
	}

	[Fact]
	public void DialogueLoadShowsASavedGameAndLoadsIt()
	{
		string path = Scene.Start();
		// The bundled save is decrypted and modified in memory, so the dialog shows values that
		// differ from the current data.
		UserData saved = DCFileManager.DecryptAndDeserializeFromTextAsset<DCFileData>("data/userData").FileBody as UserData;
		saved.coinNum = 777;
		saved.recordData.singleSeasonInfo[0].roundInfo[0].bestScore = 120;
		DialogueLoad dlg = Scene.Show<DialogueLoad>();
		dlg.Init(FileUrl(Png(320, 200)), saved);
		Assert.Equal("777", dlg.goldText.text);
		Assert.Contains("Single Game</color> : 120", dlg.gameDescText.text);
		// The screenshot loads asynchronously, so the test waits until the sprite exists and then
		// checks the image tab and its 200-pixel height.
		Assert.True(Engine.RunUntil(() => dlg.screenshot.sprite != null));
		Assert.True(dlg.screenLoadTab.tabs[1].activeSelf);
		Assert.Equal(200, dlg.screenshot.sprite.texture.height);
		// Choosing 0 installs the saved object itself as userData and sends GB_LOAD. After the
		// rebuild the 777 coins are still there.
		dlg.ButtonActSelect(0);
		Assert.Same(saved, DataClass.Instance.userData);
		Assert.Equal(new[] { "GB_LOAD" }, Sent(StartScene.MainFsm));

		StartScene.Build(path);
		Assert.Equal(777, DataClass.Instance.userData.CoinNum);
		saved.version = 5;
		// A save whose version is set to 5 is rejected with a Version Error pop-up instead of
		// being shown.
		Scene.Add<DialogueLoad>().Init(FileUrl(Png(1, 1)), saved);
		Assert.Equal("Version Error", AndroidPopUpBase.open[0].title);
		Scene.NoErrors();
	}

	[Fact]
	public void PhotonActionsConnectCreateDestroyAndDisconnect()
	{
		Scene.Start();
		PlayMakerPhotonProxy.lastAuthenticationFailed = true;
		PlayMakerPhotonProxy.lastAuthenticationDebugMessage = "old failure";
		PhotonNetworkConnectUsingSettings connect = new PhotonNetworkConnectUsingSettings();
		// Reset sets each action's defaults, so fields must be changed after calling it.
		connect.Reset();
		connect.Enter();
		Assert.True(PhotonNetwork.connected && connect.Finished);
		Assert.Equal(("best cloud region", "1.0"), (PhotonNetwork.server, PhotonNetwork.gameVersion));
		// A successful connect clears the stale authentication failure and its message.
		Assert.Equal((false, ""), (PlayMakerPhotonProxy.lastAuthenticationFailed, PlayMakerPhotonProxy.lastAuthenticationDebugMessage));

		PhotonNetworkCreateRoom create = new PhotonNetworkCreateRoom();
		create.Reset();
		create.isVisible = false;
		create.maxNumberOfPLayers = 4;
		create.Enter();
		// With no room name given, the room is named with a new GUID.
		Assert.True(Guid.TryParse(PhotonNetwork.room.name, out Guid _) && create.Finished);
		Assert.Equal((false, true, 4), (PhotonNetwork.room.visible, PhotonNetwork.room.open, PhotonNetwork.room.maxPlayers));

		GameObject networked = new GameObject("networked");
		PhotonNetworkDestroy destroy = new PhotonNetworkDestroy { gameObject = new FsmGameObject { Value = networked } };
		destroy.Enter();
		PhotonNetworkDestroyPlayer destroyPlayer = new PhotonNetworkDestroyPlayer();
		destroyPlayer.Reset();
		// After Reset no player name is set, so this call destroys the local player's objects.
		// Once a name is set, the call targets the matching entry in otherPlayers.
		destroyPlayer.Enter();
		PhotonNetwork.otherPlayers = new[] { new PhotonPlayer("ann"), new PhotonPlayer("bob") };
		destroyPlayer.playerName = "bob";
		destroyPlayer.Enter();
		// The frame lets Unity finish destroying the networked object.
		Engine.Frame();
		Assert.True(networked == null && destroy.Finished && destroyPlayer.Finished);
		Assert.Equal(new[] { PhotonNetwork.player, PhotonNetwork.otherPlayers[1] }, PhotonNetwork.destroyedPlayerObjects);

		PhotonNetworkDisconnect disconnect = new PhotonNetworkDisconnect();
		disconnect.Enter();
		Assert.True(!PhotonNetwork.connected && PhotonNetwork.room == null && disconnect.Finished);

		// Turning off best-server connection uses the settings server, and a named room keeps its
		// name.
		connect.connectToBestServer = false;
		connect.Enter();
		create.roomName = "duel";
		create.Enter();
		Assert.Equal(("settings server", "duel"), (PhotonNetwork.server, PhotonNetwork.room.name));
		Scene.NoErrors();
	}

	[Fact]
	public void NativeAdPanelShowsItsTitlesAndImagesReportsAndCloses()
	{
		Scene.Start();
		AdManager.Instance.isNativeAd = true;
		NativeAdManager ad = Scene.Add<NativeAdManager>();
		// The icon URL is 64 by 8 and the main image is 300 by 250.
		ad.ShowNativeAD("Title", "Subtitle", FileUrl(Png(64, 8)), FileUrl(Png(300, 250)));
		Assert.True(ad.gameObject.activeSelf);
		Assert.Equal(("Title", "Subtitle"), (ad.titleText.text, ad.subTitleText.text));
		Assert.Contains("native impression", Adunion4Unity.log);
		Assert.True(Engine.RunUntil(() => ad.mainImg.sprite != null));
		Assert.Equal(250, ad.mainImg.sprite.texture.height);
		// The 8-pixel icon is skipped.
		Assert.Null(ad.iconImg.sprite);

		ad.ButtonAct_GotoURL();
		Assert.Contains("native open", Adunion4Unity.log);
		// Closing clears isNativeAd, and the panel is destroyed after the next frame.
		ad.ButtonAct_Close();
		Engine.Frame();
		Assert.False(AdManager.Instance.isNativeAd);
		Assert.True(ad == null);
		Scene.NoErrors();
	}
}
