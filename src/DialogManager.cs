using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the dialogs opened by Dialog.Show until they are hidden.
/// </summary>
public class DialogManager : MonoSingleton<DialogManager>
{
	private List<Dialog> m_openDialogs = new List<Dialog>();

	public void OnDialogShown(Dialog dialog)
	{
		if (!m_openDialogs.Contains(dialog))
		{
			m_openDialogs.Add(dialog);
		}
	}

	public void OnDialogHidden(Dialog dialog)
	{
		m_openDialogs.Remove(dialog);
	}

	public void CloseAllDialogs()
	{
		// Hide removes the dialog from the list, so a copy is walked.
		foreach (Dialog dialog in m_openDialogs.ToArray())
		{
			dialog.Hide();
		}
	}
}
