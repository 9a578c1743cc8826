using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a cost: its amount and the icon tab of its currency type.
/// </summary>
public class DCCostControl : MonoBehaviour
{
	public Text amountText;
	// One tab per DCCostType value, in enum order.
	public DCTab typeTab;

	public DCCost Cost
	{
		set
		{
			amountText.text = ((int)value.amount).ToString("N0");
			if (typeTab != null)
				typeTab.TabSelect((int)value.type);
		}
	}
}
