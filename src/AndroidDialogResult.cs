/*
 * Dialog outcomes: the answer buttons, rating, reminder, decline and close.
 */
using UnityEngine;

public enum AndroidDialogResult  {YES, NO, RATED, REMIND, DECLINED, CLOSED }
