// Stand-in of Unity Analytics (UnityEngine.Analytics): each custom event is recorded with a copy of its values.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok,
        InvalidData,
    }

    public class AnalyticsEventRecord
    {
        public string Name;
        public Dictionary<string, object> Values;
    }

    public static class Analytics
    {
        // Every event sent, in order.
        public static readonly List<AnalyticsEventRecord> Events = new List<AnalyticsEventRecord>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            if (string.IsNullOrEmpty(customEventName))
                return AnalyticsResult.InvalidData;
            AnalyticsEventRecord record = new AnalyticsEventRecord();
            record.Name = customEventName;
            record.Values = eventData != null ? new Dictionary<string, object>(eventData) : new Dictionary<string, object>();
            Events.Add(record);
            return AnalyticsResult.Ok;
        }
    }
}
