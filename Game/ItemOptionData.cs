/// <summary>
/// One option of an item, or an equipped total in GameData.finalOption.
/// </summary>
public class ItemOptionData
{
	public ItemOptionType optionType;
	public int amount;

	public ItemOptionData(ItemOptionType optionType, int amount)
	{
		this.optionType = optionType;
		this.amount = amount;
	}

	/// <summary>
	/// A short label such as "Range +5".
	/// </summary>
	public string GetOptString()
	{
		return string.Format("{0} +{1}", optionType, amount);
	}
}
