// Stand-in for the Google Analytics plug-in (an analytics service, not its code): it sends
// nothing, it prints the screens that the game logs.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public static GoogleAnalyticsV3 instance;

    public GoogleAnalyticsV3() { instance = this; }

    public void LogScreen(string title) { Host.Log("analytics: screen " + title); }
}
