using UnityEngine;

public class PauseDialog : Dialog
{
	private void OnResumeButtonClick()
	{
		MonoSingleton<AudioPlayer>.Instance.PlayButtonSfx();
		Hide();
		MonoSingleton<GameController>.Instance.OnUnpause();
	}
}
