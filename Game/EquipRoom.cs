/*
 * Runs the equipment room screen. Tabs 1 to 6 map to bow, arrow, bow string, quiver, glove and
 * character, and any other number maps to None. Picking a tab moves the camera and highlight,
 * shows the equipped item's localized name or the upper-cased type, and fills the option slots.
 * Picking the same tab again returns to the full shot with no tab, which is tab 0. Shop entry
 * stores the chosen type in gameData, starts both shop objects and quits this one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EquipRoom : DCObject
{
	public Transform		selectEffectObj;
	public GameObject		itemNameObj;
	public UnityEngine.UI.Text itemNameText;
	public ItemOptSlot[]	optionSlot;
	public Transform[]		buttonTransform;


	// normal
	EquipRoomCamControl		camControl;
	int	currentTabNum;
	ItemType	currentTabType;

	public override void Startup(object arg)
	{
		base.Startup(arg);
		// StopAllCoroutines cancels an EnterRoom still pending from an earlier Startup.
		StopAllCoroutines();

		if ( DataClass.Instance == null )
			return;

		string stateName = arg as string;
		// camControl is only set here, so the tab handlers rely on Startup having run first.
		camControl = GameObjectProvider.Instance.GetObject("equipRoomCam").GetComponent<EquipRoomCamControl>();
		
		if (stateName == "enterRoom")
		{
			StartCoroutine( EnterRoom() );
		}
	}

	public void Refresh()
	{
		// With no tab selected there is nothing to redraw.
		if (currentTabNum <= 0)
			return;

		ItemType		currentType = TabNumToType( currentTabNum );
		UserData		userData = DataClass.Instance.userData;

		selectEffectObj.gameObject.SetActive( true );
		// buttonTransform is indexed by tabNum - 1, so tab 1 uses element 0 and the array needs
		// one entry per tab.
		selectEffectObj.position = buttonTransform[currentTabNum-1].position;
		UpdateOption();

		if ( currentType == ItemType.None )
		{
			itemNameObj.SetActive(false);
			selectEffectObj.gameObject.SetActive( false );
		}
		else
		{
			itemNameObj.SetActive(true);

			ItemOriginalData itemData = userData.GetEquippedItem(currentType);

			if (itemData == null)
			{
				// With no item equipped, the type name is shown instead, for example bowString
				// shows as "BOWSTRING".
				itemNameText.text = currentType.ToString().ToUpper();
			}
			else
			{
				itemNameText.text = Localization.Get(itemData.itemName);
			}
		}
	}

	#region normal_method
	IEnumerator EnterRoom()
	{
		// The camera enters the room only after the current frame ends. The tab is then cleared to
		// 0.
		yield return new WaitForEndOfFrame();
		camControl.EnterRoom();

		currentTabNum = 0;
		UpdateOption();
		selectEffectObj.gameObject.SetActive(false);
		itemNameObj.SetActive(false);
	}
	#endregion
	#region unity_event_method
	void OnDisable()
	{
		if ( DataClass.Instance == null )
			return;
	}
	#endregion


	public void BackEvent()
	{
		// The title scene steps back through GameControl's FSM, and every other scene steps back
		// through the storyboard FSM.
		if (Application.loadedLevelName == "titleScene")
			GameControl.Instance.fsm.Fsm.GotoPreviousState();
		else
			GameObjectProvider.Instance.GetFSM("storyboard").Fsm.GotoPreviousState();
	}

	ItemType	TabNumToType(int tabNum)
	{
		switch ( tabNum ) 
		{
		case 1:		return ItemType.bow;
		case 2:		return ItemType.arrow;
		case 3:		return ItemType.bowString;
		case 4:		return ItemType.quiver;
		case 5:		return ItemType.glove;
		case 6:		return ItemType.character;
		}

		return ItemType.None;
	}

	
	public void ButtonAct_TabSelect(int tabNum)
	{
		ItemType		nextType = TabNumToType(tabNum);
		UserData		userData = DataClass.Instance.userData;


		// Pressing the selected tab again deselects it and returns the camera to the full shot.
		if (tabNum == currentTabNum)
		{
			currentTabNum = 0;
			camControl.MoveToFullshot();
			selectEffectObj.gameObject.SetActive(false);
			itemNameObj.SetActive(false);
			UpdateOption();
			return;
		}

		selectEffectObj.gameObject.SetActive( true );
		selectEffectObj.position = buttonTransform[tabNum-1].position;
		currentTabNum = tabNum;
		UpdateOption();

		if ( nextType == ItemType.None )
		{
			itemNameObj.SetActive(false);
			selectEffectObj.gameObject.SetActive( false );
		}
		else
		{
			camControl.MoveToItemTab( nextType );
			itemNameObj.SetActive(true);

			ItemOriginalData itemData = userData.GetEquippedItem(nextType);

			if (itemData == null)
			{
				itemNameText.text = nextType.ToString().ToUpper();
			}
			else
			{
				itemNameText.text = Localization.Get(itemData.itemName);
			}
		}
	}

	public void ButtonAct_Shop()
	{
		// With no tab selected, the shop receives ItemType.None.
		DataClass.Instance.gameData.currentItemSelectedType = TabNumToType( currentTabNum );
		GameObjectProvider.Instance.StartupObject("equipShop", null);
		GameObjectProvider.Instance.StartupObject("equipShopObj", null);
		GameObjectProvider.Instance.QuitObject( gameObject );
	}

	public void Open_ShopByType(ItemType type)
	{
		DataClass.Instance.gameData.currentItemSelectedType = type;
		GameObjectProvider.Instance.StartupObject("equipShop", null);
		GameObjectProvider.Instance.StartupObject("equipShopObj", null);
		GameObjectProvider.Instance.QuitObject( gameObject );
	}


	void UpdateOption()
	{
		ItemType type = TabNumToType( currentTabNum );

		// Arrows and None never list options; every slot is cleared.
		if ( type == ItemType.None || type == ItemType.arrow )
		{
			for (int i=0;i<optionSlot.Length; i++)
			{
				optionSlot[i].Init(null);
			}

			return;
		}

		ItemOriginalData itemData = DataClass.Instance.userData.GetEquippedItem(type);

		if (itemData == null)
		{
			for (int i=0;i<optionSlot.Length; i++)
			{
				optionSlot[i].Init(null);
			}

			return;
		}

		// Slots past the item's option count are cleared, and options beyond the slot count are
		// not shown. For example, 2 options in 4 slots fill slots 0 and 1 and clear slots 2 and 3.
		for (int i=0;i<optionSlot.Length; i++)
		{
			if (i < itemData.itemOption.Count)
				optionSlot[i].Init(itemData.itemOption[i]);
			else
				optionSlot[i].Init(null);
		}

	}

	void OnEnable()
	{
	}
}
