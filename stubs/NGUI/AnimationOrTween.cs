// Stand-in for NGUI's AnimationOrTween namespace: only the play direction of a tween.
namespace AnimationOrTween
{
	public enum Direction
	{
		Forward,
		Reverse
	}
}
