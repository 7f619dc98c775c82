// Stand-in for 2D Toolkit's tk2dUIItem: a button with no touch input; SimulateClick is the tap.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName;

	/// <summary>
	/// Sends SendMessageOnClickMethodName to sendMessageTarget with this item as the argument.
	/// </summary>
	public void SimulateClick()
	{
		if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnClickMethodName))
		{
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this, SendMessageOptions.RequireReceiver);
		}
	}
}
