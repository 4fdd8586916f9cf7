/*
 * Every overload builds one line of text and passes it to Write, so all tracking output shares one
 * format and one log tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Mobile.Application.Helpers;

namespace Dranovex.Mobile.Android.Helpers
{
    /// <summary>
    /// Firebase is not built here: events, logs and exceptions go to the host log ("firebase: ...").
    /// </summary>
    public class FirebaseTracker : IFirebaseTracker
    {
        public void SendEvent(string eventId) => Write(eventId);

        public void SendEvent(string eventId, string paramName, string value) => Write($"{eventId} {paramName}={value}");

        /// <summary>
        /// Parameters are written as "key=value" pairs joined by ", ", for example "milk a=1, b=2".
        /// A null dictionary leaves only the event id and a trailing space.
        /// </summary>
        public void SendEvent(string eventId, IDictionary<string, string> parameters) =>
            Write($"{eventId} {string.Join(", ", (parameters ?? new Dictionary<string, string>()).Select(p => $"{p.Key}={p.Value}"))}");

        /// <summary>
        /// A null exception still logs, with an empty type name and an empty message.
        /// </summary>
        public void LogException(Exception ex, Dictionary<string, string> dictionaries) =>
            Write($"exception {ex?.GetType().Name}: {ex?.Message} {string.Join(", ", (dictionaries ?? new Dictionary<string, string>()).Select(p => $"{p.Key}={p.Value}"))}");

        public void LogException(Exception ex) => LogException(ex, null);

        public void AddLog(string message, PriorityLevel priorityLevel, string tag) => Write($"[{priorityLevel}] {tag}: {message}");

        private static void Write(string text) => global::Android.HostLog.Write("firebase", text);
    }
}
