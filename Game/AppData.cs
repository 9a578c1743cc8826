using System;
using UnityEngine;

/// <summary>
/// Fixed app settings: prices, reward and level tables, coin packs and target curves.
/// </summary>
[Serializable]
public class AppData
{
	public DCCost zoomScopeCost = Gold(30);
	public DCCost arrowRefillCost = Gold(50);
	public DCCost bigTargetBonusCost = Gold(100);
	public DCCost eliteContinueCost = Gold(100);

	// Sale discount on shop prices; GameControl sets it at start, 0 means no sale.
	public float dcRate;

	// Attendance reward per day of the 30-slot table; every seventh day pays more.
	public DCCost[] attRewardList =
	{
		Gold(50), Gold(60), Gold(70), Gold(80), Gold(90), Gold(100), Gold(300),
		Gold(50), Gold(60), Gold(70), Gold(80), Gold(90), Gold(100), Gold(300),
		Gold(50), Gold(60), Gold(70), Gold(80), Gold(90), Gold(100), Gold(300),
		Gold(50), Gold(60), Gold(70), Gold(80), Gold(90), Gold(100), Gold(300),
		Gold(50), Gold(60),
	};

	// Per round level 0 to 9: duel wins needed to level up, and the final score multiplier.
	public int[] reqWinPerLevel = { 1, 2, 2, 3, 3, 4, 4, 5, 5, 6 };
	public float[] scoreBonusByLevel = { 1f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f, 1.6f, 1.7f, 1.8f, 2f };

	// Coin packs of the coin shop, one per CreditBuy slot.
	public GoldItemData[] goldItemData =
	{
		new GoldItemData { GPItemID = "gold100", gold = 100 },
		new GoldItemData { GPItemID = "gold600", gold = 600 },
		new GoldItemData { GPItemID = "gold15000", gold = 15000 },
	};

	// Aim scale by target distance in metres: near targets sway wider, far ones finer.
	public AnimationCurve camFOVPerTargetDist = new AnimationCurve(new Keyframe(10, 1.5f), new Keyframe(30, 1f), new Keyframe(90, 0.5f));

	public TargetMoveStat friendTargetMoveStat = new TargetMoveStat { speed = 1f, range = 1.5f };
	public TargetMoveStat eliteTargetMoveStat = new TargetMoveStat { speed = 1.5f, range = 2f };

	static DCCost Gold(int amount)
	{
		return new DCCost(DCCostType.gold, amount);
	}
}
