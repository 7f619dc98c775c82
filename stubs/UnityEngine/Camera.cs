// Stand-in for the Unity engine's Camera: orthographic, looking along +z, filling the Screen.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		/// <summary>
		/// Half the view's height in world units.
		/// </summary>
		public float orthographicSize = 5f;

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 offset = position - transform.position;
			float halfHeight = orthographicSize;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			return new Vector3((offset.x / halfWidth + 1f) / 2f * Screen.width, (offset.y / halfHeight + 1f) / 2f * Screen.height, offset.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = orthographicSize;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 offset = new Vector3((position.x / Screen.width * 2f - 1f) * halfWidth, (position.y / Screen.height * 2f - 1f) * halfHeight, position.z);
			return transform.position + offset;
		}
	}
}
