// Stand-in for NGUI's TweenPosition: tweens the local position from one point to another.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float value)
	{
		transform.localPosition = from * (1f - value) + to * value;
	}
}
