using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The item table: bows, arrows, strings, quivers, gloves and characters with their options and
/// prices.
/// </summary>
public class ItemOriginalData
{
	public static Dictionary<string, ItemOriginalData> dict;

	public string id;
	// Localization key.
	public string itemName;
	public ItemType itemType;
	public List<ItemOptionData> itemOption = new List<ItemOptionData>();
	public DCCost standardCost;
	// An item that must be owned before this one can be bought.
	public string unlockReqItem;
	public Sprite itemSprite;

	// The models are PrefabProvider prefabs named by the id, and the id + "-1st" in first person.
	public GameObject itemPrefab
	{
		get { return PrefabProvider.Instance.GetPrefabObject(id); }
	}

	public GameObject item1stPrefab
	{
		get { return PrefabProvider.Instance.GetPrefabObject(id + "-1st"); }
	}

	public static void MakeList()
	{
		dict = new Dictionary<string, ItemOriginalData>();

		// aw01 is the default arrow; aw02-aw06 last one round and aw07 one shot
		// (DataClass.ConsumeArrowEndRound / ConsumeArrowEachShot).
		Add("aw01", ItemType.arrow, 0);
		Add("aw02", ItemType.arrow, 30, new ItemOptionData(ItemOptionType.Range, 5));
		Add("aw03", ItemType.arrow, 30, new ItemOptionData(ItemOptionType.ShakeDecrease, 3));
		Add("aw04", ItemType.arrow, 30, new ItemOptionData(ItemOptionType.WindDecrease, 3));
		Add("aw05", ItemType.arrow, 50, new ItemOptionData(ItemOptionType.ExtendArrow, 2));
		Add("aw06", ItemType.arrow, 40, new ItemOptionData(ItemOptionType.AimTimeExtend, 3));
		Add("aw07", ItemType.arrow, 100, new ItemOptionData(ItemOptionType.BullsShot, 1));

		Add("bw01", ItemType.bow, 0, new ItemOptionData(ItemOptionType.Range, 2));
		Add("bw02", ItemType.bow, 500, new ItemOptionData(ItemOptionType.Range, 5), new ItemOptionData(ItemOptionType.ShakeDecrease, 1)).unlockReqItem = "bw01";
		Add("st01", ItemType.bowString, 0, new ItemOptionData(ItemOptionType.ShakeDecrease, 1));
		Add("qv01", ItemType.quiver, 0, new ItemOptionData(ItemOptionType.ExtendArrow, 1));
		Add("gl01", ItemType.glove, 0, new ItemOptionData(ItemOptionType.AimTimeExtend, 1));
		Add("ch01", ItemType.character, 0, new ItemOptionData(ItemOptionType.WindDecrease, 1));
	}

	// A price of 0 makes the item free.
	static ItemOriginalData Add(string id, ItemType type, int gold, params ItemOptionData[] options)
	{
		ItemOriginalData item = new ItemOriginalData();
		item.id = id;
		item.itemName = "item-" + id;
		item.itemType = type;
		item.standardCost = new DCCost(gold > 0 ? DCCostType.gold : DCCostType.free, gold);
		item.itemOption.AddRange(options);
		dict.Add(id, item);
		return item;
	}
}
