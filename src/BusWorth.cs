using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Worth is public, so Unity serializes it and shows it in the Inspector.
/// </summary>
public class BusWorth : MonoBehaviour {

    public int Worth; //Amount of coins 

    void Start() {}

}
