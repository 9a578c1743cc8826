// Builds the start scene as the scene file would hold it, then starts it as the start FSM does.
// The Player and every test run on this scene.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static class StartScene
{
	// Every achievement name the code looks up, with its goal step.
	static readonly string[] achievements = {
		"archer_miracle", "beating_rivalry", "first_win", "great_effort", "hawk_eye", "lucky_beginner",
		"lucky_number", "millionaire", "orbit_analysis", "piles_of_cans", "piles_of_cans2", "season_1",
		"season_2", "season_3", "season_4", "season_5", "sharpshooter", "unremitting_efforts" };

	public static GameObject Root, UIAnchor, Storyboard, MainFsm;

	/// <summary>
	/// Clears the engine, builds the scene on the data folder, wakes it, plays one frame so the
	/// scene's Start messages run (DCAchievementManager sets its Instance there), then calls
	/// DataInit as the start FSM does.
	/// </summary>
	public static GameObject Build(string dataPath)
	{
		Engine.Reset();
		Application.persistentDataPath = dataPath;
		// A fresh start: the file cache lives as long as the process does.
		typeof(DCFileManager).GetField("fileCache", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new Hashtable());
		// Pauses left open by the previous run do not carry over.
		GameControl.pauseDepth = 0;

		Root = new GameObject("StartScene");
		Root.tag = "StartScene";
		Root.SetActive(false);

		Add(Root, "CamUI", "CamUI", typeof(Camera)).GetComponent<Camera>().orthographic = true;
		// CamControl zooms the main camera it sits on.
		GameObject mainCam = Add(Root, "MainCamera", "MainCamera", typeof(Camera));
		mainCam.AddComponent<CamControl>().cam = mainCam.GetComponent<Camera>();
		Add(Root, "EventSystem", null, typeof(EventSystem));
		UIAnchor = Add(Root, "UIAnchor", "UIAnchor");
		Storyboard = Add(Root, "storyboard", null, typeof(PlayMakerFSM));
		MainFsm = Add(Root, "mainFSM", null, typeof(PlayMakerFSM));

		Root.AddComponent<DataClass>();
		Wire(Root.AddComponent<GameControl>()).fsm = MainFsm.GetComponent<PlayMakerFSM>();
		DCAchievementManager achieve = Root.AddComponent<DCAchievementManager>();
		foreach (string name in achievements)
		{
			achieve.achieveEntity.Add(new DCAchievementEntity { achieveName = name, identifierGPG = name, identifierGC = name,
				goalStep = name == "beating_rivalry" ? 10 : 1, isStepType = name == "beating_rivalry", fireImmediatly = true,
				// The second cans achievement stays hidden until the first one is unlocked.
				chainedAcheveGPG = name == "piles_of_cans" ? "piles_of_cans2" : null, isHidden = name == "piles_of_cans2" });
		}
		Root.AddComponent<SocialManager>();
		Root.AddComponent<GPAnalyticsManager>();
		// The ad SDK answers by UnitySendMessage to the object named "AdPayCallback".
		Add(Root, "AdPayCallback", null, typeof(AdPayCallback));
		Root.AddComponent<EnlargerTimer>();
		ToasterMessage toaster = Wire(Root.AddComponent<ToasterMessage>());
		toaster.simpleMsgObj = Prefab("msgSimpleText", typeof(MsgSimpleText));
		Root.AddComponent<TouchHandler>();

		GameObjectProvider objects = Root.AddComponent<GameObjectProvider>();
		objects.fsmList.Add(Storyboard.GetComponent<PlayMakerFSM>());
		objects.objectList.Add(Add(Root, "arrowFlyAnimControl", null, typeof(ArrowFlyAnimControl)));
		objects.objectList.Add(Add(Root, "equipRoomCam", null, typeof(EquipRoomCamControl)));
		objects.objectList.Add(Add(Root, "rankDisplay", null, typeof(RecordUIControl)));
		objects.objectList.Add(Add(Root, "scoreboardEliteTarget", null, typeof(ScoreboardEliteTarget)));
		foreach (string name in new[] { "bg01", "bg02", "bg03" })
			objects.objectList.Add(Add(Root, name, null));
		foreach (string name in new[] { "fireCancel", "bullsEyePop", "scorePop", "credit", "equipShopObj", "pauseEliteTarget",
			"pauseFriend", "waitingScreen" })
			Hidden(objects, Add(UIAnchor, name, null));
		GameObject coinShop = Add(UIAnchor, "coinShop", "UIBackable", typeof(CreditBuy));
		CreditBuy creditBuy = coinShop.GetComponent<CreditBuy>();
		creditBuy.goldSlot = new ShopGoldSlot[3];
		for (int i = 0; i < creditBuy.goldSlot.Length; i++)
		{
			creditBuy.goldSlot[i] = Add(coinShop, "goldSlot" + i, null, typeof(ShopGoldSlot)).GetComponent<ShopGoldSlot>();
			creditBuy.goldSlot[i].activator = coinShop;
		}
		Hidden(objects, coinShop);
		Hidden(objects, Add(UIAnchor, "enlargerBonusDlg", "UIDelegate", typeof(EnlargerBonusDlg)));
		Hidden(objects, Add(UIAnchor, "equipShop", "UIBackable", typeof(ItemShopInGame)));
		Hidden(objects, Add(UIAnchor, "setInfo", null, typeof(SetInfo)));

		PrefabProvider prefabs = Root.AddComponent<PrefabProvider>();
		prefabs.prefabList.Add(Prefab("dlg", typeof(Dialogue)));
		prefabs.prefabList.Add(Prefab("dlg-exit", typeof(Dialogue)));
		prefabs.prefabList.Add(Prefab("eliteContinueDlg", typeof(EliteContinueDlg)));
		prefabs.prefabList.Add(Prefab("arrow-001", typeof(ArrowMove)));
		prefabs.prefabList.Add(Prefab("ch01", typeof(CharOutfit), typeof(Animator)));
		prefabs.prefabList.Add(Prefab("ch01-1st", typeof(CharOutfit), typeof(Animator)));
		Sprite arrowIcon = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
		arrowIcon.name = "icon-arrow01";
		Root.AddComponent<SpriteProvider>().spriteList.Add(arrowIcon);
		prefabs.prefabList[0].tag = prefabs.prefabList[1].tag = prefabs.prefabList[2].tag = "UIInstance";
		prefabs.prefabList[3].GetComponent<ArrowMove>().hitEvent = "HIT";

		Root.SetActive(true);
		Engine.Frame();
		DataClass.Instance.DataInit();
		return Root;
	}

	static void Hidden(GameObjectProvider objects, GameObject obj)
	{
		objects.objectList.Add(obj);
		obj.SetActive(false);
	}

	/// <summary>
	/// A child object with the given tag and components, their UI fields filled.
	/// </summary>
	public static GameObject Add(GameObject parent, string name, string tag, params Type[] components)
	{
		GameObject obj = new GameObject(name);
		obj.transform.SetParent(parent.transform, false);
		if (tag != null)
			obj.tag = tag;
		foreach (Type type in components)
			Wire(obj.AddComponent(type));
		return obj;
	}

	public static GameObject Prefab(string name, params Type[] components)
	{
		GameObject prefab = Engine.NewPrefab(name);
		foreach (Type type in components)
			Wire(prefab.AddComponent(type));
		return prefab;
	}

	/// <summary>
	/// Fills the inspector fields that hold engine objects (texts, images, buttons, anchors,
	/// cameras, ...), tab sets (two tabs), cost displays and number counters with child objects, as
	/// the scene file holds them.
	/// </summary>
	public static T Wire<T>(T component) where T : Component
	{
		for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				Type ft = field.FieldType;
				if (!(field.IsPublic || field.IsDefined(typeof(SerializeField))) || (field.GetValue(component) as UnityEngine.Object) != null)
					continue;
				if (ft == typeof(GameObject))
					field.SetValue(component, Add(component.gameObject, field.Name, null));
				else if (ft == typeof(Transform))
					field.SetValue(component, Add(component.gameObject, field.Name, null).transform);
				else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && (ft.Assembly == typeof(GameObject).Assembly
					|| ft == typeof(DCTab) || ft == typeof(DCCostControl) || ft == typeof(DCNumberCounting)))
					field.SetValue(component, Wire(Add(component.gameObject, field.Name, null).AddComponent(ft)));
				DCTab tab = field.GetValue(component) as DCTab;
				if (tab != null)
					tab.tabs = new[] { Add(tab.gameObject, "0", null), Add(tab.gameObject, "1", null) };
			}
		}
		return component;
	}
}
