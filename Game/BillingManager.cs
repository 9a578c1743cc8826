/// <summary>
/// Billing set-up state: purchases are possible once the store's billing service is connected.
/// </summary>
public static class BillingManager
{
	public static bool isInited
	{
		get { return BillingStore.isConnected; }
	}
}
