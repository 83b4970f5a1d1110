// Stand-in for the Umeng analytics SDK (not the real one): it keeps the events it is given and logs them.
using System.Collections.Generic;

namespace Umeng
{
    public static class GA
    {
        // every event so far: event id and label
        public static readonly List<KeyValuePair<string, string>> events = new List<KeyValuePair<string, string>>();

        public static void Event(string eventId, string label)
        {
            lock (events) events.Add(new KeyValuePair<string, string>(eventId, label));
            UnityEngine.Debug.Log("[Umeng] " + eventId + " " + label);
        }
    }
}
