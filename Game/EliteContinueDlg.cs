/*
 * Runs the elite-mode continue offer. The player can pay the elite continue cost in coins, watch a
 * rewarded video, or let a countdown gauge run out. The coin path sends CONTINUE to the storyboard
 * FSM and then closes through BackEvent. A finished video sends CONTINUE and kills the object.
 * Declining or timing out sends NEXT and quits the object. OnEnable resets the countdown and cost
 * display on each showing, and Update drains the gauge only while countEnable is set. The video
 * reward comes back through AdPayCallback calling AdFinish.
 */
using UnityEngine;
using UnityEngine.UI;

public class EliteContinueDlg : MonoBehaviour
{
	const string UNITY_AD_EDITOR = "rewardedVideoZone";
	const string UNITY_AD = "reward";

	public Button adButton;
	public float startDelay = 0f;
	public float waitDuration = 5.0f;
	public Image gaugeImage;
	private float	leftTime;
	public GameObject goldCostButton;
	public GameObject costSlot;
	public DCCostControl continueCost;
	bool isReady;
	bool countEnable = false;
	

	#region unity_event_method
	void OnEnable()
	{
		if ( DataClass.Instance == null )
			return;

		// The countdown includes startDelay but the gauge divides by waitDuration alone. For
		// example, with waitDuration 5 and startDelay 1, leftTime starts at 6 and the fill reads
		// 1.2, which Image clamps to full for the first second.
		leftTime = waitDuration + startDelay;
		adButton.gameObject.SetActive( true );
		// The ad button is enabled only if a video is ready at the moment the dialog opens. It is
		// not rechecked while the dialog stays open.
		adButton.interactable = RewardVideoControl.IsReady();

		continueCost.Cost = DataClass.Instance.appData.eliteContinueCost;
		goldCostButton.SetActive(true);
		costSlot.SetActive(true);
		
		countEnable = true;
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
        Debug.Log("+++  EliteContinueDlg  Button_CostAD");
		UserData	userData = DataClass.Instance.userData;
		AppData		appData = DataClass.Instance.appData;

		if ( userData.ConsumeCost(appData.eliteContinueCost) )	// coin 차감이 가능하면
		{
			DCUtility.soundPopAtOrigin("coin", false);
			DCAnimation.Stop(ToasterMessage.Instance.gameObject);
			// Any running toast animation is stopped first, so the continue message appears after
			// a fresh 0.5 second wait.
			DCAnimation.AddWaitAnim(ToasterMessage.Instance.gameObject, 0.5f, () => {
				ToasterMessage.Instance.SetSimpleMessage(Localization.Get("continue"), string.Empty);
			}, true, true);

			GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("CONTINUE");
			GPAnalyticsManager.Instance.SendEvent("inGame", "eliteContinue", "cost");
			
			// After CONTINUE, BackEvent also sends NEXT and quits the dialog, unless isReady is
			// set.
			BackEvent();
		}
		else
			NotEnoughCredit.PopNotEnoughDig( appData.eliteContinueCost );
	}

	public void ButtonAct_AD()
	{
		// AdFinish is registered as the reward callback and ADFailed is hooked to the failure
		// event. The countdown is paused so the dialog cannot time out while the video plays.
		Adunion4Unity.Instance.ShowVideoAd("14");
		AdPayCallback.Instance.SetCallback(AdFinish);
		RewardVideoControl.OnADFailed.OnAction += ADFailed;
		isReady = false;
		
		countEnable = false;

	}

	/// <summary>
	/// This is the reward path. It unhooks both handlers, shows the continue toast and sends
	/// CONTINUE. It tags analytics with "-" instead of "cost", then removes the object with
	/// KillObject without sending NEXT.
	/// </summary>
	void ADFinished()
	{
        isReady = false;
		RewardVideoControl.OnADFailed.OnAction -= ADFailed;
		RewardVideoControl.OnADFinished.OnAction -= ADFinished;
		
		DCAnimation.Stop(ToasterMessage.Instance.gameObject);
		DCAnimation.AddWaitAnim(ToasterMessage.Instance.gameObject, 0.5f, () => {
			ToasterMessage.Instance.SetSimpleMessage(Localization.Get("continue"), string.Empty);
		}, true, true);
		
		GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("CONTINUE");
		GPAnalyticsManager.Instance.SendEvent("inGame", "eliteContinue", "-");
		
		GameObjectProvider.Instance.KillObject(this.gameObject);
	}

	/// <summary>
	/// On failure the countdown resumes from where it was paused and both handlers are unhooked.
	/// The dialog stays open for another choice.
	/// </summary>
	void ADFailed()
	{
        isReady = false;
		
		countEnable = true;
		
		RewardVideoControl.OnADFailed.OnAction -= ADFailed;
		RewardVideoControl.OnADFinished.OnAction -= ADFinished;
	}

	public void BackEvent()
	{
		// While isReady is set, back presses are ignored.
		if (isReady)
			return;

		GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("NEXT");
		GameObjectProvider.Instance.QuitObject(this.gameObject);
	}
	#endregion

	#region unity_update
	void Update ()
	{
		// The countdown is off after an ad starts and after a timeout, which keeps NEXT from being
		// sent twice.
		if (!countEnable)
			return;

		leftTime -= Time.deltaTime;

		gaugeImage.fillAmount = leftTime / waitDuration;

		// Timing out behaves like declining: it sends NEXT to the storyboard and quits the object.
		if ( leftTime <= 0f )
		{
			countEnable = false;

			GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("NEXT");
			GameObjectProvider.Instance.QuitObject(this.gameObject);
		}
	}
	#endregion

	/// <summary>
	/// The int passed by the ad callback is ignored.
	/// </summary>
	public void AdFinish(int i)
	{
		ADFinished();
	}
}
