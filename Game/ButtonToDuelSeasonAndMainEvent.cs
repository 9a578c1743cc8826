using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button of one duel season. A tap on an unlocked season makes it the current duel season and
/// sends eventName to the main FSM.
/// </summary>
public class ButtonToDuelSeasonAndMainEvent : DCButtonToAction
{
	public Text seasonText;
	//shown while the season is locked
	public GameObject lockObj;
	public string eventName;

	DualSeasonData season;

	public void UpdateInfo (DualSeasonData season)
	{
		this.season = season;
		// Season numbers are zero-based and shown from 1.
		seasonText.text = (season.seasonNumber + 1).ToString ();
		lockObj.SetActive (!season.isUnlock);
	}

	public override void ButtonAct ()
	{
		if (season == null || !season.isUnlock)
			return;

		GameData gameData = DataClass.Instance.gameData;
		gameData.gameMode = DCGameMode.dual;
		gameData.currentSeasonNum = season.seasonNumber;
		gameData.currentDualSeason = season;
		GameControl.Instance.fsm.SendEvent (eventName);
	}
}
