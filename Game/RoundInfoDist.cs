/*
 * Shows the distance to the current target and, when it exceeds the Range option amount, how far
 * over it is with a gauge whose width grows with the overage.
 */
using UnityEngine;
using DG.Tweening;

using System;

public class RoundInfoDist : MonoBehaviour 
{
    public UnityEngine.UI.Text distText;

    public UnityEngine.UI.Text overText;

    public UnityEngine.UI.Image overGaugeImage;
    
    void OnEnable()
    {
        if (DataClass.Instance == null) return;
        UpdateUI();
    }
    
    void UpdateUI() 
    {
        GameData gameData = DataClass.Instance.gameData;

        // Recomputed first so the Range amount read next reflects current options.
        DataClass.Instance.UpdateFinalOption();

        int opVal = gameData.GetFinalOptionAmt(ItemOptionType.Range);

        // {0:0} rounds to whole metres, e.g. 37.6 shows as 38m.
        distText.text = string.Format("{0:0}m", gameData.currentTarget.position.z);


        // The distance is rounded before comparing, so with a range of 30 a distance of 30.4
        // counts as within range and clears the text and gauge.
        if (Mathf.RoundToInt(gameData.currentTarget.position.z) < opVal + 1)
        {
            overText.text = string.Empty;
            overGaugeImage.rectTransform.sizeDelta = new Vector2(0, overGaugeImage.rectTransform.sizeDelta.y);
        }
        else
        {
            overText.text = string.Format(Localization.Get("overRange"), Mathf.RoundToInt(gameData.currentTarget.position.z - opVal));
            // The overage ratio is clamped to 0.06–1: at 50 m with a range of 30 it is 0.4, giving
            // a width of 84.92; at 31 m it would be 0.032, raised to 0.06 so a small overage stays
            // visible.
            float overlimit = Mathf.Clamp( ( gameData.currentTarget.position.z - opVal ) / gameData.currentTarget.position.z, 0.06f, 1.0f);
            overGaugeImage.rectTransform.sizeDelta = new Vector2(overlimit * 212.3f, overGaugeImage.rectTransform.sizeDelta.y);
        }
    }
}
