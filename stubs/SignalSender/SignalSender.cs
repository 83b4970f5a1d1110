// Stand-in for SignalSender from Unity's AngryBots sample (not the real script): sends each receiver its action message.
using System;
using UnityEngine;

[Serializable]
public class ReceiverItem
{
	public GameObject receiver;
	public string action = "OnSignal";
}

[Serializable]
public class SignalSender
{
	public ReceiverItem[] receivers = new ReceiverItem[0];

	public void SendSignals (MonoBehaviour sender)
	{
		foreach (ReceiverItem item in receivers)
		{
			if (item.receiver != null) item.receiver.SendMessage(item.action, SendMessageOptions.DontRequireReceiver);
		}
	}
}
