/*
 * Enum that picks one of three push notification services.
 */
using UnityEngine;

public enum AN_PushNotificationService { Google, OneSignal, Parse}
