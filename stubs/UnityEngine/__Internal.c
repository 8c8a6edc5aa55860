/* Stand-in for the iOS app's native plug-in ("__Internal"): the device schedules nothing here. */
void _CreateNotification(void) {}
