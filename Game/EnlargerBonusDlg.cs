/*
 * Offers the big-target bonus for coins or a rewarded video. Either way, EnlargerTimer starts for
 * 10 minutes, the current target is told to rescale, and whichever round-info panels exist are
 * refreshed. Both paths end in BackEvent, which advances the storyboard only outside the title
 * scene and only while its state name contains "popAD", and then quits the dialog.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class EnlargerBonusDlg : MonoBehaviour
{
	const string UNITY_AD_EDITOR = "rewardedVideoZone";
	const string UNITY_AD = "reward";

	public Button adButton;
	public Text desc;
	public GameObject goldCostButton;
	public GameObject costSlot;
	public DCCostControl enlargerCost;
	bool isReady;



	#region unity_event_method
	void OnEnable()
	{
		if ( DataClass.Instance == null )
			return;

		adButton.gameObject.SetActive( true );
		adButton.interactable = RewardVideoControl.IsReady();
		// The two literals fill the localized description. The 10 matches the minutes later passed
		// to StartTimer.
		desc.text = string.Format(Localization.Get("targetLargerDesc"), 10, 1.5f);
		enlargerCost.Cost = DataClass.Instance.appData.bigTargetBonusCost;
		goldCostButton.SetActive(true);
		costSlot.SetActive(true);

		isReady = false;
	}
	#endregion

	#region normal_method

	string UnityAD_ID()
	{
		if ( Application.isEditor )
			return UNITY_AD_EDITOR;
		else
			return UNITY_AD;
	}

	public void Button_CostAD()
	{
		UserData	userData = DataClass.Instance.userData;
		AppData		appData = DataClass.Instance.appData;

		if ( userData.ConsumeCost(appData.bigTargetBonusCost) )	// coin 차감이 가능하면
		{
			DCUtility.soundPopAtOrigin("coin", false);
			DCAnimation.Stop(ToasterMessage.Instance.gameObject);
			DCAnimation.AddWaitAnim(ToasterMessage.Instance.gameObject, 0.5f, () => {
				ToasterMessage.Instance.SetSimpleMessage(Localization.Get("targetLargetStart"), string.Empty);
			}, true, true);
	
			// StartTimer takes minutes and writes the bonus start and end times into user data.
			// This happens before the target rescale and panel refresh below.
			EnlargerTimer.Instance.StartTimer( 10 );
			GPAnalyticsManager.Instance.SendEvent("inGame", "bigTargetBonus", "cost");
				
			if (DataClass.Instance.gameData.currentTarget != null)
				DataClass.Instance.gameData.currentTarget.gameObject.BroadcastMessage("UpdateTargetScale", SendMessageOptions.DontRequireReceiver);

			// FindObjectOfType gives null when no active instance exists, so only the panels of
			// the mode on screen get refreshed.
			RoundInfoDuel		roundInfoDuel = FindObjectOfType<RoundInfoDuel>();
			RoundInfoSingle		roundInfoSingle = FindObjectOfType<RoundInfoSingle>();
			RoundInfoHunting	roundInfoHunting = FindObjectOfType<RoundInfoHunting>();

			if (roundInfoDuel != null)
				roundInfoDuel.Refresh();
			if (roundInfoSingle != null)
				roundInfoSingle.Refresh();
			if (roundInfoHunting != null)
				roundInfoHunting.Refresh();

			BackEvent();
		}
		else
			NotEnoughCredit.PopNotEnoughDig( appData.bigTargetBonusCost );
	}

	public void ButtonAct_AD()
	{
		// The dialog closes right away through BackEvent while the video plays. The reward is
		// applied later, when AdPayCallback calls AdFinish.
		Adunion4Unity.Instance.ShowVideoAd("14");
		AdPayCallback.Instance.SetCallback(AdFinish);
		isReady = false;
		BackEvent();
	}

	/// <summary>
	/// This mirrors the coin path without the deduction and coin sound. It tags analytics with "-"
	/// instead of "cost".
	/// </summary>
	void ADFinished()
	{
        isReady = false;
		RewardVideoControl.OnADFailed.OnAction -= ADFailed;
		RewardVideoControl.OnADFinished.OnAction -= ADFinished;

		DCAnimation.Stop(ToasterMessage.Instance.gameObject);
		DCAnimation.AddWaitAnim(ToasterMessage.Instance.gameObject, 0.5f, () => {
			ToasterMessage.Instance.SetSimpleMessage(Localization.Get("targetLargetStart"), string.Empty);
		}, true, true);

		EnlargerTimer.Instance.StartTimer( 10 );
		GPAnalyticsManager.Instance.SendEvent("inGame", "bigTargetBonus", "-");
			

		if (DataClass.Instance.gameData.currentTarget != null)
			DataClass.Instance.gameData.currentTarget.gameObject.BroadcastMessage("UpdateTargetScale", SendMessageOptions.DontRequireReceiver);

		RoundInfoDuel		roundInfoDuel = FindObjectOfType<RoundInfoDuel>();
		RoundInfoSingle		roundInfoSingle = FindObjectOfType<RoundInfoSingle>();
		RoundInfoHunting	roundInfoHunting = FindObjectOfType<RoundInfoHunting>();

		if (roundInfoDuel != null)
			roundInfoDuel.Refresh();
		if (roundInfoSingle != null)
			roundInfoSingle.Refresh();
		if (roundInfoHunting != null)
			roundInfoHunting.Refresh();

		BackEvent();
	}

	/// <summary>
	/// Failure only clears the flag and unhooks the handlers. The bonus is not started.
	/// </summary>
	void ADFailed()
	{
        isReady = false;
		RewardVideoControl.OnADFailed.OnAction -= ADFailed;
		RewardVideoControl.OnADFinished.OnAction -= ADFinished;
	}

	public void BackEvent()
	{
		if (isReady)
			return;
 
		// In the title scene no storyboard event is sent. Elsewhere, NEXT is sent only while the
		// active state's name contains "popAD", then the object is quit in every case.
		if (Application.loadedLevelName != "titleScene" && GameObjectProvider.Instance.GetFSM("storyboard").ActiveStateName.IndexOf("popAD") >= 0 ) {
            GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("NEXT");
        }

        GameObjectProvider.Instance.QuitObject(this.gameObject);

        Debug.Log("+++  BackEvent");
	}
	#endregion

	/// <summary>
	/// The id from the ad callback is ignored.
	/// </summary>
	public void AdFinish(int id)
	{
		ADFinished();
	}
}
