/*
 * Forwards the click to tabSelect.TabSelect with this button's selectNum.
 */
using UnityEngine;

public class DCButtonToTabSelect : DCButtonToAction
{
	public DCTabSelect tabSelect;
	public int selectNum;

	public override void ButtonAct()
	{
		tabSelect.TabSelect(selectNum);
	}
}
