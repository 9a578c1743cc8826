using UnityEngine;

/// <summary>
/// Dresses a character model with the equipped items. Each part anchor holds one child model per
/// item, named by item id; Refresh shows the child of the equipped item and hides the others.
/// </summary>
public class CharOutfit : MonoBehaviour
{
	public ItemType[] partType;
	public Transform[] partAnchor;

	void OnEnable ()
	{
		if (DataClass.Instance == null)
			return;

		Refresh ();
	}

	public void Refresh ()
	{
		UserData userData = DataClass.Instance.userData;
		for (int i = 0; i < partAnchor.Length; i++) {
			ItemOriginalData item = userData.GetEquippedItem (partType [i]);
			for (int c = 0; c < partAnchor [i].childCount; c++) {
				Transform child = partAnchor [i].GetChild (c);
				child.gameObject.SetActive (item != null && child.name == item.id);
			}
		}
	}
}
