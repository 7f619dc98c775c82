/*
 * Works out the x offsets of three lanes centred on zero and one lane width apart. The width comes
 * from the manual pixel value or from the camera's native width split into three. Init must run
 * first, or LaneOffset and the edge properties return 0.
 */
using UnityEngine;

public class LevelSettings : MonoSingleton<LevelSettings>
{
	public const int LANES_COUNT = 3;

	[SerializeField]
	private bool m_autoLanesWidth;

	[SerializeField]
	private int m_manualLaneWidthPixels;

	private readonly float[] LANE_POS = new float[LANES_COUNT];

	public float leftmostCarPos
	{
		get
		{
			return LANE_POS[0];
		}
	}

	public float rightmostCarPos
	{
		get
		{
			return LANE_POS[2];
		}
	}

	public float laneWidthMeters
	{
		get;
		private set;
	}

	public override void Init()
	{
		base.Init();
		if (m_autoLanesWidth)
		{
			int nativeResolutionWidth = MonoSingleton<GameCameraInfo>.Instance.mainCamera.nativeResolutionWidth;
			// Integer division, e.g. a native width of 720 gives 240 pixels per lane.
			m_manualLaneWidthPixels = nativeResolutionWidth / LANES_COUNT;
		}
		float laneWidth = MonoSingleton<GameCameraInfo>.Instance.PixelsToMeters(m_manualLaneWidthPixels);
		LANE_POS[1] = 0f;
		LANE_POS[0] = -laneWidth;
		LANE_POS[2] = laneWidth;
		laneWidthMeters = laneWidth;
	}

	public float LaneOffset(int laneIndex)
	{
		return LANE_POS[laneIndex];
	}
}
