// Stand-in for Play sign-in, which can't be reached here: a connect request goes through the
// connection states in a frame and answers its object with "PlayerConnectd".
using UnityEngine;

public class PlaySignIn : MonoBehaviour {

	public GPConnectionState State = GPConnectionState.STATE_DISCONNECTED;

	void ConnectToPlaySertivce ()
	{
		if (State == GPConnectionState.STATE_DISCONNECTED)
			State = GPConnectionState.STATE_CONNECTING;
	}

	void Update ()
	{
		if (State == GPConnectionState.STATE_CONNECTING) {
			State = GPConnectionState.STATE_CONNECTED;
			gameObject.SendMessage ("PlayerConnectd");
		}
	}
}
