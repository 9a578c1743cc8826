using UnityEngine;

/// <summary>
/// One field (background) in a field picker. A tap sends SelectField(this) to the activator,
/// which stores bgId and calls Init on every slot.
/// </summary>
public class FriendFieldSlot : MonoBehaviour
{
	public string bgId;
	public GameObject activator;
	public GameObject selectedMark;

	public void Init (bool isSelected)
	{
		selectedMark.SetActive (isSelected);
	}

	public void ButtonAct_Self ()
	{
		if (activator != null) {
			activator.SendMessage ("SelectField", this, SendMessageOptions.DontRequireReceiver);
		}
	}
}
