/// <summary>
/// Player settings.
/// </summary>
public class SettingData
{
	public static SettingData Instance = new SettingData();

	// Aim sensitivity from 0 to 1.
	public float sensitive = 0.5f;
	// Above 0 the arrow flight plays at normal speed, otherwise twice as fast.
	public int flyAnimDisplay = 1;
	public PopRankType rankDisplay = PopRankType.daily;
	// Network time server for NTPTime, "host" or "host:port"; empty keeps the local clock estimate.
	public string timeServer = "";

	/// <summary>
	/// Adds reward coins, such as a video's, and saves.
	/// </summary>
	public void AddCoiins(int coins)
	{
		DataClass.Instance.userData.CoinNum += coins;
		DataClass.Instance.SaveUserData();
	}
}
