// Stand-in for 2D Toolkit's tk2dSpriteAnimation and tk2dSpriteAnimationClip: a library of named clips with no frames to draw, only a frame count.
using UnityEngine;

public class tk2dSpriteAnimation : Object
{
	public tk2dSpriteAnimationClip[] clips;
}

[System.Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode
	{
		Loop,
		Once
	}

	public string name;
	public float fps = 30f;
	public int frameCount = 1;
	public WrapMode wrapMode = WrapMode.Loop;
}
