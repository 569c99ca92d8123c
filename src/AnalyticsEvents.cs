// Stand-in for the analytics service: an event is only logged.
using UnityEngine;

namespace TimeManagerEngine
{
    public static class AnalyticsEvents
    {
        public const string m_PlayingOnLevel = "playing_on_level_";

        public static void SendEvent(string eventName)
        {
            Debug.Log("Analytics event: " + eventName);
        }
    }
}
