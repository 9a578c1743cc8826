/*
 * Checks the item, reward and coin flows: the equip room and arrow shop, one-round arrows, item
 * states and option totals, cost payment, the coin clamp, attendance rewards, the enlarger bonus,
 * the one-more-arrow refill, the free-gold slot and the coin shop. Each test starts a fresh scene,
 * calls the components' button methods directly and advances game time with Engine. It then reads
 * the shared UserData, the storyboard's sent events, toasts and dialogs, answering dialogs through
 * Program.Answer.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ItemsRewardsCoinsTests
{
	static UserData User => DataClass.Instance.userData;
	static PlayMakerFSM Storyboard => StartScene.Storyboard.GetComponent<PlayMakerFSM>();
	static GameObject Get(string name) => GameObjectProvider.Instance.GetObject(name);

	/// <summary>
	/// Builds count components under parent through Scene.Show and hands each one its index in
	/// setup; a null setup leaves them as built.
	/// </summary>
	static T[] AddMany<T>(GameObject parent, int count, Action<T, int> setup = null) where T : Component
	{
		return Enumerable.Range(0, count).Select(i => Scene.Show<T>(parent, c => setup?.Invoke(c, i))).ToArray();
	}

	static Transform At(Vector3 position)
	{
		Transform t = StartScene.Add(StartScene.Root, "anchor", null).transform;
		t.position = position;
		return t;
	}

	static string[] Toasts() => UnityEngine.Object.FindObjectsOfType<MsgSimpleText>().Select(m => m.msgText.text).ToArray();

	/// <summary>
	/// Takes the last Dialogue that FindObjectsOfType returns; the tests call it right after the
	/// action that opens a dialog.
	/// </summary>
	static Dialogue NewestDialog() => UnityEngine.Object.FindObjectsOfType<Dialogue>().Last();

	// The equip room of the title scene: the camera's anchors, two option slots and six tab buttons.
	static EquipRoom AddEquipRoom(out EquipRoomCamControl cam)
	{
		// The seven item anchors sit at x = 0..6, indexed by (int)ItemType, and the six tab
		// buttons sit 100 apart, so positions show which tab and item are chosen.
		cam = Get("equipRoomCam").GetComponent<EquipRoomCamControl>();
		cam.fullshotAnchor = At(new Vector3(0, 1, -5));
		cam.itemAnchor = Enumerable.Range(0, 7).Select(i => At(new Vector3(i, 1, 0))).ToArray();
		EquipRoom room = Scene.Add<EquipRoom>();
		room.optionSlot = AddMany<ItemOptSlot>(room.gameObject, 2);
		room.buttonTransform = Enumerable.Range(0, 6).Select(i => At(new Vector3(100 * i, 0, 0))).ToArray();
		return room;
	}

	[Fact]
	public void EquipRoomTabsShowTheEquippedItemAndTabsOrModelsOpenTheShop()
	{
		Scene.Start();
		EquipRoom room = AddEquipRoom(out EquipRoomCamControl cam);
		cam.transform.position = new Vector3(9, 9, 9);
		GameObjectProvider.Instance.StartupObject(room.gameObject, "enterRoom");
		Engine.Frame();
		Assert.Equal(cam.fullshotAnchor.position, cam.transform.position);
		Assert.False(room.itemNameObj.activeSelf);

		// Tab 1 maps to button 0 and the bow; within a second the camera reaches the bow's anchor
		// and the room shows the equipped bow with its one option.
		room.ButtonAct_TabSelect(1);
		Engine.RunFor(1);
		Assert.Equal(room.buttonTransform[0].position, room.selectEffectObj.position);
		Assert.Equal(cam.itemAnchor[(int)ItemType.bow].position, cam.transform.position);
		Assert.Equal("Wooden Bow", room.itemNameText.text);
		Assert.Equal("Range +2", room.optionSlot[0].optText.text);
		Assert.False(room.optionSlot[1].optObj.activeSelf);

		// With no quiver equipped, the quiver tab shows only the type name and no option.
		User.currentEquippedItem.Remove("qv01");
		room.ButtonAct_TabSelect(4);
		Assert.Equal("QUIVER", room.itemNameText.text);
		Assert.False(room.optionSlot[0].optObj.activeSelf);

		User.EquipItem("aw02");
		room.ButtonAct_TabSelect(2);
		Assert.Equal("Long-Range Arrow", room.itemNameText.text);
		Assert.False(room.optionSlot[0].optObj.activeSelf);
		Assert.True(room.selectEffectObj.gameObject.activeSelf);

		// Selecting the open tab again returns the camera to the full shot and hides the effect
		// and the name.
		room.ButtonAct_TabSelect(2);
		Engine.RunFor(1);
		Assert.Equal(cam.fullshotAnchor.position, cam.transform.position);
		Assert.False(room.selectEffectObj.gameObject.activeSelf || room.itemNameObj.activeSelf);

		room.ButtonAct_TabSelect(2);
		room.ButtonAct_Shop();
		Assert.Equal(ItemType.arrow, DataClass.Instance.gameData.currentItemSelectedType);
		Assert.True(Get("equipShop").activeSelf && Get("equipShopObj").activeSelf);
		Assert.False(room.gameObject.activeSelf);

		Get("equipShop").SetActive(false);
		GameObjectProvider.Instance.StartupObject(room.gameObject, "enterRoom");
		Scene.Show<EquipRoomItemSelect>(StartScene.Root, model =>
		{
			model.gameObject.AddComponent<BoxCollider>();
			model.transform.position = new Vector3(0, 0, 5);
			model.camObject = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
			model.type = ItemType.bow;
		});
		// The first tap at screen centre lands on a UI rect covering the screen and is ignored.
		// Once the rect list is empty, the same tap reaches the bow model's collider in front of
		// the camera and opens the shop on bows.
		Touch touch = new Touch(0, new Vector2(Screen.width / 2, Screen.height / 2), TouchPhase.Began);
		EventSystem.uiRects.Add((room.gameObject, new Rect(0, 0, Screen.width, Screen.height)));
		Input.SetTouches(touch);
		Engine.Frame();
		Assert.True(room.gameObject.activeSelf);
		EventSystem.uiRects.Clear();
		Input.SetTouches(touch);
		Engine.Frame();
		Assert.True(Get("equipShop").activeSelf);
		Assert.Equal(ItemType.bow, DataClass.Instance.gameData.currentItemSelectedType);
		Scene.NoErrors();
	}

	[Fact]
	public void ArrowShopBuysAtTheSalePriceEquipsOwnedArrowsAndAsksBeforeReplacingOne()
	{
		Scene.Start();
		// The shop's seven slots, aw01 to aw07, as the scene holds them.
		GameObject shop = Get("equipShop");
		ItemSlotInGame[] slots = shop.GetComponent<ItemShopInGame>().itemSlot =
			AddMany<ItemSlotInGame>(shop, 7, (slot, i) => { slot.itemID = "aw0" + (i + 1); slot.activator = shop; });
		// With dcRate 0.3, slot 4 costs exactly the 35 coins held, so buying it empties the purse.
		DataClass.Instance.appData.dcRate = 0.3f;
		User.CoinNum = 35;
		User.purchasedItem.Add("aw03");
		int changes = 0;
		DataClass.Instance.gameData.OnItemEquipChange.OnAction += () => changes++;
		GameObjectProvider.Instance.StartupObject("equipShop", null);
		// The open shop stops game time; the slot states read 1 for the equipped aw01, 2 for the
		// owned aw03 and 0 for the rest.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(new[] { 1, 0, 2, 0, 0, 0, 0 }, slots.Select(s => s.state));
		Assert.Equal("35", slots[4].buyCost.amountText.text);

		slots[4].ButtonAct_Self();
		Assert.Equal(0, User.CoinNum);
		Assert.Contains("aw05", User.purchasedItem);
		Assert.Equal("aw05", User.GetEquippedItem(ItemType.arrow).id);
		Assert.Equal(3, DataClass.Instance.gameData.GetFinalOptionAmt(ItemOptionType.ExtendArrow));
		Assert.Equal(1, changes);
		Assert.Equal(1, slots[4].state);
		Assert.Equal("BACK", Storyboard.SentEvents.Last());
		Engine.RunFor(1);
		Assert.Contains("Item purchased!", Toasts());

		// Choosing another arrow while the one-round aw05 is equipped asks first. No keeps it; yes
		// leads to the price check, which fails at 0 coins and offers the coin shop.
		slots[6].ButtonAct_Self();
		Assert.Equal("Arrow in Use", NewestDialog().titleText.text);
		Program.Answer(false);
		Assert.Equal("aw05", User.GetEquippedItem(ItemType.arrow).id);
		Engine.RunFor(0.5f);
		slots[6].ButtonAct_Self();
		Program.Answer(true);
		Assert.Equal("Not Enough Gold", NewestDialog().titleText.text);
		Program.Answer(true);
		Assert.True(Get("coinShop").activeSelf);
		Assert.Equal("aw05", User.GetEquippedItem(ItemType.arrow).id);

		Engine.RunFor(0.5f);
		// Confirming a switch to the owned aw03 drops aw05 from the owned list, so a replaced
		// one-round arrow is lost.
		slots[2].ButtonAct_Self();
		Program.Answer(true);
		Assert.Equal("aw03", User.GetEquippedItem(ItemType.arrow).id);
		Assert.DoesNotContain("aw05", User.purchasedItem);
		Assert.Equal(2, changes);

		GameObjectProvider.Instance.QuitObject("coinShop");
		GameObjectProvider.Instance.QuitObject("equipShop");
		Engine.RunFor(0.5f);
		Assert.Equal(1f, Time.timeScale);
		Scene.NoErrors();
	}

	/// <summary>
	/// Each row gives the arrow, whether round-end or per-shot use runs, and whether the arrow is
	/// used up. aw02 goes at the round's end and aw07 after a shot; a used-up arrow leaves the
	/// owned list and aw01 is equipped in its place.
	/// </summary>
	[Theory]
	[InlineData("aw02", true, true)]
	[InlineData("aw07", true, false)]
	[InlineData("aw07", false, true)]
	[InlineData("aw02", false, false)]
	public void SpecialArrowsAreUsedUpAtTheRoundsEndOrAfterOneShot(string arrow, bool roundEnd, bool usedUp)
	{
		Scene.Start();
		User.purchasedItem.Add(arrow);
		User.EquipItem(arrow);
		DataClass.Instance.UpdateFinalOption();
		int changes = 0;
		DataClass.Instance.gameData.OnItemEquipChange.OnAction += () => changes++;
		if (roundEnd)
			DataClass.Instance.ConsumeArrowEndRound();
		else
			DataClass.Instance.ConsumeArrowEachShot();
		Assert.Equal(usedUp ? "aw01" : arrow, User.GetEquippedItem(ItemType.arrow).id);
		Assert.Equal(!usedUp, User.purchasedItem.Contains(arrow));
		// Only aw07's per-shot use raises OnItemEquipChange; aw02's round-end use changes the
		// equipment without firing it.
		Assert.Equal(arrow == "aw07" && usedUp ? 1 : 0, changes);
		if (arrow == "aw07" && usedUp)
			Assert.Equal(0, DataClass.Instance.gameData.GetFinalOptionAmt(ItemOptionType.BullsShot));
	}

	[Fact]
	public void ItemStatesAndOptionTotalsFollowWhatIsOwnedAndEquipped()
	{
		Scene.Start();
		// The default bw01 reads 3, the unowned bw02 reads 0 and the owned but unequipped aw02
		// reads 2; once bw01 is neither owned nor equipped, bw02 reads 1.
		Assert.Equal(3, User.GetCurrentItemState("bw01"));
		Assert.Equal(0, User.GetCurrentItemState("bw02"));
		User.purchasedItem.Add("aw02");
		Assert.Equal(2, User.GetCurrentItemState("aw02"));
		User.currentEquippedItem.Remove("bw01");
		User.purchasedItem.Remove("bw01");
		Assert.Equal(1, User.GetCurrentItemState("bw02"));

		User.EquipItem("bw01");
		User.EquipItem("bw02");
		User.EquipItem("aw02");
		// The list keeps one item per type: aw02 has taken aw01's place, and bw02 has taken the
		// place of the re-equipped bw01.
		Assert.Equal(new[] { "st01", "qv01", "gl01", "ch01", "bw02", "aw02" }, User.currentEquippedItem);
		Assert.Equal(10, User.GetFinalItemOptionAmount(ItemOptionType.Range).amount);
		Assert.Equal(2, User.GetFinalItemOptionAmount(ItemOptionType.ShakeDecrease).amount);
		Assert.Equal(0, User.GetFinalItemOptionAmount(ItemOptionType.BullsShot).amount);
	}

	/// <summary>
	/// notAvailable is never affordable and free always is, and neither one changes coins. Gold is
	/// affordable up to the coins held: 100 of 100 pays down to 0, while 101 leaves coins at 100.
	/// Adding gold always credits its amount.
	/// </summary>
	[Theory]
	[InlineData(DCCostType.notAvailable, 10, false, 100, 100)]
	[InlineData(DCCostType.free, 10, true, 100, 100)]
	[InlineData(DCCostType.gold, 100, true, 0, 200)]
	[InlineData(DCCostType.gold, 101, false, 100, 201)]
	public void CostsArePaidOnlyWhenAffordable(DCCostType type, int amount, bool affordable, int coinsAfterPaying, int coinsAfterAdding)
	{
		Scene.Start();
		User.CoinNum = 100;
		DCCost cost = new DCCost(type, amount);
		Assert.Equal(affordable, User.IsExistCost(cost));
		Assert.Equal(affordable, User.ConsumeCost(cost));
		Assert.Equal(coinsAfterPaying, User.CoinNum);
		User.CoinNum = 100;
		User.AddCost(cost);
		Assert.Equal(coinsAfterAdding, User.CoinNum);
	}

	/// <summary>
	/// True once the named achievement has any step or is complete.
	/// </summary>
	static bool Advanced(string achievement)
	{
		DCAchievementEntity e = DCAchievementManager.Instance.GetAchieveEntityByName(achievement);
		return e.currentStep > 0 || e.isComplete;
	}

	[Fact]
	public void CoinsClampAtZeroAndAMillionAdvancesMillionaire()
	{
		Scene.Start();
		SocialManager.Instance.SignToSocial();
		User.CoinNum = -50;
		Assert.Equal(0, User.CoinNum);
		Assert.False(Advanced("millionaire"));
		User.CoinNum = 1000000;
		Assert.True(Advanced("millionaire"));
	}

	[Fact]
	public void TheNextDaysAttendanceRewardIsClaimedOnceAndSaved()
	{
		// The save says the last attendance was yesterday; rebuilding from the saved path runs the
		// start-up attendance check, which moves the count to 2.
		string path = Scene.Start();
		User.lastAttendanceDate = DateTime.Today.AddDays(-1).ToOADate();
		DataClass.Instance.SaveUserData();
		StartScene.Build(path);
		Engine.Frame();
		Assert.Equal(2, (int)User.attendanceCount);
		AttRewardNewMark mark = Scene.Show<AttRewardNewMark>();
		Assert.True(mark.newMark.activeSelf);
		AttReward panel = Scene.Add<AttReward>();
		panel.slotList = AddMany<AttRewardSlot>(panel.gameObject, 7, (slot, i) => { slot.activator = panel.gameObject; slot.gameObject.AddComponent<Button>(); });
		GameObjectProvider.Instance.StartupObject(panel.gameObject, null);
		AttRewardSlot[] slots = panel.slotList;
		Assert.Equal(new[] { true, true, false, false, false, false, false }, slots.Select(slot => slot.GetComponent<Button>().interactable));
		Assert.Equal("DAY 2", slots[1].dayText.text);
		Assert.Equal("60", slots[1].costControl.amountText.text);

		// A second claim of the same day adds nothing. The new mark stays until day 1, worth 50,
		// is also claimed.
		slots[1].ButtonAct_Get();
		slots[1].ButtonAct_Get();
		Assert.Equal(60, User.CoinNum);
		Assert.False(slots[1].GetComponent<Button>().interactable);
		Assert.True(slots[1].checkMarkObj.activeSelf);
		Assert.True(mark.newMark.activeSelf);
		slots[0].ButtonAct_Get();
		Assert.Equal(110, User.CoinNum);
		Assert.False(mark.newMark.activeSelf);
		Engine.RunFor(1);
		Assert.Contains("Reward received!", Toasts());
		Scene.NoErrors();

		// After a rebuild, the coins and the cleared flags come back from the save; a true flag
		// marks a reward still waiting to be claimed.
		StartScene.Build(path);
		Engine.Frame();
		Assert.Equal(110, User.CoinNum);
		Assert.False(User.attRewardGetTable[0] || User.attRewardGetTable[1]);
	}

	/// <summary>
	/// On the next day the count goes up by one and slot count - 1 is flagged, with 7 wrapping to
	/// 1. A gap or a future last date restarts the count at 1, and the same day changes nothing.
	/// Last attendance always becomes today.
	/// </summary>
	[Theory]
	[InlineData(1, 1, 2, 1)]
	[InlineData(2, 1, 3, 2)]
	[InlineData(6, 1, 7, 6)]
	[InlineData(7, 1, 1, 0)]
	[InlineData(3, 2, 1, 0)]
	[InlineData(3, -1, 1, 0)]
	[InlineData(3, 0, 3, -1)]
	public void AttendanceAdvancesOnTheNextDayUpToSevenAndRestartsAfterAGap(int count, int daysBack, int newCount, int markedSlot)
	{
		Scene.Start();
		SocialManager.Instance.SignToSocial();
		User.attendanceCount = count;
		for (int i = 0; i < User.attRewardGetTable.Length; i++)
			User.attRewardGetTable[i] = false;
		User.lastAttendanceDate = DateTime.Today.AddDays(-daysBack).ToOADate();
		DataClass.Instance.UpdateAttendance();
		Assert.Equal(newCount, (int)User.attendanceCount);
		Assert.Equal(markedSlot, Array.FindIndex(User.attRewardGetTable, marked => marked));
		Assert.Equal(DateTime.Today.ToOADate(), (double)User.lastAttendanceDate);
		// unremitting_efforts advances only on the step from 2 to 3, and great_effort only on
		// reaching 7.
		Assert.Equal(newCount == 3 && count == 2, Advanced("unremitting_efforts"));
		Assert.Equal(newCount == 7, Advanced("great_effort"));
	}

	[Fact]
	public void EnlargerBonusIsBoughtWithCoinsOrAVideoAndEndsWhenTheClockGoesBack()
	{
		Scene.Start();
		User.CoinNum = 150;
		// Puts the storyboard in popAD with a NEXT transition, so the NEXT that the purchase sends
		// can move it on.
		Storyboard.ActiveStateName = "popAD";
		Storyboard.Fsm.AddTransition("popAD", "NEXT", "play");
		EnlargerTimerGauge gauge = Scene.Show<EnlargerTimerGauge>();
		DataClass.Instance.gameData.currentSingleSeason = User.recordData.singleSeasonInfo[0];
		DataClass.Instance.gameData.currentSingleRound = User.recordData.singleSeasonInfo[0].roundInfo[0];
		RoundInfoSingle round = Scene.Show<RoundInfoSingle>();
		Assert.True(round.adBtn.activeSelf);
		Assert.False(gauge.timerAnchor.activeSelf);
		Assert.True(gauge.getBonusButton.activeSelf);

		GameObjectProvider.Instance.StartupObject("enlargerBonusDlg", null);
		EnlargerBonusDlg dlg = Get("enlargerBonusDlg").GetComponent<EnlargerBonusDlg>();
		Assert.Equal("100", dlg.enlargerCost.amountText.text);
		// Paying 100 of 150 coins starts the bonus, hides the round's ad button, sends NEXT and
		// closes the dialog. A second later the gauge shows a ten-minute timer, accepted as 10:00
		// or up to two seconds less.
		dlg.Button_CostAD();
		Assert.Equal(50, User.CoinNum);
		Assert.True(DataClass.Instance.IsEnlargerBonusTime());
		Assert.False(round.adBtn.activeSelf);
		Assert.Equal(new[] { "NEXT" }, Storyboard.SentEvents);
		Assert.False(dlg.gameObject.activeSelf);
		Engine.RunFor(1);
		Assert.True(gauge.timerAnchor.activeSelf);
		Assert.False(gauge.getBonusButton.activeSelf);
		Assert.Matches("^(10:00|09:5[89])$", gauge.leftTimeText.text);
		Assert.Contains("The target is larger!", Toasts());

		// A start time in the future means the clock went back: on the next frame the bonus ends,
		// its end time is zeroed and the get button returns.
		User.startEnlargerBonusTime = DateTime.Now.AddMinutes(5).ToOADate();
		User.endEnlargerBonusTime = DateTime.Now.AddMinutes(15).ToOADate();
		Engine.Frame();
		Assert.False(gauge.timerAnchor.activeSelf);
		Assert.True(gauge.getBonusButton.activeSelf);
		Assert.Equal(0.0, (double)User.endEnlargerBonusTime);
		Assert.False(DataClass.Instance.IsEnlargerBonusTime());

		GameObjectProvider.Instance.StartupObject("enlargerBonusDlg", null);
		// At 50 coins paying fails; the video closes the dialog and starts the bonus only after
		// Engine.Run(2), spending no coins and sending no second NEXT.
		dlg.Button_CostAD();
		Assert.Equal("Not Enough Gold", NewestDialog().titleText.text);
		dlg.ButtonAct_AD();
		Assert.False(dlg.gameObject.activeSelf);
		Assert.False(DataClass.Instance.IsEnlargerBonusTime());
		Engine.Run(2);
		Assert.True(DataClass.Instance.IsEnlargerBonusTime());
		Assert.Equal(50, User.CoinNum);
		Assert.Equal(new[] { "NEXT" }, Storyboard.SentEvents);
		Scene.NoErrors();
	}

	[Fact]
	public void OneMoreArrowRefillsForCoinsOrAVideoAndDecliningEndsTheGame()
	{
		Scene.Start();
		User.CoinNum = 60;
		DataClass.Instance.gameData.PlayerRemainArrow = 0;
		OneMoreArrow panel = Scene.Add<OneMoreArrow>();
		GameObjectProvider.Instance.StartupObject(panel.gameObject, null);
		Assert.Equal("50", panel.refillCost.amountText.text);
		Assert.True(panel.adButton.interactable);

		// The refill costs 50, so 60 coins pay for one arrow and REFILL.
		panel.ButtonAct_Refill();
		Assert.Equal(10, User.CoinNum);
		Assert.Equal(1, DataClass.Instance.gameData.PlayerRemainArrow);
		Assert.Equal(new[] { "REFILL" }, Storyboard.SentEvents);
		Engine.RunFor(1);
		Assert.False(panel.gameObject.activeSelf);
		Assert.Contains("One more arrow!", Toasts());

		GameObjectProvider.Instance.StartupObject(panel.gameObject, null);
		// At 10 coins the refill is refused; the video gives the arrow instead and leaves time
		// scale at 1.
		panel.ButtonAct_Refill();
		Assert.Equal("Not Enough Gold", NewestDialog().titleText.text);
		Assert.Equal(1, DataClass.Instance.gameData.PlayerRemainArrow);
		panel.ButtonAct_AD();
		Assert.Equal(2, DataClass.Instance.gameData.PlayerRemainArrow);
		Assert.Equal(new[] { "REFILL", "REFILL" }, Storyboard.SentEvents);
		Assert.Equal(1f, Time.timeScale);
		Engine.RunFor(1);

		GameObjectProvider.Instance.StartupObject(panel.gameObject, null);
		// Option 1 declines, which sends GAMEOVER without charging.
		panel.ButtonActSelect(1);
		Assert.Equal("GAMEOVER", Storyboard.SentEvents.Last());
		Assert.Equal(10, User.CoinNum);
		Scene.NoErrors();
	}

	[Fact]
	public void TheFreeSlotWaitsForTapjoyAndItsVideoAddsTheReward()
	{
		Scene.Start();
		ShopFreeSlot slot = Scene.Show<ShopFreeSlot>();
		// The free-gold button is enabled only after the first frame; its video adds 100 coins by
		// Engine.Run(2).
		Assert.False(slot.freeGoldButton.interactable);
		Engine.Frame();
		Assert.True(slot.freeGoldButton.interactable);
		slot.ButtonAct();
		Engine.Run(2);
		Assert.Equal(100, DataClass.Instance.userData.CoinNum);
		Scene.NoErrors();
	}

	[Fact]
	public void CoinShopAddsNothingForAnUnpaidPurchaseAndTheGoldOfAPaidOne()
	{
		string path = Scene.Start();
		CreditSlot credit = Scene.Show<CreditSlot>();
		GameObjectProvider.Instance.StartupObject("coinShop", null);
		CreditBuy shop = Get("coinShop").GetComponent<CreditBuy>();
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(new[] { "100", "600", "15,000" }, shop.goldSlot.Select(slot => slot.itemName.text));

		// An unpaid purchase adds no gold and leaves no waiting screen up.
		shop.goldSlot[1].ButtonAct();
		Assert.Equal(0, User.CoinNum);
		Assert.Equal("purchase gold600 unpaid", BillingStore.log.Last());
		Assert.False(Get("waitingScreen").activeSelf);

		BillingStore.PayNextPurchase();
		shop.goldSlot[2].ButtonAct();
		Assert.Equal(15000, User.CoinNum);
		// With pack 0's state at -1, the slot's consume attempt is logged as not owned.
		DataClass.Instance.appData.goldItemData[0].state = -1;
		shop.goldSlot[0].ButtonAct();
		Assert.Equal("consume gold100 not owned", BillingStore.log.Last());
		// ButtonAct_Buy credits each pack at once: 15000 + 100 + 600 + 15000 = 30700. The credit
		// display and a rebuild from the save both show that total.
		shop.ButtonAct_Buy(0);
		shop.ButtonAct_Buy(1);
		shop.ButtonAct_Buy(2);
		Assert.Equal(30700, User.CoinNum);
		Engine.RunFor(1);
		Assert.Contains("Gold + 15,000", Toasts());
		Assert.Equal("30,700", credit.credit.numberText.text);

		GameObjectProvider.Instance.QuitObject("coinShop");
		Engine.RunFor(0.5f);
		Assert.Equal(1f, Time.timeScale);
		Scene.NoErrors();
		StartScene.Build(path);
		Assert.Equal(30700, User.CoinNum);
	}
}
