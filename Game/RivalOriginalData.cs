using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Duel rivals by id. Their arrows land between minFireDist and maxFireDist from the centre, in
/// face radii (GameData.GetCurrentRivalFireDist).
/// </summary>
public class RivalOriginalData
{
	public static Dictionary<string, RivalOriginalData> dict = new Dictionary<string, RivalOriginalData>
	{
		{ "rv01", new RivalOriginalData { name = "rival-rv01", minFireDist = 0.05f, maxFireDist = 0.5f } },
		{ "rv02", new RivalOriginalData { name = "rival-rv02", minFireDist = 0.03f, maxFireDist = 0.4f } },
		{ "rv03", new RivalOriginalData { name = "rival-rv03", minFireDist = 0.02f, maxFireDist = 0.3f } },
		{ "rv04", new RivalOriginalData { name = "rival-rv04", minFireDist = 0.01f, maxFireDist = 0.25f } },
		{ "rv05", new RivalOriginalData { name = "rival-rv05", minFireDist = 0f, maxFireDist = 0.2f } },
	};

	// Localization key.
	public string name;
	public Sprite faceSprite;
	public float minFireDist, maxFireDist;
}
