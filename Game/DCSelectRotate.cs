/*
 * Turns target to the Euler angles of the rotSelect transform at the chosen index, tweened by
 * iTween or set at once, in local or world space per isLocal.
 */
using UnityEngine;

public class DCSelectRotate:DCSelect
{
	public GameObject target;
	public Transform[] rotSelect;
	public float animTime;
	public iTween.EaseType easeType;
	public bool isLocal = true;

	public override int GetSelectLength()
	{
		return rotSelect.Length;
	}

	public override void ActivateSelect(int num)
	{
		// Stopping first keeps an earlier tween from running against the new one; an index outside
		// rotSelect throws.
		iTween.Stop(target);
		iTween.RotateTo(target, iTween.Hash(
			"islocal", isLocal,
			"rotation", isLocal ? rotSelect[num].localEulerAngles:rotSelect[num].eulerAngles,
			"time", animTime,
			"easeType", easeType
			));
	}

	public override void ActivateSelectImmediatley(int num)
	{
		iTween.Stop(target);
		if(isLocal)
			target.transform.localEulerAngles = rotSelect[num].localEulerAngles;
		else
			target.transform.eulerAngles = rotSelect[num].eulerAngles;
	}
}
