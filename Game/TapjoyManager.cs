/// <summary>
/// Tapjoy state for the shop: whether the SDK has connected (free coins need it).
/// </summary>
public class TapjoyManager
{
	public static TapjoyManager Instance = new TapjoyManager ();

	public bool isConnected
	{
		get { return TapjoyUnity.Tapjoy.IsConnected; }
	}
}
