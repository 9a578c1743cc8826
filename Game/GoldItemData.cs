using System;

/// <summary>
/// A coin pack of the coin shop: the store item and the coins it gives.
/// </summary>
[Serializable]
public class GoldItemData : IABItem
{
	public int gold;
}
