using UnityEngine;

namespace AlleRo
{
	/// <summary>
	/// Model anchors: FillObject shows one prefab instance under the anchor, DisableChild hides
	/// them all.
	/// </summary>
	public static class TransformExtension
	{
		/// <summary>
		/// Places an instance of prefab at the anchor and returns it. With keepCache, other
		/// children are only deactivated and an earlier instance of the same prefab is reused;
		/// without it, other children are destroyed and a new instance is made.
		/// </summary>
		public static Transform FillObject(this Transform anchor, GameObject prefab, bool keepCache)
		{
			Transform found = null;
			for (int i = 0; i < anchor.childCount; i++)
			{
				Transform child = anchor.GetChild(i);
				if (keepCache && found == null && child.gameObject.name == prefab.name)
				{
					found = child;
					continue;
				}
				if (keepCache)
					child.gameObject.SetActive(false);
				else
					Object.Destroy(child.gameObject);
			}

			if (found == null)
			{
				GameObject obj = Object.Instantiate(prefab, anchor.position, anchor.rotation) as GameObject;
				obj.name = prefab.name;
				found = obj.transform;
				found.SetParent(anchor);
			}
			found.gameObject.SetActive(true);
			return found;
		}

		public static void DisableChild(this Transform anchor)
		{
			for (int i = 0; i < anchor.childCount; i++)
			{
				anchor.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
}
