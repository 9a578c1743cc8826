using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the sprites looked up by name.
/// </summary>
public class SpriteProvider : MonoBehaviour
{
	public static SpriteProvider Instance;

	public List<Sprite> spriteList;

	void Awake()
	{
		// Only the first copy in the start scene is kept.
		if (Instance != null || GameObject.FindGameObjectWithTag("StartScene") == null)
		{
			Destroy(this.gameObject);
			return;
		}

		Instance = this;
	}

	/// <summary>
	/// Returns null when no sprite has that name; Dialogue then hides its icon.
	/// </summary>
	public Sprite GetSprite(string spriteName)
	{
		for (int i = 0; i < spriteList.Count; i++)
		{
			if (spriteList[i] != null && spriteList[i].name == spriteName)
				return spriteList[i];
		}
		return null;
	}
}
