using UnityEngine;

public class PauseDialog : Dialog
{
	private void OnResumeButtonClick()
	{
		Hide();
		MonoSingleton<GameController>.Instance.OnUnpause();
	}
}
