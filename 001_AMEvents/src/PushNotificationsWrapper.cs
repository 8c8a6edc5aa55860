/*
 * Adds the iOS notification component, passes on its test flag and Hours, and exposes the received
 * message through a cached static property.
 */
using UnityEngine;

public class PushNotificationsWrapper : MonoBehaviour
{
	public bool test;
	private static string _lastPushNoteText = null;
    public static string lastPushNoteText
    {
		get {
            // While the value is null, each read searches the scene for a wrapper; the first
            // non-null value is then kept.
            if (_lastPushNoteText == null)
            {
				PushNotificationsWrapper push = FindObjectOfType(typeof(PushNotificationsWrapper)) as PushNotificationsWrapper;
				if (push != null)
                    _lastPushNoteText = push.GetLastPushNote();
			}
			return _lastPushNoteText;
		}
	}

	string helpToInit;
	PushNotificationsIOS ios_notification;
	public int Hours = 12;
	
	void Awake()
	{
		// The added component's Start runs later, so the values copied here are in place before it
		// schedules anything.
		ios_notification = gameObject.AddComponent<PushNotificationsIOS>();
		ios_notification.test = test;
		ios_notification.Hours = Hours;
	}
	
    string GetLastPushNote()
    {
		return ios_notification.currentMessage;
    }
	
	void Start()
	{

	}
	
	void Update ()
	{
		// Reading the property each frame fills the cache once a message arrives.
		helpToInit = lastPushNoteText;
	}
}
