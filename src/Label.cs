using UnityEngine;

/// <summary>
/// A UI text.
/// </summary>
public class Label : MonoBehaviour
{
	public string text;
	public float alpha = 1f;
}
