using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Backgrounds by id. Each is a scene object of the same name held by GameObjectProvider.
/// </summary>
public class BGOriginalData
{
	public static Dictionary<string, BGOriginalData> dict = new Dictionary<string, BGOriginalData>
	{
		{ "bg01", new BGOriginalData { id = "bg01" } },
		{ "bg02", new BGOriginalData { id = "bg02" } },
		{ "bg03", new BGOriginalData { id = "bg03" } },
	};

	public string id;

	/// <summary>
	/// Shows this background's object and hides the other backgrounds'; a background without an
	/// object is skipped.
	/// </summary>
	public void UpdateBG()
	{
		foreach (BGOriginalData bg in dict.Values)
		{
			GameObject obj = GameObjectProvider.Instance.GetObject(bg.id);
			if (obj != null)
				obj.SetActive(bg == this);
		}
	}
}
