// Stand-ins for Unity's UI components, its ad service and the analytics plug-in. Nothing is drawn,
// no ad is fetched and no hit is sent: each writes what it would do to the log.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        internal static bool initialized;
        public static void Initialize(string gameId, bool testMode) { initialized = true; }
        /// <summary>An ad is ready once the service is initialised.</summary>
        public static bool IsReady(string placementId) { return initialized; }
        public static void Show(string placementId) { Debug.Log("Ad shown: " + placementId); }
    }
}

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void StartSession() { Debug.Log("GA session start"); }
    public void LogScreen(string title) { Debug.Log("GA screen: " + title); }
    public void LogEvent(string category, string action, string label, long value)
    {
        Debug.Log("GA event: " + category + " / " + action + " / " + label + " / " + value);
    }
}
