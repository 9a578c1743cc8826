/// <summary>
/// Requirement kinds of an UnlockConditionEntity; each has its own "unlock-…" message.
/// </summary>
public enum UnlockType
{
	TotalKillNum,
	TotalRebirthNum,
	TotalTowerClearNum,
	TotalKill_0_Num,
	TotalKill_1_Num,
	TotalKill_2_Num,
	TotalKill_3_Num,
}
