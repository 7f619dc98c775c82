// Stand-in for the ad banner plugin's Ads: keeps whether the banner is shown and logs each change.
using UnityEngine;

public static class Ads
{
	public static bool shown;

	public static void Init()
	{
	}

	public static void Show(bool visible)
	{
		if (shown != visible)
		{
			shown = visible;
			Debug.Log(visible ? "Ads: banner shown" : "Ads: banner hidden");
		}
	}

	public static void Hide()
	{
		Show(false);
	}
}
