/*
 * Enum of in-app product kinds; Consumable is first, so it is the default.
 */
using UnityEngine;

public enum AN_InAppType { Consumable, NonConsumable, Subscription }
