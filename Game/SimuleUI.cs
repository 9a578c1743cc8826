/*
 * Starts a simulation by storing the given hit distance and sending SIMULESTART to the storyboard
 * FSM.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimuleUI : MonoBehaviour
{

	public SimuleUI ()
	{
	}

	public void ButtonAct_Simule (float point)
	{
		DataClass.Instance.gameData.currenHitDistance = point;
		GameObjectProvider.Instance.GetFSM ("storyboard").SendEvent ("SIMULESTART");
	}
}
