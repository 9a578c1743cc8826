using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A price: a currency type and an amount.
/// </summary>
[Serializable]
public class DCCost
{
	public DCCostType type;
	public ObscuredInt amount;

	public DCCost(DCCostType type, int amount)
	{
		this.type = type;
		this.amount = amount;
	}

	/// <summary>
	/// The same cost reduced by rate, rounded: 100 gold at 0.3 gives 70 gold.
	/// </summary>
	public DCCost GetSaleCost(float rate)
	{
		return new DCCost(type, Mathf.RoundToInt((int)amount * (1f - rate)));
	}
}
