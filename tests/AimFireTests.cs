// Aim and fire on the start scene: the touch handler, the HUD, the bow, the time gauge and the zoom
// panel, with the storyboard FSM moved as the scene's FSM moves it; and the aiming prototype scene.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AimFireTests
{
	/// <summary>
	/// Build sets these for each test. xUnit makes a new instance for every test, so they never
	/// carry over between tests.
	/// </summary>
	BowMoveControl bow;
	HudUI hud;
	TimeGaugeControl gauge;
	PlayMakerFSM story;
	GameData data;

	// The in-game objects as the scene file holds them: the UI canvas, the targets, the model
	// anchors, the bow on the main camera under the yaw root, and the HUD with its time gauge.
	void Build(DCGameMode mode = DCGameMode.single, float maxTime = 10f)
	{
		Scene.Start();
		data = DataClass.Instance.gameData;
		story = StartScene.Storyboard.GetComponent<PlayMakerFSM>();
		// Only the transitions the aim flow needs: AIMSTART leaves waitForAim, then RELEASE goes
		// on to shot or CANCEL returns to waitForAim, so a cancelled shot can be aimed again.
		story.Fsm.AddTransition("waitForAim", "AIMSTART", "aim");
		story.Fsm.AddTransition("aim", "RELEASE", "shot");
		story.Fsm.AddTransition("aim", "CANCEL", "waitForAim");
		GameObject game = StartScene.Add(StartScene.Root, "game", null);
		// The game root stays inactive while it is built, so nothing under it is switched on
		// before the mode, season and option data below are set.
		game.SetActive(false);
		RectTransform canvas = (RectTransform)StartScene.Add(game, "canvas", "UICanvas", typeof(RectTransform), typeof(Canvas)).transform;
		canvas.sizeDelta = new Vector2(1080, 1920);
		// 1080 × 5.625/1080 makes the canvas 5.625 world units wide and 1920 × 5.625/1080 = 10
		// units tall. The same factor turns screen pixels into the touch values checked later.
		canvas.localScale = Vector3.one * (5.625f / 1080f);
		Scene.Targets(game);
		StartScene.Add(game, "anchor1st", "1stModelAnchor");

		GameObject root = StartScene.Add(game, "rootCam", null);
		Transform cam = Camera.main.transform;
		// Passing false keeps the camera's local pose, so all of its yaw comes from the root. The
		// edge-panning test reads that yaw as rootCamObj's.
		cam.SetParent(root.transform, false);
		bow = StartScene.Add(cam.gameObject, "bow", null, typeof(BowMoveControl)).GetComponent<BowMoveControl>();
		bow.rootCamObj = root.transform;
		bow.camObj = cam;
		bow.pointObj.localPosition = Vector3.forward;
		bow.arrowPrefab = PrefabProvider.Instance.GetPrefabObject("arrow-001").transform;
		// These limits give the 15-degree bow limit that the edge-panning cases scale.
		bow.maxAngle = new Vector2(15, 10);
		bow.speed = 1;

		hud = StartScene.Add(game, "hud", null, typeof(HudUI)).GetComponent<HudUI>();
		gauge = StartScene.Wire(hud.timeGauge.AddComponent<TimeGaugeControl>());
		gauge.bmc = bow;
		gauge.maxTime = maxTime;
		gauge.gaugeColor = new[] { Color.white, Color.red };
		gauge.blinkAnimCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1));
		hud.timeGauge.SetActive(false);

		data.gameMode = mode;
		UserData user = DataClass.Instance.userData;
		data.currentSingleSeason = user.recordData.singleSeasonInfo[0];
		data.currentSingleRound = data.currentSingleSeason.roundInfo[0];
		data.currentDualSeason = user.recordData.dualSeasonInfo[0];
		data.currentHuntingSeason = user.recordData.huntingSeasonInfo[0];
		DataClass.Instance.UpdateFinalOption();
		game.SetActive(true);
		DataClass.Instance.ResetRoundData();
		GameControl.Instance.SetupTarget();
		GameControl.Instance.Enable1stModel();
		DataClass.Instance.ResetShotEnvData();
		// The HUD starts in its "ready" setup, and the storyboard is placed in waitForAim before
		// two frames let every Start run.
		GameObjectProvider.Instance.StartupObject(hud.gameObject, "ready");
		story.ActiveStateName = "waitForAim";
		Engine.Run(2);
	}

	// One frame with the first finger at screen pixel (x, y).
	static void Finger(float x, float y, TouchPhase phase)
	{
		// SetTouches replaces every touch, so each call leaves just this one finger down for the
		// frame.
		Input.SetTouches(new Touch(0, new Vector2(x, y), phase));
		Engine.Frame();
	}

	// Presses mid-screen and drags to (x, y) until the aim settles, then releases there.
	void DragAndRelease(float x, float y, int frames = 300)
	{
		// (540, 960) is the centre of the 1080 × 1920 screen.
		Finger(540, 960, TouchPhase.Began);
		for (int i = 0; i < frames; i++)
			Finger(x, y, TouchPhase.Moved);
		Finger(x, y, TouchPhase.Ended);
	}

	[Fact]
	public void DragThenReleaseFiresAnArrowAndSendsRelease()
	{
		Build();
		Assert.False(hud.timeGauge.activeSelf);
		Assert.True(hud.windGauge.activeSelf);
		CamControl.Instance.ZoominCam();
		data.currentHitScore = 7;
		Finger(540, 960, TouchPhase.Began);
		// A 5-pixel move sends nothing. The move 60 px right and 40 px up starts the aim and
		// stamps shotStartTime with the current time.
		Finger(545, 960, TouchPhase.Moved);
		Assert.Empty(story.SentEvents);
		Finger(600, 1000, TouchPhase.Moved);
		Assert.Equal(new[] { "AIMSTART" }, story.SentEvents);
		Assert.Equal(Time.time, data.shotStartTime);
		Assert.True(hud.timeGauge.activeSelf);
		Vector3 before = bow.transform.localEulerAngles;
		for (int i = 0; i < 30; i++)
			Finger(700, 1000, TouchPhase.Moved);
		Assert.NotEqual(before, bow.transform.localEulerAngles);
		Finger(700, 1000, TouchPhase.Ended);

		Assert.Equal(new[] { "AIMSTART", "RELEASE" }, story.SentEvents);
		GameObject arrow = Assert.Single(GameControl.Instance.arrowList);
		Assert.Same(arrow, data.currentFiredArrowModel);
		Assert.Equal("arrow-001(Clone)", arrow.name);
		// The fired arrow spawns half a unit from the camera.
		Assert.Equal(0.5f, Vector3.Distance(arrow.transform.position, Camera.main.transform.position), 3);
		// In the release frame the score set to 7 above is already back to 0, and
		// currenHitDistance reads 2.
		Assert.Equal(2f, data.currenHitDistance);
		Assert.Equal(0, data.currentHitScore);
		Assert.Equal(Time.time, data.shotEndTime);
		Assert.False(CamControl.Instance.isZoomInMode);
		GameControl.Instance.Animate1stModel("shot");
		Assert.Equal(new[] { "shot" }, data.current1stModel.GetComponent<Animator>().played);

		hud.timeGauge.SetActive(false);
		hud.windGauge.SetActive(false);
		// A null startup key turns both gauges back on after they were hidden.
		GameObjectProvider.Instance.StartupObject(hud.gameObject, null);
		Assert.True(hud.timeGauge.activeSelf && hud.windGauge.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void WithTheBullsShotOptionTheArrowFliesAtTheTargetCenter()
	{
		Build();
		// aw07 is bought and equipped, then the options are recomputed. With the wind at zero, the
		// asserts show the arrow pointing straight down +Z and hitting dead centre, even though
		// the drag went to the far corner.
		DataClass.Instance.userData.purchasedItem.Add("aw07");
		DataClass.Instance.userData.EquipItem("aw07");
		DataClass.Instance.UpdateFinalOption();
		data.currentWindStrength = 0;
		DragAndRelease(1000, 1800, 30);
		Assert.Equal(Vector3.forward, data.currentFiredArrowModel.transform.forward);
		// Half a second is enough for the arrow to reach the target and send HIT.
		Engine.RunFor(0.5f);
		Assert.Equal("HIT", story.SentEvents.Last());
		Assert.Equal(0f, data.currenHitDistance, 3);
		Scene.NoErrors();
	}

	[Fact]
	public void TouchHandlerFollowsTheFirstTouchAndLeavesUIPressesToTheUI()
	{
		Build();
		string seen = "";
		TouchHandler.Instance.OnTouchBegin.OnAction += p => seen += "B" + p;
		TouchHandler.Instance.OnTouchMove.OnAction += p => seen += "M" + p;
		TouchHandler.Instance.OnTouchEnd.OnAction += p => seen += "E" + p;
		GameObject button = StartScene.Add(StartScene.UIAnchor, "button", null);
		// The button's rect covers the bottom 200 px. A touch that begins there raises no handler
		// event, even after it moves out of that band.
		UnityEngine.EventSystems.EventSystem.uiRects.Add((button, new Rect(0, 0, 1080, 200)));
		Finger(540, 100, TouchPhase.Began);
		Finger(540, 300, TouchPhase.Moved);
		Finger(540, 300, TouchPhase.Ended);
		Assert.Equal("", seen);

		// Values are positions from the screen centre times 5.625/1080. (1080, 1920) gives (540 ×
		// 0.0052083, 960 × 0.0052083) = (2.8125, 5), and (0, 960) gives (-2.8125, 0). The second
		// finger is ignored, and lifting every touch reports an end at zero.
		Finger(1080, 1920, TouchPhase.Began);
		Input.SetTouches(new Touch(0, new Vector2(0, 960), TouchPhase.Moved), new Touch(1, new Vector2(540, 960), TouchPhase.Began));
		Engine.Frame();
		Input.SetTouches();
		Engine.Frame();
		Assert.Equal("B" + new Vector2(2.8125f, 5) + "M" + new Vector2(-2.8125f, 0) + "E" + Vector2.zero, seen);

		seen = "";
		// In the editor the mouse drives the handler. A press and release at the centre report
		// zero for both the begin and the end.
		Application.isEditor = true;
		Input.mousePosition = new Vector3(540, 960);
		Input.PressMouse();
		Engine.Frame();
		Input.ReleaseMouse();
		Engine.Frame();
		Assert.Equal("B" + Vector2.zero + "E" + Vector2.zero, seen);
		Scene.NoErrors();
	}

	[Fact]
	public void TheTimeGaugeDrainsOverTheAimTimeBlinksAndFiresWhenEmpty()
	{
		Build(maxTime: 5f);
		// With maxTime 5, the asserts show aw06 stretching the aim time to 9 s. At 4.5 s the fill
		// is 0.5, blinking starts at about 6 s (3 s left), and RELEASE comes between 8.9 and 9.1
		// s.
		DataClass.Instance.userData.purchasedItem.Add("aw06");
		DataClass.Instance.userData.EquipItem("aw06");
		Finger(540, 960, TouchPhase.Began);
		Finger(600, 960, TouchPhase.Moved);
		Image image = gauge.gauge;
		Engine.RunFor(4.5f);
		Assert.Equal(0.5f, image.fillAmount, 1);
		Assert.True(image.gameObject.activeSelf);
		float blinkFrom = 0;
		while (Time.time - data.shotStartTime < 8.9f)
		{
			Engine.Frame();
			// Records the first frame on which the gauge image goes hidden, which is the start of
			// the blink.
			if (!image.gameObject.activeSelf && blinkFrom == 0)
				blinkFrom = Time.time - data.shotStartTime;
			Assert.DoesNotContain("RELEASE", story.SentEvents);
		}
		Assert.InRange(blinkFrom, 6f, 6.1f);
		Engine.RunFor(0.2f);
		Assert.Equal(new[] { "AIMSTART", "RELEASE" }, story.SentEvents.Take(2));
		Assert.Single(GameControl.Instance.arrowList);
		Scene.NoErrors();
	}

	/// <summary>
	/// Single and hunting pay two arrows but need more than two: 3 leaves 1, and 2 is refused. Duel
	/// pays the 30-coin scope cost shown in zoomCost: 30 coins leave 0, 29 are refused, and the
	/// arrows are untouched.
	/// </summary>
	[Theory]
	[InlineData(DCGameMode.single, 3, 0, true, 1, 0)]
	[InlineData(DCGameMode.hunting, 2, 0, false, 2, 0)]
	[InlineData(DCGameMode.dual, 20, 30, true, 20, 0)]
	[InlineData(DCGameMode.dual, 20, 29, false, 20, 29)]
	public void ZoomTakesTwoArrowsOrTheScopeCost(DCGameMode mode, int arrows, int coins, bool zooms, int arrowsLeft, int coinsLeft)
	{
		Build(mode);
		ZoomInGame zoom = Scene.Add<ZoomInGame>();
		zoom.tag = "UIBackable";
		data.PlayerRemainArrow = arrows;
		DataClass.Instance.userData.CoinNum = coins;
		GameObjectProvider.Instance.StartupObject(zoom.gameObject, null);
		bool duel = mode == DCGameMode.dual;
		Assert.Equal(duel, zoom.creditObj.activeSelf);
		Assert.Equal(duel, zoom.btnTab.tabs[1].activeSelf);
		Assert.Equal("30", zoom.zoomCost.amountText.text);

		if (duel)
			zoom.ButtonAct_ZoomInDuel();
		else
			zoom.ButtonAct_ZoomInSingle();
		Assert.Equal(zooms, CamControl.Instance.isZoomInMode);
		// The field of view drops from 60 to 30 only when the zoom goes through.
		Assert.Equal(zooms ? 30f : 60f, Camera.main.fieldOfView);
		Assert.Equal(zooms, story.SentEvents.Contains("BACK"));
		Assert.Equal(arrowsLeft, data.PlayerRemainArrow);
		Assert.Equal(coinsLeft, DataClass.Instance.userData.CoinNum);
		// A dialogue appears only on refusal, titled with the message for the missing arrows or
		// coins.
		Dialogue dlg = Object.FindObjectOfType<Dialogue>();
		Assert.Equal(zooms, dlg == null);
		if (!zooms)
			Assert.Equal(Localization.Get(duel ? "notEnoughCoin" : "notEnoughArrow"), dlg.titleText.text);
		Scene.NoErrors();
	}

	[Fact]
	public void ReleasingInTheCancelZoneCancelsTheShot()
	{
		Build();
		GameObject marker = GameObjectProvider.Instance.GetObject("fireCancel");
		Finger(540, 960, TouchPhase.Began);
		Finger(540, 1000, TouchPhase.Moved);
		// Dragging down to y = 150 reaches the cancel zone and shows its marker. Moving back up to
		// 600 hides the marker again.
		Finger(540, 150, TouchPhase.Moved);
		Assert.True(marker.activeSelf);
		Finger(540, 600, TouchPhase.Moved);
		Assert.False(marker.activeSelf);
		Finger(540, 150, TouchPhase.Moved);
		// Releasing inside the zone sends CANCEL, hides the marker and fires no arrow.
		Finger(540, 150, TouchPhase.Ended);
		Assert.Equal(new[] { "AIMSTART", "CANCEL" }, story.SentEvents);
		Assert.False(marker.activeSelf);
		Assert.Empty(GameControl.Instance.arrowList);

		// The CANCEL transition returned the storyboard to waitForAim, so a short drag aims and
		// fires as usual.
		DragAndRelease(540, 1100, 5);
		Assert.Equal(new[] { "AIMSTART", "CANCEL", "AIMSTART", "RELEASE" }, story.SentEvents);
		Scene.NoErrors();
	}

	// Held at a screen edge the camera pans until its yaw reaches 15 degrees either way; the bow
	// turns no farther than maxAngle.x (15) times the aim scale of the 10 m target (1.5), half that
	// when zoomed in.
	[Theory]
	[InlineData(1075f, false, 15f, 22.5f)]
	[InlineData(5f, false, 345f, 337.5f)]
	[InlineData(1075f, true, 15f, 11.25f)]
	public void EdgePanningAndTheBowStayWithinTheirLimits(float x, bool zoomed, float cameraYaw, float bowYaw)
	{
		Build();
		if (zoomed)
			CamControl.Instance.ZoominCam();
		Finger(540, 960, TouchPhase.Began);
		// 600 frames at the edge is enough for both the pan and the bow to settle on their limits.
		for (int i = 0; i < 600; i++)
			Finger(x, 960, TouchPhase.Moved);
		Assert.Equal(cameraYaw, bow.rootCamObj.eulerAngles.y, 2);
		Assert.Equal(bowYaw, bow.transform.localEulerAngles.y, 1);
		Scene.NoErrors();
	}

	// The prototype scene: a drag turns the aim object at most 15 degrees; a release marks the
	// ray's hit, shoots an arrow from the respawn point at it (stopped by the Target trigger) and
	// ignores input for a second.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ThePrototypeAimsFiresAndBlocksInputForASecond(bool editor)
	{
		Scene.Start();
		// In the editor the mouse drives input; otherwise touches do, and Press sends either one.
		Application.isEditor = editor;
		GameObject lab = StartScene.Add(StartScene.Root, "lab", null);
		lab.SetActive(false);
		StartScene.Add(lab, "touch", null, typeof(TouchHandlerTest)).GetComponent<TouchHandlerTest>().camUI = GameObject.FindWithTag("CamUI").GetComponent<Camera>();
		AimSystemTest aim = StartScene.Add(lab, "aim", null, typeof(AimSystemTest)).GetComponent<AimSystemTest>();
		aim.sensitive = 1;
		GameObject arrow = StartScene.Prefab("arrow", typeof(Rigidbody), typeof(BoxCollider), typeof(ArrowMoveControlTest));
		// With gravity off the arrow flies in a straight line at the set speed.
		arrow.GetComponent<Rigidbody>().useGravity = false;
		arrow.GetComponent<ArrowMoveControlTest>().speed = 50;
		aim.arrowPref = arrow.transform;
		aim.hitPointPref = StartScene.Prefab("hitPoint").transform;
		aim.respawnPos.localPosition = Vector3.down;
		GameObject target = StartScene.Add(lab, "target", "Target", typeof(BoxCollider));
		target.transform.position = new Vector3(0, 0, 20);
		// The box is centred at z = 20 and is 1 deep, so its near face, where the ray hits, is at
		// z = 19.5.
		target.GetComponent<BoxCollider>().size = new Vector3(40, 40, 1);
		target.GetComponent<BoxCollider>().isTrigger = true;
		StartScene.Add(lab, "inverse", null, typeof(TestInverseVector)).transform.position = new Vector3(1, 2, 3);
		lab.SetActive(true);
		Engine.Run(2);
		Assert.Equal("-> (1.0, -8.0, 3.0)", Engine.Log.Last());

		Press(editor, 540, 960, TouchPhase.Began);
		for (int i = 0; i < 300; i++)
			Press(editor, 1080, 1920, TouchPhase.Moved);
		// A drag to the far corner is clamped at 15 degrees on both axes; 345 on x is -15.
		Assert.True(Vector3.Distance(new Vector3(345, 15, 0), aim.transform.localEulerAngles) < 0.01f);
		Press(editor, 1080, 1920, TouchPhase.Ended);
		Transform hit = GameObject.Find("hitPoint(Clone)").transform;
		Transform shot = GameObject.Find("arrow(Clone)").transform;
		Assert.Equal(19.5f, hit.position.z, 3);
		// The arrow leaves the respawn point, one unit below the aim object, pointing straight at
		// the marked hit.
		Assert.Equal(1f, Vector3.Dot(shot.forward, (hit.position - shot.position).normalized), 4);
		Assert.False(aim.respawnPos.gameObject.activeSelf);

		// Input within the first second after a shot is ignored, so no second arrow appears.
		Press(editor, 540, 960, TouchPhase.Began);
		Press(editor, 0, 0, TouchPhase.Moved);
		Press(editor, 0, 0, TouchPhase.Ended);
		Assert.Single(Object.FindObjectsOfType<ArrowMoveControlTest>());
		Engine.RunFor(1f);
		// After a second the respawn point is back and the aim is reset. The first arrow was
		// stopped by the Target trigger near z = 19.5.
		Assert.True(aim.respawnPos.gameObject.activeSelf);
		Assert.Equal(Vector3.zero, aim.transform.localEulerAngles);
		Assert.Equal(Vector3.zero, shot.GetComponent<Rigidbody>().velocity);
		Assert.Equal(19.5f, shot.position.z, 0);

		// With nothing in the ray's way the arrow flies forward.
		target.SetActive(false);
		Press(editor, 540, 960, TouchPhase.Began);
		Press(editor, 540, 960, TouchPhase.Ended);
		Transform miss = Object.FindObjectsOfType<ArrowMoveControlTest>().Single(a => a.transform != shot).transform;
		Assert.Equal(1f, Vector3.Dot(miss.forward, aim.transform.forward), 4);
		Scene.NoErrors();
	}

	/// <summary>
	/// In mouse mode a Moved phase only moves the cursor while the button stays held. Began and
	/// Ended press and release it.
	/// </summary>
	static void Press(bool mouse, float x, float y, TouchPhase phase)
	{
		if (!mouse)
		{
			Finger(x, y, phase);
			return;
		}
		Input.mousePosition = new Vector3(x, y);
		if (phase == TouchPhase.Began)
			Input.PressMouse();
		if (phase == TouchPhase.Ended)
			Input.ReleaseMouse();
		Engine.Frame();
	}
}
