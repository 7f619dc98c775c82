using UnityEngine;

/// <summary>
/// Color extension methods.
/// </summary>
public static class ColorExtensions
{
	/// <summary>
	/// Creates a new color from an existing color with a different alpha value.
	/// </summary>
	public static Color NewAlpha(this Color source, float newAlpha)
	{
		// Color is a struct, so the source is unchanged; the caller must assign the result back.
		return new Color(source.r, source.g, source.b, newAlpha);
	}
}
