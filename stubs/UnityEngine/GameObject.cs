// Stand-in for the Unity engine's GameObject: components, active state, messages by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		private readonly Transform m_transform;

		public GameObject(string name)
		{
			this.name = name;
			EngineHost.Register(this);
			m_transform = (Transform)AddComponentRaw(typeof(Transform));
		}

		public Transform transform
		{
			get { return m_transform; }
		}

		public bool activeSelf
		{
			get { return m_activeSelf; }
		}

		public bool activeInHierarchy
		{
			get { return m_activeSelf && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf != value)
			{
				m_activeSelf = value;
				EngineHost.Refresh(this);
			}
		}

		internal Component AddComponentRaw(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.m_gameObject = this;
			m_components.Add(component);
			EngineHost.Register(component);
			return component;
		}

		/// <summary>
		/// Adds what [RequireComponent] names first; wakes the new component at once on an active object.
		/// </summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(require.m_Type) == null)
				{
					AddComponent(require.m_Type);
				}
			}
			Component component = AddComponentRaw(type);
			EngineHost.Refresh(component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component component in m_components)
			{
				if (!component.m_destroyed && type.IsInstanceOfType(component))
				{
					return component;
				}
			}
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> result = new List<T>();
			foreach (Component component in m_components)
			{
				if (!component.m_destroyed && component is T)
				{
					result.Add((T)component);
				}
			}
			return result.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			List<T> result = new List<T>();
			CollectInChildren(result, includeInactive);
			return result.ToArray();
		}

		internal void CollectInChildren<T>(List<T> result, bool includeInactive) where T : Component
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			result.AddRange(GetComponents<T>());
			foreach (Transform child in m_transform.m_children)
			{
				child.gameObject.CollectInChildren(result, includeInactive);
			}
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		/// <summary>
		/// Calls the method of that name, whatever its access, with no parameter or one, on every
		/// component; an inactive object receives nothing.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			// Every component is a target here, so a name that matches a method of an engine stub,
			// such as AudioSource's Play or Component's one-argument GetComponent, is called too;
			// Unity sends the message only to MonoBehaviour scripts.
			bool received = activeInHierarchy && EngineHost.Send(m_components.ToArray(), methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError(string.Format("SendMessage {0} has no receiver!", methodName));
			}
		}

		/// <summary>
		/// SendMessage to this object and all its active children.
		/// </summary>
		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			// As with SendMessage, engine stub components in the active hierarchy receive the
			// message here, unlike Unity, which sends it only to MonoBehaviours.
			bool received = activeInHierarchy && EngineHost.Send(GetComponentsInChildren<Component>(), methodName, null);
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError(string.Format("BroadcastMessage {0} has no receiver!", methodName));
			}
		}
	}
}
