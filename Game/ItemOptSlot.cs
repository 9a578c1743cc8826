using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One item-option line. Init(null) clears the slot; an option shows its short description.
/// </summary>
public class ItemOptSlot : MonoBehaviour
{
	public Text optText;
	//shown only while the slot holds an option
	public GameObject optObj;

	public void Init (ItemOptionData option)
	{
		optObj.SetActive (option != null);
		optText.text = option == null ? string.Empty : option.GetOptString ();
	}
}
