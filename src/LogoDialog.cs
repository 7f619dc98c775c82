using UnityEngine;

/// <summary>
/// The menu.
/// </summary>
public class LogoDialog : Dialog
{
	/// <summary>
	/// Play button. The game starts when the pass reaches the player (Ball.OnTweenComlete).
	/// </summary>
	private void OnPlayButtonClick()
	{
		MonoSingleton<AudioPlayer>.Instance.PlayButtonSfx();
		Hide();
		MonoSingleton<PlayerCar>.Instance.ball.PassToPlayer();
	}
}
