/*
 * Loads the lines of the "notification" text resource, then after a short delay calls a native
 * routine and, if no local notifications have been received, replaces the schedule with 30 local
 * notifications. Each one shows a random line. Each frame, when received notifications exist, the
 * body of the last one is copied to currentMessage, the received list is cleared, pending ones are
 * cancelled, and the same 30-slot schedule is built again. The fields test and Hours must be set
 * before Start, as the wrapper does.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using UnityEngine;

public class PushNotificationsIOS : MonoBehaviour
{
	[DllImport("__Internal")]
	private static extern void _CreateNotification();
	
	public string currentMessage;
	public bool test;
	
	private List<string> list = new List<string>();
	public int Hours = 12;
	private int Minutes = 3;
	
	
	void Start()
	{
		list.Clear();
		currentMessage = null;
	    TextAsset textAsset = Resources.Load("notification") as TextAsset;
		// One message per line; empty lines are skipped.
		string[] messages = textAsset.text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        list.AddRange(messages);
		// Invoke finds the method by name, so this string must match the method inv.
		Invoke("inv", 0.1f);
	}
	
	private void inv()
	{
        _CreateNotification();
		// Rebuilds only when nothing has been received; Update covers the received case.
		if (NotificationServices.localNotificationCount == 0)
        {
            NotificationServices.ClearLocalNotifications();
            NotificationServices.CancelAllLocalNotifications();
			
            for (int i = 0; i < 30; i++)
            {
                LocalNotification notification = new LocalNotification();
                if (!test)
                {
                    // For i from 0 to 29 with Hours 12, notifications fire at 12, 24, and so on up
                    // to 360 hours from now.
                    notification.fireDate = DateTime.Now.AddHours(Hours * (i+1));
                }
                else
                {
                    // Test mode uses the same spacing in minutes: 3 to 90 minutes with Minutes at
                    // 3.
                    notification.fireDate = DateTime.Now.AddMinutes(Minutes * (i+1));
                }
                // With int arguments, Random.Range excludes the upper bound, so any index from 0
                // to Count-1 can be picked.
                notification.alertBody = list[UnityEngine.Random.Range(0, list.Count)];
                notification.alertAction = "Tap here!";
                notification.hasAction = true;
                notification.soundName = LocalNotification.defaultSoundName;
				
                NotificationServices.ScheduleLocalNotification(notification);
            }
        }
	}
	
	void Update()
    {        
        if (NotificationServices.localNotificationCount > 0)
        {
            currentMessage = NotificationServices.localNotifications[NotificationServices.localNotificationCount - 1].alertBody;

			// Clearing the received list stops this branch from running again on the next frame.
			NotificationServices.ClearLocalNotifications();
            // Cancelling first keeps the old schedule from stacking with the 30 added below.
            NotificationServices.CancelAllLocalNotifications();
			
            for (int i = 0; i < 30; i++)
            {
                LocalNotification notification = new LocalNotification();
                if (!test)
                {
                    notification.fireDate = DateTime.Now.AddHours(Hours * (i+1));
                }
                else
                {
                    notification.fireDate = DateTime.Now.AddMinutes(Minutes * (i+1));
                }
                notification.alertBody = list[UnityEngine.Random.Range(0, list.Count)];
                notification.alertAction = "Tap here!";
                notification.hasAction = true;
                notification.soundName = LocalNotification.defaultSoundName;
				
                NotificationServices.ScheduleLocalNotification(notification);
            }
        }
    }
}
