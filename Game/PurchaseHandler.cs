using System;

/// <summary>
/// One store purchase of a coin pack (product id = GoldItemData.GPItemID). A paid pack is marked
/// with state -1 until the store consumes the purchase; then its gold is added and saved, the
/// mark is cleared and onSuccess gets the gold. The waiting screen closes once the store answers.
/// </summary>
public class PurchaseHandler
{
	string productId;
	Action<int> onSuccess;

	public static PurchaseHandler NewPurchaseHandler (string productId, Action<int> onSuccess)
	{
		PurchaseHandler handler = new PurchaseHandler ();
		handler.productId = productId;
		handler.onSuccess = onSuccess;
		return handler;
	}

	public void PurchaseItem ()
	{
		BillingStore.Purchase (productId, delegate(bool isPaid) {
			if (isPaid) {
				GetItem ().state = -1;
				ConsumeItem ();
			} else {
				GameObjectProvider.Instance.QuitObject ("waitingScreen");
			}
		});
	}

	/// <summary>
	/// Delivers a paid pack, also one whose delivery failed before.
	/// </summary>
	public void ConsumeItem ()
	{
		BillingStore.Consume (productId, delegate(bool isConsumed) {
			GameObjectProvider.Instance.QuitObject ("waitingScreen");
			if (!isConsumed)
				return;

			GoldItemData item = GetItem ();
			item.state = 0;
			SettingData.Instance.AddCoiins (item.gold);
			onSuccess (item.gold);
		});
	}

	GoldItemData GetItem ()
	{
		GoldItemData[] items = DataClass.Instance.appData.goldItemData;
		for (int i = 0; i < items.Length; i++) {
			if (items [i].GPItemID == productId)
				return items [i];
		}
		return null;
	}
}
