// Stand-in for the Unity player itself: the scene list, the frame loop and the lifecycle messages
// (Awake, OnEnable, Start, FixedUpdate with the physics step, Update, LateUpdate, OnDisable, OnDestroy).
// A host program registers scene builders, loads one and runs frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		private static List<Object> s_objects = new List<Object>();
		private static readonly Dictionary<int, Action> s_scenes = new Dictionary<int, Action>();
		private static readonly List<Object> s_destroyQueue = new List<Object>();
		private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		internal static int m_pendingLevel = -1;
		private static int s_deferDepth;
		private static float s_fixedTime;

		/// <summary>
		/// A builder creates a scene's objects as a scene file would; they wake after it returns.
		/// </summary>
		public static void RegisterScene(int index, Action builder)
		{
			s_scenes[index] = builder;
		}

		/// <summary>
		/// Runs one frame of dt seconds: Start where due, FixedUpdate and physics in fixed steps of
		/// scaled time, Update, LateUpdate, then destroys and a requested level load.
		/// </summary>
		public static void Frame(float dt)
		{
			ProcessDestroyQueue();
			Time.deltaTime = dt * Time.timeScale;
			Time.smoothDeltaTime = Time.deltaTime;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += dt;
			s_fixedTime += Time.deltaTime;
			while (s_fixedTime >= Time.fixedDeltaTime)
			{
				s_fixedTime -= Time.fixedDeltaTime;
				Broadcast("FixedUpdate", null, true);
				Physics2D.Step(Time.fixedDeltaTime);
			}
			Broadcast("Update", null, true);
			Broadcast("LateUpdate", null, true);
			ProcessDestroyQueue();
			if (m_pendingLevel >= 0)
			{
				int level = m_pendingLevel;
				m_pendingLevel = -1;
				LoadNow(level);
			}
		}

		public static void SendApplicationPause(bool paused)
		{
			Broadcast("OnApplicationPause", paused, false);
		}

		/// <summary>
		/// PlayerPrefs are saved, as Unity does on quit.
		/// </summary>
		public static void Quit()
		{
			PlayerPrefs.Save();
		}

		private static void LoadNow(int index)
		{
			foreach (Object obj in s_objects.ToArray())
			{
				if (obj is GameObject && ((GameObject)obj).transform.parent == null)
				{
					DestroyNow(obj);
				}
			}
			s_objects.Clear();
			Application.loadedLevel = index;
			using (Defer())
			{
				s_scenes[index]();
			}
		}

		internal static void Register(Object obj)
		{
			s_objects.Add(obj);
		}

		internal static List<Object> AllObjects(Type type)
		{
			List<Object> result = new List<Object>();
			foreach (Object obj in s_objects)
			{
				if (!obj.m_destroyed && type.IsInstanceOfType(obj))
				{
					result.Add(obj);
				}
			}
			return result;
		}

		/// <summary>
		/// Until the returned scope ends, new components do not wake; then the active ones wake in creation order.
		/// </summary>
		internal static IDisposable Defer()
		{
			s_deferDepth++;
			return new DeferScope();
		}

		private sealed class DeferScope : IDisposable
		{
			public void Dispose()
			{
				if (--s_deferDepth == 0)
				{
					for (int i = 0; i < s_objects.Count; i++)
					{
						Component component = s_objects[i] as Component;
						if (component != null && !component.m_awoken)
						{
							Refresh(component);
						}
					}
				}
			}
		}

		internal static void Refresh(GameObject gameObject)
		{
			foreach (Component component in gameObject.GetComponentsInChildren<Component>(true))
			{
				Refresh(component);
			}
		}

		/// <summary>
		/// Wakes a component that became active, and sends OnEnable or OnDisable when its state changed.
		/// </summary>
		internal static void Refresh(Component component)
		{
			if (component.m_destroyed || (s_deferDepth > 0 && !component.m_awoken))
			{
				return;
			}
			if (!component.m_awoken && component.gameObject.activeInHierarchy)
			{
				component.m_awoken = true;
				Call(component, "Awake", null);
			}
			bool enable = component.m_awoken && component.gameObject.activeInHierarchy && component.enabledSelf;
			if (enable != component.m_onEnabled)
			{
				component.m_onEnabled = enable;
				Call(component, enable ? "OnEnable" : "OnDisable", null);
			}
		}

		private static void Broadcast(string methodName, object value, bool update)
		{
			// Objects created meanwhile wait for the next frame; none is removed before the frame ends.
			int count = s_objects.Count;
			for (int i = 0; i < count; i++)
			{
				Component component = s_objects[i] as Component;
				if (component != null && component.m_onEnabled && !component.m_destroyed)
				{
					if (update && !component.m_started)
					{
						component.m_started = true;
						Call(component, "Start", null);
					}
					if (component.m_onEnabled)
					{
						Call(component, methodName, value);
					}
				}
			}
		}

		/// <summary>
		/// Calls the named method on each component that has it; true when one did.
		/// </summary>
		internal static bool Send(Component[] components, string methodName, object value)
		{
			bool received = false;
			foreach (Component component in components)
			{
				if (!component.m_destroyed)
				{
					received |= Call(component, methodName, value);
				}
			}
			return received;
		}

		/// <summary>
		/// Finds the method by name on the class or its bases, whatever its access, with no parameter
		/// or one. An exception is logged and the frame goes on, as in Unity.
		/// </summary>
		private static bool Call(Component component, string methodName, object value)
		{
			MethodInfo method = FindMethod(component.GetType(), methodName);
			if (method == null)
			{
				return false;
			}
			try
			{
				method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new object[] { value }, null);
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
			return true;
		}

		private static MethodInfo FindMethod(Type type, string methodName)
		{
			Dictionary<string, MethodInfo> methods;
			if (!s_methods.TryGetValue(type, out methods))
			{
				methods = new Dictionary<string, MethodInfo>();
				s_methods[type] = methods;
			}
			MethodInfo found;
			if (!methods.TryGetValue(methodName, out found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
				{
					foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (method.Name == methodName && method.GetParameters().Length <= 1)
						{
							found = method;
							break;
						}
					}
				}
				methods[methodName] = found;
			}
			return found;
		}

		internal static void QueueDestroy(Object obj)
		{
			s_destroyQueue.Add(obj);
		}

		private static void ProcessDestroyQueue()
		{
			if (s_destroyQueue.Count == 0)
			{
				return;
			}
			foreach (Object obj in s_destroyQueue.ToArray())
			{
				DestroyNow(obj);
			}
			s_destroyQueue.Clear();
			s_objects = s_objects.FindAll(delegate(Object obj) { return !obj.m_destroyed; });
		}

		/// <summary>
		/// OnDisable and OnDestroy, then the object counts as null.
		/// </summary>
		private static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed)
			{
				return;
			}
			GameObject gameObject = obj as GameObject;
			if (gameObject == null)
			{
				Component component = (Component)obj;
				if (component.m_onEnabled)
				{
					component.m_onEnabled = false;
					Call(component, "OnDisable", null);
				}
				if (component.m_awoken)
				{
					Call(component, "OnDestroy", null);
				}
				component.m_destroyed = true;
				component.gameObject.m_components.Remove(component);
				return;
			}
			foreach (Transform child in gameObject.transform.m_children.ToArray())
			{
				DestroyNow(child.gameObject);
			}
			foreach (Component component in gameObject.m_components.ToArray())
			{
				DestroyNow(component);
			}
			gameObject.transform.SetParentLocal(null);
			gameObject.m_destroyed = true;
		}
	}
}
