using UnityEngine;
using strange.extensions.command.impl;
using Game;
using ZenmeNia;


//----------------------------------
public class RequestLocalNotificaitonWithOtherCommand : RequestGeneralLocalNotificationCommand {
}
