using UnityEngine;

/// <summary>
/// The scene's dialogs, set by the scene.
/// </summary>
public class DialogsRegistry : MonoSingleton<DialogsRegistry>
{
	public LogoDialog logoDialog;
	public TeamSelectDialog teamSelectDialog;
	public Dialog hudLayerDialog;
	public Dialog getReadyDialog;
	public GameOverDialog gameOverDialog;
	public PauseDialog pauseDialog;
}
