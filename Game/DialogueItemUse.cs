/*
 * Adds an item's option list to the cost dialog. It fills the inherited fields the same way
 * DialogueCost's Init does, then walks its option slots.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DialogueItemUse : DialogueCost
{
    
	public ItemOptSlot[] itemOptSlot;

	public void Init (string title, Sprite iconSprite, ItemOriginalData itemData,
		string message, string yesCaption, string noCaption ,
        DCCost costValue,  Action<int> handler,
		string yesSoundName = "", string noSoundName = "")
	{
		titleText.text = title;
		messageText.text = message;
		yesText.text = yesCaption;
		noText.text = noCaption;
		selectAction = handler;
		costControl.Cost = costValue;

		if (iconSprite == null) {
			iconImage.gameObject.SetActive (false);
		} else {
			iconImage.gameObject.SetActive (true);
			iconImage.sprite = iconSprite;
			iconImage.SetNativeSize();
		}
		if (string.IsNullOrEmpty (yesSoundName) == false) {
			yesSound = yesSoundName;
		}
		if (string.IsNullOrEmpty (noSoundName) == false) {
			noSound = noSoundName;
		}

		// Slot i shows option i when the item has one, and extra slots are inited with null. For
		// example, with 2 options and 4 slots, slots 2 and 3 get null.
		for (int i = 0; i < itemOptSlot.Length; i++) {
			if (i < itemData.itemOption.Count) {
				itemOptSlot [i].Init (itemData.itemOption [i]);
			} else {
				itemOptSlot [i].Init (null);
			}
		}
	}
}
