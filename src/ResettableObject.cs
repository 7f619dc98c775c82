/*
 * Saves a GameObject's local transform, parent and active state on first Init and registers with
 * ResettableObjectList, so ProcessReset can later put them back. A serialized flag switches each
 * restore step on or off. Afterwards a message named by OnResetCallbackName is optionally sent to
 * a target object, which defaults to this one.
 */
using UnityEngine;

public class ResettableObject : MonoBehaviour
{
	[SerializeField]
	private bool resetTransform = true;

	[SerializeField]
	private bool resetActiveState = true;

	[SerializeField]
	private bool resetParenting;

	private bool m_inited;

	private Vector3 m_localPosition;

	private Quaternion m_localRotation;

	private Vector3 m_localScale;

	private bool m_initialActiveState;

	private Transform m_initialParent;

	public GameObject OnResetCallbackTaget;

	public string OnResetCallbackName;

	public void Init()
	{
		// The guard makes repeated Init calls harmless: the snapshot and the registration happen
		// only once.
		if (!m_inited)
		{
			m_inited = true;
			MonoSingleton<ResettableObjectList>.Instance.RegisterObject(this);
			Transform transform = base.transform;
			m_localPosition = transform.localPosition;
			m_localRotation = transform.localRotation;
			m_localScale = transform.localScale;
			m_initialActiveState = gameObject.activeSelf;
			m_initialParent = transform.parent;
		}
	}

	public void ProcessReset()
	{
		if (!m_inited)
		{
			throw new System.ApplicationException("Not inited!");
		}
		Transform transform = base.transform;
		// The parent is restored before position, rotation and scale, so those local values apply
		// under the original parent.
		if (resetParenting)
		{
			transform.parent = m_initialParent;
		}
		if (resetTransform)
		{
			transform.localPosition = m_localPosition;
			transform.localRotation = m_localRotation;
			transform.localScale = m_localScale;
		}
		if (resetActiveState)
		{
			gameObject.SetActive(m_initialActiveState);
		}
		if (string.IsNullOrEmpty(OnResetCallbackName))
		{
			return;
		}
		if (OnResetCallbackTaget == null)
		{
			// A null target is replaced with this object, and the field keeps that value for later
			// resets.
			OnResetCallbackTaget = gameObject;
		}
		// The target is switched on for the SendMessage call so the message reaches it, then
		// returned to its earlier state.
		bool activeSelf = OnResetCallbackTaget.activeSelf;
		if (!activeSelf)
		{
			OnResetCallbackTaget.SetActive(true);
		}
		OnResetCallbackTaget.SendMessage(OnResetCallbackName, gameObject);
		if (!activeSelf)
		{
			OnResetCallbackTaget.SetActive(false);
		}
	}

	public void DisableObject()
	{
		if (!m_inited)
		{
			throw new System.ApplicationException("Not inited!");
		}
		gameObject.SetActive(false);
	}

	public static void DisableObject(GameObject obj)
	{
		// An object without a ResettableObject throws instead of being deactivated.
		ResettableObject component = obj.GetComponent<ResettableObject>();
		if (component == null)
		{
			throw new System.ApplicationException("Attach a ResettableObject script to game object if you want to ");
		}
		component.DisableObject();
	}
}
