/*
 * Base for selectors that move a target to one of several choices: Select stores currentSelect and
 * calls ActivateSelectImmediatley, or ActivateSelect when animating. The base versions only
 * forward, so subclasses supply the effect.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class DCSelect : MonoBehaviour
{
	public bool dontInit = true;
	public int firstSelect;
	public int selectLength;

	[HideInNormalInspectorAttribute]
	public int currentSelect;

	public virtual int GetSelectLength()
	{
		selectLength = 0;
		return 0;
	}

	void Awake()
	{
		GetSelectLength();
	}

	void OnEnable()
	{
		// With dontInit false, every enable snaps to firstSelect without animation.
		if(dontInit)
			return;

		//첫번째 꺼 선택
		Select(firstSelect);
	}

	public void Select(int num, bool isAnimation = false)
	{
		currentSelect = num;
		if(!isAnimation)
			ActivateSelectImmediatley(num);
		else
			ActivateSelect(num);
	}

	public virtual void ActivateSelect(int num)
	{

	}

	public virtual void ActivateSelectImmediatley(int num)
	{
		ActivateSelect(num);
	}
}
