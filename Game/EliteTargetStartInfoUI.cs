/*
 * Fills the elite target start panel each time it is enabled. It shows the total, daily best and
 * best scores from eliteTargetGameData, marks the field slot whose bgId matches the saved bgId,
 * and scrolls the field strip so that slot is in view. SelectField writes a chosen slot's bgId
 * back to user data and redraws the marks without scrolling.
 */
using UnityEngine;
using UnityEngine.UI;

public class EliteTargetStartInfoUI : MonoBehaviour
{
	public FriendFieldSlot[] fieldSlot;
	public Transform fieldSelFxObj;
	public Transform fieldContents;
	public Text totalScoreText;
	public Text dailyScoreText;
	public Text bestScoreText;

	#region unity event method
	void OnEnable ()
	{
		if ( DataClass.Instance == null )
			return;

		UpdateUI();
		UpdateFieldUI();
		UpdateFieldPositionReset();
	}
	#endregion

	#region normal method

	void UpdateFieldPositionReset()
	{
		UserData		userData = DataClass.Instance.userData;

		// Zeroing the ScrollRect velocity stops leftover inertia from moving the strip after it is
		// snapped into place.
		fieldContents.parent.GetComponent<ScrollRect>().velocity = Vector2.zero;
		for ( int i=0;i<fieldSlot.Length; i++ )
		{
			if ( fieldSlot[i].bgId == userData.eliteTargetGameData.bgId )
			{
				// Each slot is taken as 150 units wide. For example, the match at index 3 puts the
				// strip at x = -450. If no slot matches, the position is left as it was.
				fieldContents.localPosition = new Vector3(-150*i, 0, 0);
				break;
			}
		}

	}
	void UpdateFieldUI()
	{
		UserData		userData = DataClass.Instance.userData;
		Transform		selectedTransform = null;

		// If several slots share the saved bgId, each is initialised as selected, but the effect
		// follows the last one.
		for ( int i=0;i<fieldSlot.Length; i++ )
		{
			if ( fieldSlot[i].bgId == userData.eliteTargetGameData.bgId )
			{
				fieldSlot[i].Init(true);
				selectedTransform = fieldSlot[i].transform;
			}
			else
				fieldSlot[i].Init(false);
		}

		// With no matching slot, the selection effect stays at its previous spot.
		if ( selectedTransform != null )
			fieldSelFxObj.localPosition = selectedTransform.localPosition;
	}


	void UpdateUI ()
	{
		// "{0:n0}" adds group separators and no decimals for the current culture, so 1234567 shows
		// as "1,234,567" under English cultures.
		totalScoreText.text = string.Format("{0:n0}", DataClass.Instance.userData.eliteTargetGameData.TotalScore);
		dailyScoreText.text = string.Format("{0:n0}", DataClass.Instance.userData.eliteTargetGameData.DailyBestScore);
		bestScoreText.text = string.Format("{0:n0}", DataClass.Instance.userData.eliteTargetGameData.BestScore);
	}

	void SelectField(FriendFieldSlot slot)
	{
		UserData		userData = DataClass.Instance.userData;

		userData.eliteTargetGameData.bgId = slot.bgId; 
		UpdateFieldUI();
	}
	#endregion
}
