using UnityEngine;

/// <summary>
/// A UI layer that DialogManager keeps track of while it is open.
/// </summary>
public class Dialog : MonoBehaviour
{
	public virtual void Show()
	{
		gameObject.SetActive(true);
		MonoSingleton<DialogManager>.Instance.OnDialogShown(this);
		MonoSingleton<AudioPlayer>.Instance.PlayDialogShownSfx();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
		MonoSingleton<DialogManager>.Instance.OnDialogHidden(this);
	}
}
