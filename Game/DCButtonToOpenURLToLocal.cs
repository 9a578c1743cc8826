/*
 * Holds URL pairs per localCode; clicks run an empty override.
 */
using UnityEngine;

public class DCButtonToOpenURLToLocal: DCButtonToAction
{
	public URLLocal[] urlLocal;

	[System.Serializable]
	public class URLLocal
	{
		public string localCode;
		public string url;
		public string iosURL;
	}

	public override void ButtonAct()
	{
	}
}
