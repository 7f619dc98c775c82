using UnityEngine;

/// <summary>
/// The scene's screen effects, set by the scene.
/// </summary>
public class EffectsRegistry : MonoSingleton<EffectsRegistry>
{
	public SplashEffect splashWhite;
}
