/// <summary>
/// EnlargerTimer state: Idle after exit, Updated while running, Complete when the bonus is over.
/// </summary>
public enum TimerState
{
	Idle,
	Updated,
	Complete,
}
