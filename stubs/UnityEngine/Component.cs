// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;
		internal bool m_awoken;
		internal bool m_onEnabled;
		internal bool m_started;

		public GameObject gameObject
		{
			get { return m_gameObject; }
		}

		public Transform transform
		{
			get { return m_gameObject.transform; }
		}

		public override string name
		{
			get { return m_gameObject.name; }
			set { m_gameObject.name = value; }
		}

		/// <summary>
		/// Unity 4's shortcut to the object's Rigidbody2D.
		/// </summary>
		public Rigidbody2D rigidbody2D
		{
			get { return GetComponent<Rigidbody2D>(); }
		}

		/// <summary>
		/// Unity 4's shortcut to the object's AudioSource.
		/// </summary>
		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		internal virtual bool enabledSelf
		{
			get { return true; }
		}

		public Component GetComponent(Type type)
		{
			return m_gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return m_gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			return m_gameObject.GetComponentsInChildren<T>(includeInactive);
		}
	}

	public class Behaviour : Component
	{
		[SerializeField]
		private bool m_enabled = true;

		/// <summary>
		/// A disabled behaviour gets no Start, Update, FixedUpdate or LateUpdate.
		/// </summary>
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled != value)
				{
					m_enabled = value;
					EngineHost.Refresh(this);
				}
			}
		}

		internal override bool enabledSelf
		{
			get { return m_enabled; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
	}
}
