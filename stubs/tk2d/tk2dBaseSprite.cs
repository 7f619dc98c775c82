// Stand-in for 2D Toolkit's tk2dBaseSprite: a blank placeholder sprite with a color, a scale, flips and a size the scene sets.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	/// <summary>
	/// The placeholder's size in metres at scale one, set by the scene.
	/// </summary>
	public Vector2 placeholderSize;

	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public bool FlipX;
	public bool FlipY;

	/// <summary>
	/// Local bounds: centred on the origin, the placeholder size times scale.
	/// </summary>
	public Bounds GetBounds()
	{
		Vector3 size = new Vector3(placeholderSize.x * scale.x, placeholderSize.y * scale.y, 0f);
		return new Bounds(Vector3.zero, size);
	}
}
