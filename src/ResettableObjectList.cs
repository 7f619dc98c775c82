/*
 * Finds every ResettableObject at Start, including inactive ones, and initialises each, which
 * registers it here. ProcessReset then restores all registered objects in registration order.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResettableObjectList : MonoSingleton<ResettableObjectList>
{
	private readonly List<ResettableObject> m_objects = new List<ResettableObject>(32);

	public void RegisterObject(ResettableObject obj)
	{
		m_objects.Add(obj);
	}

	public void ProcessReset()
	{
		foreach (ResettableObject resettable in m_objects)
		{
			resettable.ProcessReset();
		}
	}

	private void Start()
	{
		Object[] foundObjects = Resources.FindObjectsOfTypeAll(typeof(ResettableObject));
		foreach (Object found in foundObjects)
		{
			ResettableObject resettableObject = (ResettableObject)found;
			resettableObject.Init();
		}
	}
}
