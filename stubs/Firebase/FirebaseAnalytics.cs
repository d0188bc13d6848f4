// Stands in for Firebase Analytics: events are written to the log.
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        private readonly string _text;

        public Parameter(string parameterName, long parameterValue)
        {
            _text = parameterName + "=" + parameterValue;
        }

        public Parameter(string parameterName, string parameterValue)
        {
            _text = parameterName + "=" + parameterValue;
        }

        public override string ToString()
        {
            return _text;
        }
    }

    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            // Nothing is queued or uploaded here, unlike Firebase, which batches events for
            // sending.
            Debug.Log("Analytics event " + name + " " + string.Join(", ", parameters));
        }
    }
}
