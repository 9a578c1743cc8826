/// <summary>
/// Item options; the values are the indexes of GameData.finalOption (DataClass.UpdateFinalOption).
/// </summary>
public enum ItemOptionType
{
	BullsShot,
	ExtendArrow,
	Range,
	ShakeDecrease,
	WindDecrease,
	AimTimeExtend,
}
