/*
 * HUD gauge that mirrors EnlargerTimer. On enable it syncs to the current timer state, then
 * subscribes to the timer's events, and it unsubscribes on disable. While the bonus runs it shows
 * the remaining time. Otherwise it hides the time and shows a button that opens the bonus dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnlargerTimerGauge : MonoBehaviour
{
	public GameObject timerAnchor;
	public Text leftTimeText;
	public GameObject getBonusButton;

	#region unity_event_method
	void OnEnable()
	{
		if ( EnlargerTimer.Instance == null )
			return;

		getBonusButton.SetActive(false);

		// Idle and Complete are both shown as no bonus running.
		switch (EnlargerTimer.Instance.state)
		{
		case TimerState.Idle:
			TimerComplete();	
			break;
		case TimerState.Updated:
			TimerStart();	
			break;
		case TimerState.Complete:
			TimerComplete();	
			break;
		}

		// Handlers are added on every enable and removed in OnDisable, so repeated toggling does
		// not stack them.
		EnlargerTimer.Instance.OnTimerStart.OnAction += TimerStart;	
		EnlargerTimer.Instance.OnTimerUpdate.OnAction += TimerUpdate;	
		EnlargerTimer.Instance.OnTimerExit.OnAction += TimerComplete;	
		EnlargerTimer.Instance.OnTimerComplete.OnAction += TimerComplete;	

	}

	void OnDisable ()
	{
		EnlargerTimer.Instance.OnTimerStart.OnAction -= TimerStart;	
		EnlargerTimer.Instance.OnTimerUpdate.OnAction -= TimerUpdate;	
		EnlargerTimer.Instance.OnTimerExit.OnAction -= TimerComplete;	
		EnlargerTimer.Instance.OnTimerComplete.OnAction -= TimerComplete;	
	}
	#endregion

	#region normal_method
	void TimerStart() 
	{ 
		getBonusButton.SetActive(false);

		timerAnchor.SetActive(true);
		leftTimeText.text =  DCUtility.GetTimeString( EnlargerTimer.Instance.GetLeftTime() );
	}


	/// <summary>
	/// The progress argument is unused; the remaining time is recomputed from the saved end time.
	/// </summary>
	void TimerUpdate(float progress) 
	{ 
		leftTimeText.text =  DCUtility.GetTimeString( EnlargerTimer.Instance.GetLeftTime() );
	}


	void TimerComplete() 
	{ 
		UserData	userData = DataClass.Instance.userData;

		timerAnchor.SetActive(false);
		getBonusButton.SetActive(true);

		// Clearing both times makes a later InitTimer treat the bonus as Complete, since a start
		// of 0 counts as finished. The timer is then forced to Idle.
		userData.startEnlargerBonusTime = userData.endEnlargerBonusTime = 0;
		EnlargerTimer.Instance.state = TimerState.Idle;
	}

	public void ButtonAct_ActiveBonus()
	{
		GameObjectProvider.Instance.StartupObject("enlargerBonusDlg", null);
	}

	#endregion
}
