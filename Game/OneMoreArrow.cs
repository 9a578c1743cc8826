/*
 * Offers one extra arrow when the player runs out. Paying the refill cost or finishing a rewarded
 * ad adds an arrow, sends REFILL to the storyboard FSM, and quits the panel. ButtonActSelect
 * instead sends GAMEOVER. The ad button is enabled only if the placement is ready when the panel
 * opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneMoreArrow : DCAnimateClose
{
	private const string UNITY_AD_EDITOR = "rewardedVideoZone";
	private const string UNITY_AD = "reward";


	public DCCostControl refillCost;
	public Button adButton;

	void OnEnable ()
	{
		refillCost.Cost = DataClass.Instance.appData.arrowRefillCost;
		adButton.interactable = UnityAdsHelper.isReady (UnityAD_ID());
	}

	/// <summary>
	/// The editor uses a different ad placement id than builds do.
	/// </summary>
	private string UnityAD_ID(){
		if (Application.isEditor) {
			return UNITY_AD_EDITOR;
		} else {
			return UNITY_AD;
		}
	}

	public void ButtonAct_Refill ()
	{
		UserData u = DataClass.Instance.userData;
		// When ConsumeCost reports failure, the not-enough-credit dialog for that cost type is
		// shown instead.
		if (u.ConsumeCost (DataClass.Instance.appData.arrowRefillCost)) {
			ToasterMessage.Instance.SetSimpleMessage (Localization.Get ("refilledArrow"), string.Empty);
			DataClass.Instance.gameData.PlayerRemainArrow++;
			GameObjectProvider.Instance.GetFSM ("storyboard").SendEvent ("REFILL");
			GameObjectProvider.Instance.QuitObject (gameObject);
		} else {
			NotEnoughCredit.PopNotEnoughDig(DataClass.Instance.appData.arrowRefillCost);
		}
	}

	public void ButtonAct_AD ()
	{
		// Both handlers are removed again by whichever ad result arrives.
		UnityAdsHelper.OnADFailed.OnAction += ADFailed;
		UnityAdsHelper.OnADFinished.OnAction += ADFinished;
		UnityAdsHelper.ShowAd (UnityAD_ID(), true);
	}

	public void ButtonActSelect (int num)
	{
		GameObjectProvider.Instance.GetFSM ("storyboard").SendEvent ("GAMEOVER");
		GameObjectProvider.Instance.QuitObject (gameObject);
	}

	private void ADFinished ()
	{
		UnityAdsHelper.OnADFailed.OnAction -= ADFailed;
		UnityAdsHelper.OnADFinished.OnAction -= ADFinished;
		DCAnimation.Stop (ToasterMessage.Instance.gameObject);
		// Stops the toaster's current animation, then shows the refill toast after half a second.
		DCAnimation.AddWaitAnim (ToasterMessage.Instance.gameObject, 0.5f, delegate() {
			ToasterMessage.Instance.SetSimpleMessage (Localization.Get ("refilledArrow"), string.Empty);
		}, true, true);

		DataClass.Instance.gameData.PlayerRemainArrow++;
		GameObjectProvider.Instance.GetFSM ("storyboard").SendEvent ("REFILL");
		GameObjectProvider.Instance.QuitObject (gameObject);
	}

	private void ADFailed ()
	{
		UnityAdsHelper.OnADFailed.OnAction -= ADFailed;
		UnityAdsHelper.OnADFinished.OnAction -= ADFinished;
	}
}
