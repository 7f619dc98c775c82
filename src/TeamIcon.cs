/*
 * Holds a team value, its background sprite and its transform for other components.
 */
using UnityEngine;

using U3DXT.Utils.Array;

public class TeamIcon : MonoBehaviour {
		public TeamsManager.ETeams team;
		public tk2dSprite background;
		public Transform m_transform;
}
