/*
 * Spawns mirrored rows of pooled side tiles on both sides of the track as the camera climbs, and
 * after StartSpawning alternates between stretches of scenery and empty stretches. Update moves
 * m_lastSpawnedY up one tile height at a time until it is just above the camera. When the cursor
 * passes m_changeTrackSideNextY, SetupNewTrackSide emits a transition row and flips
 * m_currentTrackSideIsEmpty, moving to the next TrackSideType each time scenery resumes.
 */
using System;
using UnityEngine;

/// <summary>
/// Generates full split track: left and right sides,
/// with blended tiles  blendedPrefab  is toggle by current track by
/// 1. move blended with sides 
/// 2. delete(blend) one of the sides collection
/// </summary>
public class TrackSidesGenerator : MonoSingleton<TrackSidesGenerator>
{
	[Serializable]
	public class TrackSideType
	{
		public TrackSideTile tilePrefab;
		public TrackSideTile tileBlendedPrefab;
		public TrackSideTile tileDoubleBlendedPrefab;
	}

	[SerializeField]
	private float m_sideStartX = 0.52f;

    [SerializeField]
    private TrackSideType[] m_trackSides;

	[SerializeField]
	private float m_zCoord = 0.1f;

	[SerializeField]
	private float m_trackLength = 50f;

	[SerializeField]
	private float m_trackEmptyLength = 5f;

    private PoolCollection m_trackTileCollection;

    private float m_tileWidthMeters;

    private float m_tileHeightMeters;

    private float m_screenHeightMeters;

    private float m_rightCameraBorderX;

    private float m_lastSpawnedY;

	private bool m_currentTrackSideIsEmpty;

	private int m_currentTrackSideIndex;

	private bool m_changeTrackSides;

	private float m_changeTrackSideNextY;

	private GameController gameController;

	public override void Init()
    {
        base.Init();

        m_trackTileCollection = PoolManager.poolCollections["Track"];

        // Tile size is taken from the first side type only, so every type is laid out on this
        // grid.
        Vector3 tileSize = m_trackSides[0].tilePrefab.GetTileSize();
        m_tileWidthMeters = tileSize.x;
        m_tileHeightMeters = tileSize.y;
        m_screenHeightMeters = GameCameraInfo.Instance.PixelsToMeters(tk2dCamera.Instance.nativeResolutionHeight);
        m_rightCameraBorderX = GameCameraInfo.Instance.screenHalfWidthMeters;

        int rowCount = (int)( m_screenHeightMeters / m_tileHeightMeters + 3 );
        // Rows per screen times the columns between m_sideStartX and the right edge. Each side of
        // a row uses one blended tile and the rest plain, hence the plain pool of (maxTilesCount -
        // rowCount) * 2 and the blended pool of rowCount * 2.
        int maxTilesCount = rowCount * Mathf.CeilToInt( ( m_rightCameraBorderX - m_sideStartX ) / m_tileWidthMeters );

        foreach (TrackSideType trackSideType in m_trackSides)
		{
			m_trackTileCollection.AddPool(trackSideType.tilePrefab, (maxTilesCount - rowCount)*2);
			m_trackTileCollection.AddPool(trackSideType.tileBlendedPrefab, rowCount*2);
			m_trackTileCollection.AddPool(trackSideType.tileDoubleBlendedPrefab, 4);
		}

        OnReset();
    }

	void Start(){
		gameController = GameController.Instance;
	}

    internal void OnReset()
    {
        m_lastSpawnedY = GameCameraInfo.Instance.startBottomY-2;
		m_changeTrackSides = false;
		m_currentTrackSideIsEmpty = false;
		m_currentTrackSideIndex = 0;
		m_changeTrackSideNextY = 0f;
    }

	internal void StartSpawning()
	{
		// Arms the alternation: the first transition comes once the cursor passes m_trackLength
		// (50 by field default) beyond its current Y.
		m_changeTrackSides = true;
		m_changeTrackSideNextY = m_lastSpawnedY + m_trackLength;
	}

    public void Update()
    {
		if(gameController.mode == GameController.Mode.NotStarted){
			return;
		}
        float topY = GameCameraInfo.Instance.topY;
        float minYToSpawn = topY + m_tileHeightMeters;
        while (m_lastSpawnedY < minYToSpawn)
        {
			// Checked per row, so a change lands on the first row whose Y exceeds
			// m_changeTrackSideNextY. SetupNewTrackSide consumes that row itself, and a non-empty
			// side still gets its normal row above it in the same pass.
			if(m_changeTrackSides && m_lastSpawnedY > m_changeTrackSideNextY){
				SetupNewTrackSide();
			}
			// While the side is empty the cursor still advances, leaving a gap of rows with no
			// side tiles.
			if(!m_currentTrackSideIsEmpty){
				SpawnSideRow(m_lastSpawnedY);
			}
			m_lastSpawnedY += m_tileHeightMeters;
        }
    }

