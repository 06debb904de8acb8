/*
 * Two-valued enum; Yes is listed first, so it is the default value.
 */
using UnityEngine;

public enum AN_Bool { Yes, No }
