/*
 * Shows the current wind strength and direction, reduced by the equipped WindDecrease option.
 * While enabled, UpdateUI is subscribed to wind and equipment change events, so the display
 * follows both; it is unsubscribed on disable.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindIndigator : MonoBehaviour {

	public Text windText;
	public Transform windAnimAnchor;
	public DCImageSeqAnim windAnimControl;
	public GameObject displayAnchor;
	public DCTab directTab;
	public AnimationCurve windAnimSpeedCurve;

	[HideInNormalInspector]
	public int windOpt;

	void OnEnable () {
		if(DataClass.Instance == null){
			return;
		}
		DataClass.Instance.gameData.OnWindChange.OnAction += UpdateUI;
		DataClass.Instance.gameData.OnItemEquipChange.OnAction += UpdateUI;
		UpdateWindOpt();
		UpdateUI();
	}
	void OnDisable () {
		if(DataClass.Instance == null){
			return;
		}
		DataClass.Instance.gameData.OnWindChange.OnAction -= UpdateUI;
		DataClass.Instance.gameData.OnItemEquipChange.OnAction -= UpdateUI;
	}

	void UpdateWindOpt(){
		GameData gd = DataClass.Instance.gameData;
		ItemOptionData io = gd.GetFinalOption(ItemOptionType.WindDecrease);
		windOpt = io == null ? 0 : (int)io.amount;
	}
	void UpdateUI(){
		GameData gd = DataClass.Instance.gameData;
		UpdateWindOpt();
		// Zero wind hides the display. Positive strength mirrors the animation on x and selects
		// tab 1; negative strength selects tab 0.
		if(gd.currentWindStrength == 0){
			displayAnchor.SetActive(false);
			return;
		}else{
			displayAnchor.SetActive(true);
			if(gd.currentWindStrength > 0){
				windAnimAnchor.localScale = new Vector3(-1.0f,1.0f,1.0f);
				directTab.TabSelect(1);
			}else{
				windAnimAnchor.localScale = new Vector3(1.0f,1.0f,1.0f);
				directTab.TabSelect(0);
			}
		}
		// Example: strength -7 with windOpt 2 shows "5". The value is clamped to the range 0 to
		// 100, and the text turns red whenever any reduction applies.
		windText.text = Mathf.Clamp(Mathf.Abs(gd.currentWindStrength) - windOpt,0,100).ToString("0.#");
		windText.color = windOpt == 0 ? Color.white : Color.red;
		// Animation speed uses the unreduced strength, so the option changes only the number
		// shown.
		windAnimControl.animSpeed = windAnimSpeedCurve.Evaluate(Mathf.Abs(gd.currentWindStrength));
	}
}
