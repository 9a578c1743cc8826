/*
 * On click calls the method named message on up to three receivers, each chosen independently:
 * this object, targetObject, and the object GameObjectProvider finds by targetObjectName.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCButtonToMessage : DCButtonToAction
{
	public bool messageToSelf;
	public GameObject targetObject;
	public string targetObjectName;
	public string message;
	public string arg;

	public override void ButtonAct()
	{
		// An empty message ends here, before any send and before the base click log.
		if(string.IsNullOrEmpty(message))return;
		// Empty arg sends no parameter; otherwise the string goes along. DontRequireReceiver keeps
		// a receiver without the method from raising an error.
		if(string.IsNullOrEmpty(arg))
		{
			if(messageToSelf)
				gameObject.SendMessage(message, SendMessageOptions.DontRequireReceiver);

			if(targetObject != null)
				targetObject.SendMessage(message, SendMessageOptions.DontRequireReceiver);

			if(! string.IsNullOrEmpty(targetObjectName))
				GameObjectProvider.Instance.GetObject(targetObjectName).SendMessage(message, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			if(messageToSelf)
				gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);

			if(targetObject != null)
				targetObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);

			if(! string.IsNullOrEmpty(targetObjectName))
				GameObjectProvider.Instance.GetObject(targetObjectName).SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
		base.ButtonAct();
	}
}
