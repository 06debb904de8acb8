/*
 * Static helpers around AndroidNotificationManager. Scheduling builds a notification with a new id
 * from SA_IdFactory and applies only the optional settings that are supplied. Cancelling removes
 * either the pending notifications that match a message text or all of them.
 */
using System.Collections.Generic;

using UnityEngine;

public class LocalNotificationManager : MonoBehaviour {


	public static void ScheduleLocalNotification(string title, string message, int timeInSeconds, string smallIconName, string largeIconName, string soundName, Texture2D bigPicture, bool vibrate )
	{
		AndroidNotificationBuilder builder =  new AndroidNotificationBuilder(SA_IdFactory.NextId, title, message, timeInSeconds);
		builder.SetVibration(vibrate);

		// Each optional icon, picture or sound is applied only when it is given. An empty name or
		// a null picture leaves that builder setting as it is.
		if (smallIconName != string.Empty) {
			builder.SetIconName(smallIconName);
		}

		if (largeIconName != string.Empty) {
			builder.SetLargeIcon(largeIconName);
		}

		if (bigPicture != null) {
			builder.SetBigPicture(bigPicture);
		}

		if (soundName != string.Empty) {
			builder.SetSoundName(soundName);
		}

		AndroidNotificationManager.Instance.ScheduleLocalNotification(builder);
	}
	 

	public static void CancelLocalNotification(string message)
	{
		// Every pending notification whose message equals the argument is cancelled, so duplicates
		// with the same text are all removed. If none match, nothing happens.
		List<LocalNotificationTemplate> notifications =  AndroidNotificationManager.Instance.LoadPendingNotifications(true);
		foreach(LocalNotificationTemplate notification in notifications) {
			if(notification.message == message) {
				AndroidNotificationManager.Instance.CancelLocalNotification(notification.id, true);
			}
		}
	} 


	public static void CancelAllLocalNotifications() {
		AndroidNotificationManager.Instance.CancelAllLocalNotifications();
	}
}
