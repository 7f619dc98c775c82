/*
 * Walks up from a game object through its parents and returns the first tk2dUIItem found, or null
 * if there is none.
 */
using UnityEngine;

public static class UiUtils
{
	public static tk2dUIItem FindAppropriateButtonInHierarchy(GameObject go)
	{
		tk2dUIItem uiItem = null;
		while (go != null) {
			uiItem = go.GetComponent<tk2dUIItem>();
			if (uiItem != null) break;
			var parent = go.transform.parent;
			go = parent != null ? parent.gameObject : null;
		}
		
		return uiItem;
	}
}
