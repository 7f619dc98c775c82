using UnityEngine;

/// <summary>
/// A manager the scene holds once. The first use of Instance, or the object's Awake, whichever
/// comes first, runs Init once; a destroyed instance is found anew in the next scene.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	private static T s_instance;

	private bool m_initialized;

	public static T Instance
	{
		get
		{
			// Object's == is true once destroyed, so the next scene's object is found anew.
			if (s_instance == null)
			{
				// Cached before Init, which may use Instance again.
				s_instance = (T)FindObjectOfType(typeof(T));
				s_instance.InitOnce();
			}
			return s_instance;
		}
	}

	protected void Awake()
	{
		if (s_instance == null)
		{
			s_instance = (T)this;
		}
		InitOnce();
	}

	private void InitOnce()
	{
		if (!m_initialized)
		{
			m_initialized = true;
			Init();
		}
	}

	public virtual void Init()
	{
	}
}
