/*
 * Free-gold slot whose button is enabled only once Tapjoy is connected. While waiting it
 * subscribes to the connect event, and it removes that handler on disable or after the first
 * connect. A tap shows a video ad and registers a coin-adding callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopFreeSlot : MonoBehaviour {

	public GameObject activator;
	public Button freeGoldButton;

	void OnEnable()
	{
		Debug.Log("Tapjoy is connected : " + TapjoyManager.Instance.isConnected);
		freeGoldButton.interactable = TapjoyManager.Instance.isConnected;

		if(!TapjoyManager.Instance.isConnected)
			TapjoyUnity.Tapjoy.OnConnectSuccess += HandleConnectSuccess;
	}

	void OnDisable()
	{
		TapjoyUnity.Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
	}
		
	public void ButtonAct ()
	{
		Adunion4Unity.Instance.ShowVideoAd("14");
		AdPayCallback.Instance.SetCallback(SettingData.Instance.AddCoiins);
	}

	public void HandleConnectSuccess()
	{
		TapjoyUnity.Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
		freeGoldButton.interactable = true;
	}
		
}
