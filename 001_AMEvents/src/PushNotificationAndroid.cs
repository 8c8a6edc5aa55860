/*
 * Placeholder notifier: ignores its interval, never sends, returns no message.
 */
using UnityEngine;

public class PushNotificationAndroid
{
	public PushNotificationAndroid(int timeIntervalSeconds)
	{
		
	}
	
	public bool getSend()
	{
		return false;
	}
	
	public string currentMessage()
	{
		return null;
	}
}
