/*
 * Cycles right of way around an intersection. Every SignalSwitchingTime seconds, TrafficUpdater
 * gives the side at Switcher AllowAll and gives every other side StopAll through its
 * RoadTrafficControl component. Each side's lights show yellow for one second before going green
 * or red. The light arrays are indexed in parallel with RoadSides and must be at least as long.
 */
using UnityEngine;
using System.Collections;

public class TrafficIntersectionController : MonoBehaviour
{

    /// <summary>
    /// Whole seconds between phase changes, used as the repeat rate.
    /// </summary>
    public int SignalSwitchingTime;
    public GameObject[] RoadSides;
    public GameObject[] RedLights;
    public GameObject[] YellowLights;
    public GameObject[] GreenLights;
    /// <summary>
    /// Index of the side that gets right of way on the next call.
    /// </summary>
    private int Switcher;

    void Start()
    {
        Switcher = 0;
        // The first phase starts at once, with zero delay.
        InvokeRepeating("TrafficUpdater", 0.0f, SignalSwitchingTime);
    }
    void TrafficUpdater()
    {
        for (int i = 0; i < RoadSides.Length; i++)
        {

            if (Switcher == i)
            {
                // The traffic state changes immediately, while the green light follows one second
                // later.
                RoadSides[i].GetComponent<RoadTrafficControl>().States = RoadTrafficControl.TrafficState.AllowAll;
                YellowToGreen(i);
            }
            else
            {
                RoadSides[i].GetComponent<RoadTrafficControl>().States = RoadTrafficControl.TrafficState.StopAll;
                // Every other side shows yellow for one second each cycle, including sides that
                // were already red.
                YellowToRed(i);
            }
        }
        Switcher++;
        // The index wraps. With 3 sides, green goes to 0, 1, 2 and then back to 0.
        Switcher %= RoadSides.Length;
    }
    void YellowToGreen(int j)
    {
        YellowLights[j].SetActive(true);
        RedLights[j].SetActive(false);
        GreenLights[j].SetActive(false);
        // The coroutine switches yellow to green after one second.
        StartCoroutine(Green(j));
    }
    void YellowToRed(int j)
    {
        YellowLights[j].SetActive(true);
        GreenLights[j].SetActive(false);
        RedLights[j].SetActive(false);
        // The coroutine switches yellow to red after one second.
        StartCoroutine(Red(j));
    }

    IEnumerator Red(int j)
    {
        yield return new WaitForSeconds(1.0F);
        RedLights[j].SetActive(true);
        YellowLights[j].SetActive(false);
        GreenLights[j].SetActive(false);
    }
    IEnumerator Green(int j)
    {
        yield return new WaitForSeconds(1.0F);
        GreenLights[j].SetActive(true);
        YellowLights[j].SetActive(false);
        RedLights[j].SetActive(false);
    }
}
