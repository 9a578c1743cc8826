/// <summary>
/// Fixed game tables.
/// </summary>
public static class DCConst
{
	// Coins per broken pile by how often the round was cleared before; later clears use the last.
	static readonly int[] bonusCoinPerPiles = { 10, 5, 3, 2, 1 };

	public static int GetBonusCoinPerPiles(int roundClearCount)
	{
		if (roundClearCount >= bonusCoinPerPiles.Length)
			roundClearCount = bonusCoinPerPiles.Length - 1;
		return bonusCoinPerPiles[roundClearCount];
	}
}
