/*
 * Lays pooled TrackTile copies in a column at x = 0 so that the track covers the camera view. Init
 * sizes the shared "Track" pool and resets the spawn cursor m_lastSpawnedY. Each Update spawns
 * tiles one tile height apart from that cursor, downward before the game starts and upward once it
 * runs, while colorRed holds the tint that TrackTile lowers on each spawn.
 */
using UnityEngine;

/// <summary>
/// Держит в пуле TrackTile и по необходимости спавнит/деспавнит.
/// </summary>
public class TrackGenerator : MonoSingleton<TrackGenerator>
{
    [SerializeField]
    private TrackTile m_trackTilePrefab;

    private PoolCollection m_trackTileCollection;

    private float m_tileHeightMeters;

    private float m_screenHeightMeters;

    private float m_lastSpawnedY;

	[HideInInspector]
	public float colorRed;

	private GameController gameController;

    public override void Init()
    {
        base.Init();

        m_trackTileCollection = PoolManager.poolCollections["Track"];
		m_trackTilePrefab.TuneScale();
		// TuneScale runs first, so the measured height reflects the scaled sprite.
		m_tileHeightMeters = m_trackTilePrefab.GetTileHeight();
		m_screenHeightMeters = GameCameraInfo.Instance.PixelsToMeters(tk2dCamera.Instance.nativeResolutionHeight);
        // One screen height of tiles plus six spares; for example, a 10 m screen with 2 m tiles
        // gives 11.
        int tilesCount = (int)(m_screenHeightMeters / m_tileHeightMeters + 6);
		m_trackTileCollection.AddPool(m_trackTilePrefab, tilesCount);

        OnReset();
    }

	void Start(){
		gameController = GameController.Instance;
	}

    internal void OnReset()
    {
		colorRed = 1f;
        m_lastSpawnedY = GameCameraInfo.Instance.startBottomY - 2;
    }

    public void Update()
    {
		bool isGameNotStarted = gameController.mode == GameController.Mode.NotStarted;
		float TileSignedHeightMeters = isGameNotStarted ? -m_tileHeightMeters : m_tileHeightMeters;
		float startCameraY = isGameNotStarted ? GameCameraInfo.Instance.bottomY : GameCameraInfo.Instance.topY;
		float minYToSpawn = startCameraY + TileSignedHeightMeters;
        Vector3 position = new Vector3(0, m_lastSpawnedY, m_trackTilePrefab.transform.position.z);
		// Before the start the cursor walks down until it passes one tile below bottomY; once the
		// game runs, it walks up until it passes one tile above topY.
		while (isGameNotStarted ? m_lastSpawnedY > minYToSpawn : m_lastSpawnedY < minYToSpawn)
        {
            m_trackTileCollection.Spawn(m_trackTilePrefab, position);
			m_lastSpawnedY += TileSignedHeightMeters;
            position.y = m_lastSpawnedY;
        }
    }
}
