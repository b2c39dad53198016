// Stand-in for UnityEngine.Analytics (Unity Analytics): every call is logged and answered Ok; nothing is sent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    /// <summary>
    /// Only Ok exists here, unlike Unity, whose AnalyticsResult also has error values.
    /// </summary>
    public enum AnalyticsResult { Ok }

    public enum Gender { Unknown }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics.CustomEvent " + customEventName + " {" + string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value)) + "}");
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult SetUserId(string userId) { Debug.Log("Analytics.SetUserId " + userId); return AnalyticsResult.Ok; }

        public static AnalyticsResult SetUserGender(Gender gender) { Debug.Log("Analytics.SetUserGender " + gender); return AnalyticsResult.Ok; }
    }
}
