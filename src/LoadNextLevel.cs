/*
 * On wake, immediately loads the scene at the next build index.
 */
using UnityEngine;

internal sealed class LoadNextLevel : MonoBehaviour
{
	private void Awake()
	{
		Application.LoadLevel(Application.loadedLevel + 1);
	}
}
