// Stand-in for 2D Toolkit's tk2dBaseSprite: a blank placeholder sprite with a color, a scale, flips and a size the scene sets.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	/// <summary>
	/// The placeholder's size in metres at scale one, set by the scene.
	/// </summary>
	public Vector2 placeholderSize;

	[SerializeField]
	private Color m_color = Color.white;
	[SerializeField]
	private Vector3 m_scale = Vector3.one;
	[SerializeField]
	private bool m_flipX;
	[SerializeField]
	private bool m_flipY;

	public Color color
	{
		get { return m_color; }
		set { m_color = value; }
	}

	public Vector3 scale
	{
		get { return m_scale; }
		set { m_scale = value; }
	}

	public bool FlipX
	{
		get { return m_flipX; }
		set { m_flipX = value; }
	}

	public bool FlipY
	{
		get { return m_flipY; }
		set { m_flipY = value; }
	}

	/// <summary>
	/// Local bounds: centred on the origin, the placeholder size times scale.
	/// </summary>
	public Bounds GetBounds()
	{
		Vector3 size = new Vector3(placeholderSize.x * m_scale.x, placeholderSize.y * m_scale.y, 0f);
		return new Bounds(Vector3.zero, size);
	}
}
