// Stand-in for the TabTale publisher framework's local notifications: a request is logged, nothing is scheduled.
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using UnityEngine;

public class RequestLocalNotificationSignal : Signal { }

public class RequestGeneralLocalNotificationCommand : Command
{
	public override void Execute()
	{
		Debug.Log("Notifications: " + GetType().Name + " schedules the general local notifications");
	}
}
