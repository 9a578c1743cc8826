using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loops an image through a sprite sequence at frameRate times animSpeed frames per second.
/// </summary>
public class DCImageSeqAnim : MonoBehaviour
{
	public Image image;
	public Sprite[] frames;
	public float frameRate = 10f;
	public float animSpeed = 1f;

	float frame;

	void Update()
	{
		// Art is optional: with no frames there is nothing to show.
		if (frames.Length == 0)
			return;

		frame = (frame + Time.deltaTime * frameRate * animSpeed) % frames.Length;
		image.sprite = frames[(int)frame];
	}
}
