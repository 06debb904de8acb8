/*
 * Draws a Connect button that sends ConnectToPlaySertivce to this GameObject, and logs player
 * connect and disconnect messages it receives.
 */
using System;
using UnityEngine;

[Serializable]
public class JSUseExample : MonoBehaviour
{
    public virtual void OnGUI()
    {
        // SendMessage calls the method by name on every component of this same GameObject.
        if (GUI.Button(new Rect(10, 70, 200, 70), "Connect")) gameObject.SendMessage("ConnectToPlaySertivce");
    }

    public virtual void PlayerConnectd()
    {
        Debug.Log("Player Connected Event received");
    }

    public virtual void PlayerDisconected()
    {
        Debug.Log("Player Disconected Event received");
    }
}
