// Stand-in for the Unity engine's Application, Screen, Input, Shader and Debug.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate = -1;

		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// The level is loaded at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index)
		{
			EngineHost.m_pendingLevel = index;
		}
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;
	}

	public static class Input
	{
		public static bool simulateMouseWithTouches;
	}

	public static class Shader
	{
		/// <summary>
		/// Nothing to do: there is no renderer.
		/// </summary>
		public static void WarmupAllShaders()
		{
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver,
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type m_Type;

		public RequireComponent(Type requiredComponent)
		{
			m_Type = requiredComponent;
		}
	}

	public sealed class Texture2D : Object
	{
	}

	public static class Resources
	{
		/// <summary>
		/// Inactive objects too, in creation order.
		/// </summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			return EngineHost.AllObjects(type).ToArray();
		}
	}
}
