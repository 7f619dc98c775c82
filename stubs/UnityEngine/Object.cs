// Stand-in for the Unity engine's UnityEngine.Object: names, instance ids, "== null" once destroyed,
// Instantiate (copies serialized fields, pointing references inside the copy at the copies) and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private static int s_nextInstanceId = 1;

		private readonly int m_instanceId = s_nextInstanceId++;
		internal bool m_destroyed;

		public virtual string name { get; set; }

		public int GetInstanceID()
		{
			return m_instanceId;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.m_destroyed;
			bool bNull = (object)b == null || b.m_destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Destroyed at the end of the frame: a GameObject with its children, or one component.
		/// </summary>
		public static void Destroy(Object obj)
		{
			EngineHost.QueueDestroy(obj);
		}

		/// <summary>
		/// The first component of the type on an active object, in creation order.
		/// </summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object obj in EngineHost.AllObjects(type))
			{
				if (((Component)obj).gameObject.activeInHierarchy)
				{
					return obj;
				}
			}
			return null;
		}

		/// <summary>
		/// Copies the hierarchy of a GameObject (or of a Component's GameObject, returning the copy's
		/// component) at the original's place. The copy keeps the original's activeSelf, has no parent
		/// and wakes at once if active.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			Transform transform = original is GameObject ? ((GameObject)original).transform : ((Component)original).transform;
			return Instantiate(original, transform.position, transform.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			using (EngineHost.Defer())
			{
				GameObject copy = CopyHierarchy(source, null, map);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					if (pair.Key is Component && !(pair.Key is Transform))
					{
						CopyFields(pair.Key, pair.Value, map);
					}
				}
				copy.transform.localPosition = position;
				copy.transform.localRotation = rotation;
			}
			return map[original];
		}

		private static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.m_activeSelf = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParentLocal(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.m_components)
			{
				if (!(component is Transform))
				{
					map[component] = copy.AddComponentRaw(component.GetType());
				}
			}
			foreach (Transform child in source.transform.m_children)
			{
				CopyHierarchy(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		/// <summary>
		/// Copies the fields Unity serializes: public or [SerializeField], not static or readonly.
		/// </summary>
		private static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
		{
			for (Type type = source.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
					if (serialized && !field.IsInitOnly)
					{
						field.SetValue(copy, CopyValue(field.GetValue(source), map));
					}
				}
			}
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			if ((object)obj != null)
			{
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return arrayCopy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList listCopy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					listCopy.Add(CopyValue(item, map));
				}
				return listCopy;
			}
			return value;
		}
	}
}
