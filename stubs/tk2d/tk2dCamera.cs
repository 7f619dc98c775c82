// Stand-in for 2D Toolkit's tk2dCamera and its settings: the native resolution and pixels per metre the game reads.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	private static tk2dCamera m_instance;

	public int nativeResolutionWidth = 640;
	public int nativeResolutionHeight = 960;
	public tk2dCameraSettings CameraSettings = new tk2dCameraSettings();

	/// <summary>
	/// The scene's tk2dCamera, found on first use and found anew once it is destroyed.
	/// </summary>
	public static tk2dCamera Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = (tk2dCamera)FindObjectOfType(typeof(tk2dCamera));
			}
			return m_instance;
		}
	}
}

[System.Serializable]
public class tk2dCameraSettings
{
	public float orthographicPixelsPerMeter = 100f;
}
