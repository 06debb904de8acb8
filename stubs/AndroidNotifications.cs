// Small replacement for the Android notification plugin, written from LocalNotificationManager's
// calls: there is no device, so pending notifications are kept in memory and logged.
using System.Collections.Generic;

using UnityEngine;

public static class SA_IdFactory {

	static int lastId;

	/// <summary>
	/// A fresh id at each read.
	/// </summary>
	public static int NextId { get { return ++lastId; } }
}

public class LocalNotificationTemplate {

	public int id;
	public string title, message, iconName = "icon", largeIcon = "", soundName = "default";
	public int time;
	public bool vibration;
	public Texture2D bigPicture;
}

public class AndroidNotificationBuilder {

	/// <summary>
	/// Starts from the template's defaults; each setter replaces one.
	/// </summary>
	internal readonly LocalNotificationTemplate template = new LocalNotificationTemplate();

	public AndroidNotificationBuilder (int id, string title, string message, int time)
	{
		template.id = id;
		template.title = title;
		template.message = message;
		template.time = time;
	}

	public void SetVibration (bool vibration) { template.vibration = vibration; }
	public void SetIconName (string name) { template.iconName = name; }
	public void SetLargeIcon (string name) { template.largeIcon = name; }
	public void SetBigPicture (Texture2D picture) { template.bigPicture = picture; }
	public void SetSoundName (string name) { template.soundName = name; }
}

public class AndroidNotificationManager {

	public static readonly AndroidNotificationManager Instance = new AndroidNotificationManager();
	readonly List<LocalNotificationTemplate> pending = new List<LocalNotificationTemplate>();

	public void ScheduleLocalNotification (AndroidNotificationBuilder builder)
	{
		LocalNotificationTemplate n = builder.template;
		pending.Add(n);
		Debug.Log("Notification " + n.id + " in " + n.time + " s: " + n.title + " - " + n.message);
	}

	/// <summary>
	/// A copy, so that the caller may cancel while it goes through them.
	/// </summary>
	public List<LocalNotificationTemplate> LoadPendingNotifications (bool includeAll)
	{
		return new List<LocalNotificationTemplate>(pending);
	}

	public void CancelLocalNotification (int id, bool clearData)
	{
		pending.RemoveAll(n => n.id == id);
	}

	public void CancelAllLocalNotifications ()
	{
		pending.Clear();
	}
}
