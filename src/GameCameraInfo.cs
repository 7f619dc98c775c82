/*
 * Derives world-space screen metrics from the tk2d camera's native resolution, so other code can
 * convert pixels to meters and compare positions against the view's top and bottom edges. Init has
 * to run before these are read: until then pixelsPerMeter is 0, and PixelsToMeters would divide by
 * it.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dCamera))]
public class GameCameraInfo : MonoSingleton<GameCameraInfo>
{
    private Transform m_transform;

    private float m_cameraHalfResolution;

    public tk2dCamera mainCamera { get; private set; }

    public float startBottomY { get; private set; }

    /// <summary>
    /// topY and bottomY track the camera's current position, whereas startBottomY is captured once
    /// in Init.
    /// </summary>
    public float topY { get { return m_transform.position.y + screenHalfHeightMeters; } }

    public float bottomY { get { return m_transform.position.y - screenHalfHeightMeters; } }

    public float pixelsPerMeter { get; private set; }

    public float screenHalfHeightMeters { get; private set; }

    public float screenHalfWidthMeters { get; private set; }

    public float PixelsToMeters(float pixels)
    {
        return pixels / pixelsPerMeter;
    }

    public float GetScaleForNotNativeResolution()
    {
       return screenHalfWidthMeters/0.8f;
    }

    public override void Init()
    {
        base.Init();

        m_transform = transform;
        mainCamera = GetComponent<tk2dCamera>();

        pixelsPerMeter = mainCamera.CameraSettings.orthographicPixelsPerMeter;
        // The camera's native resolution height is used here, not the actual screen height.
        m_cameraHalfResolution = mainCamera.nativeResolutionHeight / 2.0f;
        screenHalfHeightMeters = PixelsToMeters(m_cameraHalfResolution);
        // Width follows the screen's aspect ratio. For example, half height 5 on a 1920x1080
        // screen gives 5 / 1080 * 1920, about 8.89.
        screenHalfWidthMeters = screenHalfHeightMeters / Screen.height * Screen.width;

        startBottomY = bottomY;
    }
}
