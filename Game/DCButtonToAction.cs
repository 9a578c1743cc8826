/*
 * Awake hooks this object's Button so each click calls the overridable ButtonAct; with no Button,
 * nothing is hooked.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCButtonToAction : MonoBehaviour
{
	Button btn;

	void Awake()
	{
		btn = gameObject.GetComponent<Button>();
		if(btn != null)
		{
			btn.onClick.AddListener (()=>{
				ButtonAct();
			});
		}
	}

	public virtual void ButtonAct()
	{
		Debug.Log("click : "+gameObject);
	}
}
