/*
 * Background track tile that scales itself to the screen and takes a tint from TrackGenerator when
 * spawned.
 */
using UnityEngine;

/// <summary>
/// Заднный тайл трека
/// </summary>
[RequireComponent(typeof(tk2dSprite))]
public class TrackTile : MonoBehaviour
{
	private const float MIN_COLOR_RED = 0.67f;
	private const float COLOR_STEP = 0.003f;
    [SerializeField]
    private tk2dSprite m_sprite;

	public void TuneScale()
	{
        float s = GameCameraInfo.Instance.GetScaleForNotNativeResolution();
        m_sprite.scale = new Vector3(s, s, 1);
	}

	
	/// <summary>
	/// Once the game has started, each spawn lowers the shared TrackGenerator.colorRed by 0.003
	/// while it is at least 0.67, so about 111 spawns take it from 1 to about 0.667; after that,
	/// spawns leave the color as it was.
	/// </summary>
	protected void OnSpawn()
	{
		TrackGenerator trackGenerator = TrackGenerator.Instance;
		if(GameController.Instance.mode == GameController.Mode.NotStarted){
			m_sprite.color = Color.white;
		}
		else if(trackGenerator.colorRed >= MIN_COLOR_RED){
			trackGenerator.colorRed -= COLOR_STEP;
			m_sprite.color = new Color(trackGenerator.colorRed, 1, 1);
		}
	}

	// Возвращает высоту спрайта в метрах
	public float GetTileHeight()
    {
        tk2dSprite sprite = GetComponent<tk2dSprite>();
		return sprite.GetBounds().size.y;
    }
}
