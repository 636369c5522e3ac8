// Stand-in for the Google Analytics V3 plug-in: it logs what it is told to the console.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel)
    {
        Debug.Log("analytics timing " + timingCategory + " " + timingInterval + " " + timingName + " " + timingLabel);
    }
}
