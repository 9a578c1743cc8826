/*
 * Singleton clock for the enlarger bonus. The start and end times live in UserData as OLE
 * Automation dates rather than in this component. StartTimer starts the clock, InitTimer rebuilds
 * the state from the saved times on enable, and TimeSkipTimer moves the end to now. While Updated,
 * Update polls every updateInterval seconds, raises OnTimerUpdate with progress, and raises
 * OnTimerComplete once before switching to Complete.
 */
using UnityEngine;

public class EnlargerTimer : MonoBehaviour
{
	public static EnlargerTimer Instance;

	/// <summary>
	/// 전체 타이머 체크 주기(초)
	/// </summary>
	public float		updateInterval;

	/// <summary>
	/// 다음 Update를 하기 위한 Time.time 값
	/// </summary>
	private float		updateTime;
	
	[HideInNormalInspector] 
	public TimerState	state;

	public DCAction		OnTimerStart;
	public DCAction<float>		OnTimerUpdate;
	public DCAction		OnTimerComplete;
	public DCAction		OnTimerExit;


	#region unity_event_method
	void Awake()
	{
		// Instance points at whichever timer ran Awake last.
		Instance = this;
	}
	void OnEnable()
	{
		if ( DataClass.Instance == null )
			return;

		InitTimer();
	}
	#endregion

	#region normal_method
	public void StartTimer(int addMinute)
	{
		UserData		userData = DataClass.Instance.userData;

		userData.startEnlargerBonusTime = System.DateTime.Now.ToOADate();
		// OA dates count days as a double, so 10 minutes adds 10/1440, about 0.00694.
		userData.endEnlargerBonusTime = System.DateTime.Now.AddMinutes(addMinute).ToOADate();

		state = TimerState.Updated;
		// The first progress tick comes one interval after starting, not at once.
		updateTime = Time.time + updateInterval;

		OnTimerStart.doAction();
	}

	public void ExitTimer()
	{
		state = TimerState.Idle;
		OnTimerExit.doAction();
	}

	/// <summary>
	/// 시스템 타임 변경시 함수 호출 필요
	/// </summary>
	public void TimeSkipTimer()
	{
		UserData		userData = DataClass.Instance.userData;

		userData.endEnlargerBonusTime = System.DateTime.Now.ToOADate();

		// Zeroing updateTime makes the next Update tick at once, so the moved end time is noticed
		// without waiting an interval.
		updateTime = 0f;
	}

	public System.TimeSpan GetLeftTime()
	{
		UserData userData = DataClass.Instance.userData;
		return System.DateTime.FromOADate(userData.endEnlargerBonusTime) - System.DateTime.Now;
	}

	public float GetTimerProgress()
	{
		UserData userData = DataClass.Instance.userData;
		return DCUtility.InverseLerpDouble(userData.startEnlargerBonusTime, userData.endEnlargerBonusTime, System.DateTime.Now.ToOADate());
	}

	void InitTimer()
	{
		UserData userData = DataClass.Instance.userData;

		// The state counts as Complete when progress has reached 1, when the saved start lies
		// after the current clock, or when the start is 0 because it was cleared or never set.
		if ( GetTimerProgress() >= 1f || System.DateTime.FromOADate(userData.startEnlargerBonusTime) > System.DateTime.Now || userData.startEnlargerBonusTime == 0 )
			state = TimerState.Complete;
		else
		{
			state = TimerState.Updated;
			// A running bonus ticks on the first Update after enable.
			updateTime = 0f;
		}

		return;
	}
	#endregion

	#region unity_update
	void Update ()
	{
		if (state != TimerState.Updated)
			return;

		if (Time.time > updateTime)
		{
			updateTime = Time.time + updateInterval;
			OnTimerUpdate.doAction(GetTimerProgress());

			// Progress is read again for each test, so the value sent to OnTimerUpdate and the
			// values checked here can differ slightly.
			if (GetTimerProgress() >= 1f || GetTimerProgress() < -0.1f)
			{
				OnTimerComplete.doAction();
				state = TimerState.Complete;
			}
		}
	}
	#endregion
}
