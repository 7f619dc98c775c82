using UnityEngine;

public class SelectionOutline : MonoBehaviour
{
	[SerializeField] private Transform m_transform;

	public void MoveTo(TeamIcon teamIcon)
	{
		// Move to a team icon and retain current local position.
		var outlinePosition = m_transform.localPosition;
		// Setting parent keeps the world position and rewrites localPosition, so the saved value
		// is restored after the reparent.
		m_transform.parent = teamIcon.m_transform;
		m_transform.localPosition = outlinePosition;
	}
}