    private void SpawnSideRow(float yPos)
    {
		TrackSideType trackSideType = m_trackSides[m_currentTrackSideIndex];
        Vector3 position = new Vector3(0, yPos, m_zCoord);
		float startD = m_sideStartX + m_tileWidthMeters;
		bool firstTile = true;
        // Columns stop once a tile's inner half passes the camera border. Example with the default
        // 0.52, a width of 1 and a border of 3: d takes 1.52 and 2.52, then stops because 3.52 -
        // 0.5 exceeds 3.
        for (float d = startD; d - m_tileWidthMeters/2 <= m_rightCameraBorderX; d += m_tileWidthMeters)
        {
			TrackSideTile usedPrefab;

			if(firstTile){
				usedPrefab = trackSideType.tileBlendedPrefab;
				firstTile = false;
			}
			else{
				usedPrefab = trackSideType.tilePrefab;
			}

            position.x = d;
			TrackSideTile trackRightPiece = m_trackTileCollection.Spawn(usedPrefab, position);
			trackRightPiece.Sprite.FlipX = false;
			trackRightPiece.Sprite.FlipY = false;

            // The same prefab is mirrored at -d and flipped horizontally to form the left side.
            position.x = -d;
			TrackSideTile trackLeftPiece = m_trackTileCollection.Spawn(usedPrefab, position);
			trackLeftPiece.Sprite.FlipX = true;
			trackLeftPiece.Sprite.FlipY = false;
        }
    }

	/// <summary>
	/// Row that marks a switch between scenery and an empty stretch. The inner tile uses the
	/// double-blended prefab and the outer tiles use the blended one. groundStarting flips the row
	/// vertically, so the same art serves both scenery ending and scenery starting.
	/// </summary>
	private void SpawnSideTransitionRow(float yPos, bool groundStarting)
	{
		TrackSideType trackSideType = m_trackSides[m_currentTrackSideIndex];
		Vector3 position = new Vector3(0, yPos, m_zCoord);
		float startD = m_sideStartX + m_tileWidthMeters;
		bool firstTile = true;
		for (float d = startD; d - m_tileWidthMeters/2 <= m_rightCameraBorderX; d += m_tileWidthMeters)
		{
			TrackSideTile usedPrefab;

			if(firstTile){
				usedPrefab = trackSideType.tileDoubleBlendedPrefab;
			}
			else{
				usedPrefab = trackSideType.tileBlendedPrefab;
			}

			position.x = d;
			TrackSideTile trackRightPiece = m_trackTileCollection.Spawn(usedPrefab, position);
			trackRightPiece.Sprite.FlipX = false;
			trackRightPiece.Sprite.FlipY = groundStarting;

			position.x = -d;
			TrackSideTile trackLeftPiece = m_trackTileCollection.Spawn(usedPrefab, position);
			trackLeftPiece.Sprite.FlipX = true;
			trackLeftPiece.Sprite.FlipY = groundStarting;

			// Outer blended tiles are rotated a quarter turn, in opposite directions on the two
			// sides, with the directions swapped when ground is starting; the inner tile keeps its
			// orientation.
			if( ! firstTile){
				if(groundStarting){
					trackRightPiece.transform.localEulerAngles = new Vector3(0, 0, 90);
					trackLeftPiece.transform.localEulerAngles = new Vector3(0, 0, 270);
				}
				else{
					trackRightPiece.transform.localEulerAngles = new Vector3(0, 0, 270);
					trackLeftPiece.transform.localEulerAngles = new Vector3(0, 0, 90);
				}
			}
			firstTile = false;
		}
	}

	/// <summary>
	/// Alternates two states. Leaving an empty stretch advances to the next side type cyclically
	/// (wrapping to 0 after the last) and schedules the next change m_trackLength ahead. Leaving
	/// scenery schedules it only m_trackEmptyLength ahead. Both branches spawn one transition row
	/// and move the cursor past it.
	/// </summary>
	private void SetupNewTrackSide()
	{
		if(m_currentTrackSideIsEmpty)
		{
			m_currentTrackSideIndex++;
			if(m_currentTrackSideIndex >= m_trackSides.Length){
				m_currentTrackSideIndex = 0;
			}
			m_currentTrackSideIsEmpty = false;
			m_changeTrackSideNextY += m_trackLength;
			SpawnSideTransitionRow(m_lastSpawnedY, true);
			m_lastSpawnedY += m_tileHeightMeters;
		}
		else
		{
			SpawnSideTransitionRow(m_lastSpawnedY, false);
			m_lastSpawnedY += m_tileHeightMeters;
			m_currentTrackSideIsEmpty = true;
			m_changeTrackSideNextY += m_trackEmptyLength;
		}
	}
}
