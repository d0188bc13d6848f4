using System;
using System.Collections;
using System.Globalization;
using UnityEngine.Networking;
using Utilities;

namespace Infrastructure
{
    /// <summary>
    /// The real time, read from the Date header of the level server, so the device clock can't
    /// be used to cheat.
    /// </summary>
    public class TimeController : Singleton<TimeController>
    {
        #region properties

        /// <summary>
        /// The last real time got.
        /// </summary>
        public DateTime GameTime { get; private set; }

        #endregion

        #region methods

        /// <summary>
        /// Answers the real time, or null with the no-connection message when the server can't
        /// be reached.
        /// </summary>
        public void GetRealTimeDate(Action<DateTime?, string> callback)
        {
            StartCoroutine(RequestRealTime(callback));
        }

        private IEnumerator RequestRealTime(Action<DateTime?, string> callback)
        {
            using (var request = new UnityWebRequest(StaticValues.LevelServerAddress, "HEAD"))
            {
                yield return request.SendWebRequest();
                var date = request.isNetworkError ? null : request.GetResponseHeader("Date");
                if (string.IsNullOrEmpty(date))
                {
                    callback(null, StaticValues.ErrorMessage(201));
                    yield break;
                }

                GameTime = DateTime.Parse(date, CultureInfo.InvariantCulture);
                callback(GameTime, null);
            }
        }

        #endregion
    }
}
