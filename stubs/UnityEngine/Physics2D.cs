// Stand-in for the Unity engine's 2D physics: Rigidbody2D and BoxCollider2D with forces, drag and
// OnCollisionEnter2D when two bodies' boxes start to overlap. No gravity (top-down game), no collision response.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Rigidbody2D : Component
	{
		public float mass = 1f;
		public float drag;
		public Vector2 velocity;
		public bool fixedAngle;

		private Vector2 m_force;

		public void AddForce(Vector2 force)
		{
			m_force += force;
		}

		/// <summary>
		/// Applied as a plain force: the stand-in does not turn bodies.
		/// </summary>
		public void AddForceAtPosition(Vector2 force, Vector2 position)
		{
			m_force += force;
		}

		internal void Step(float dt)
		{
			velocity += m_force * (dt / mass);
			velocity = velocity * (1f / (1f + drag * dt));
			transform.position += (Vector3)(velocity * dt);
			m_force = Vector2.zero;
		}
	}

	public sealed class BoxCollider2D : Component
	{
		public Vector2 size = new Vector2(1f, 1f);
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public sealed class Collision2D
	{
		public GameObject gameObject;
		public ContactPoint2D[] contacts;
	}

	internal static class Physics2D
	{
		private static HashSet<long> s_touching = new HashSet<long>();

		/// <summary>
		/// Moves every active body, then sends OnCollisionEnter2D to both bodies of each pair whose
		/// boxes began to overlap, with the contact at the centre of the overlap.
		/// </summary>
		internal static void Step(float dt)
		{
			List<BoxCollider2D> boxes = new List<BoxCollider2D>();
			foreach (Object obj in EngineHost.AllObjects(typeof(Rigidbody2D)))
			{
				Rigidbody2D body = (Rigidbody2D)obj;
				if (body.gameObject.activeInHierarchy)
				{
					body.Step(dt);
					BoxCollider2D box = body.GetComponent<BoxCollider2D>();
					if (box != null)
					{
						boxes.Add(box);
					}
				}
			}
			HashSet<long> touching = new HashSet<long>();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					Vector3 a = boxes[i].transform.position;
					Vector3 b = boxes[j].transform.position;
					Vector2 sizeA = boxes[i].size;
					Vector2 sizeB = boxes[j].size;
					float left = Mathf.Max(a.x - sizeA.x / 2f, b.x - sizeB.x / 2f);
					float right = Mathf.Min(a.x + sizeA.x / 2f, b.x + sizeB.x / 2f);
					float bottom = Mathf.Max(a.y - sizeA.y / 2f, b.y - sizeB.y / 2f);
					float top = Mathf.Min(a.y + sizeA.y / 2f, b.y + sizeB.y / 2f);
					if (left >= right || bottom >= top)
					{
						continue;
					}
					long pair = (long)boxes[i].GetInstanceID() << 32 | (uint)boxes[j].GetInstanceID();
					touching.Add(pair);
					if (!s_touching.Contains(pair))
					{
						ContactPoint2D[] contacts = { new ContactPoint2D { point = new Vector2((left + right) / 2f, (bottom + top) / 2f) } };
						Collide(boxes[i].gameObject, boxes[j].gameObject, contacts);
						Collide(boxes[j].gameObject, boxes[i].gameObject, contacts);
					}
				}
			}
			s_touching = touching;
		}

		private static void Collide(GameObject receiver, GameObject other, ContactPoint2D[] contacts)
		{
			Collision2D collision = new Collision2D { gameObject = other, contacts = contacts };
			receiver.SendMessage("OnCollisionEnter2D", collision, SendMessageOptions.DontRequireReceiver);
		}
	}
}
