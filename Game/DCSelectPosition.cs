/*
 * Moves target to the position of the posSelect transform at the chosen index, tweened by iTween
 * or set at once, in local or world space per isLocal.
 */
using UnityEngine;

public class DCSelectPosition : DCSelect
{
	public GameObject target;
	public Transform[] posSelect;
	public float animTime;
	public iTween.EaseType easeType;
	public bool isLocal = true;

	public override int GetSelectLength()
	{
		return posSelect.Length;
	}

	public override void ActivateSelect(int num)
	{
		// Stopping first keeps an earlier tween from fighting the new move; an index outside
		// posSelect throws.
		iTween.Stop(target);
		iTween.MoveTo(target, iTween.Hash(
			"islocal", isLocal,
			"position", isLocal ? posSelect[num].localPosition:posSelect[num].position,
			"time", animTime,
			"easeType", easeType
			));
	}

	public override void ActivateSelectImmediatley(int num)
	{
		iTween.Stop(target);
		if(isLocal)
			target.transform.localPosition = posSelect[num].localPosition;
		else
			target.transform.position = posSelect[num].position;
	}
}
