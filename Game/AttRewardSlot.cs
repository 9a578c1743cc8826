/*
 * Draws one attendance-reward slot from shared app and user data, showing its cost, its day label
 * and whether it can be claimed. A tap sends SelectSlot with this slot to the activator, which
 * claims it and then re-inits every slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttRewardSlot : MonoBehaviour
{
	public GameObject activator;
	public int id;
	public DCCostControl costControl;
	public Image buttonImage;
	public Text dayText;

	public Sprite getSprite;
	public Sprite noSprite;
	public GameObject checkMarkObj;


	public void Init (int id)
	{
		this.id = id;
		UpdateUI ();
	}

	public void Refresh ()
	{
		UpdateUI ();
	}

	void UpdateUI ()
	{
		AppData app = DataClass.Instance.appData;
		UserData user = DataClass.Instance.userData;
		int attendanceCountInt = (int)user.attendanceCount;

		costControl.Cost = app.attRewardList [id];

		checkMarkObj.SetActive (false);

		if (false == (bool)user.attRewardGetTable [id]) {
			GetComponent<Button> ().interactable = false;
			buttonImage.sprite = noSprite;

			// An unclaimable slot below the attendance count gets a check mark. For example, with
			// a count of 3, ids 0 to 2 are marked and id 3 is not.
			if (id < attendanceCountInt) {
				checkMarkObj.SetActive (true);
			} else {
				checkMarkObj.SetActive (false);
			}
		} else {
			GetComponent<Button> ().interactable = true;
			buttonImage.sprite = getSprite;
		}

		dayText.text = string.Format ("DAY {0}", id + 1);
		buttonImage.SetNativeSize ();
	}

	public void ButtonAct_Get ()
	{
		activator.SendMessage ("SelectSlot", this, SendMessageOptions.DontRequireReceiver);	
	}
}
