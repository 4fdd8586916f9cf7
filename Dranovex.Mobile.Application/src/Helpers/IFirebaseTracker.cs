/*
 * Sends analytics events with no parameter, one named parameter or a dictionary of them, logs
 * exceptions with or without a string map of details, and writes tagged log messages at a
 * PriorityLevel.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Mobile.Application.Helpers
{
    public interface IFirebaseTracker
    {
        void SendEvent(string eventId);
        void SendEvent(string eventId, string paramName, string value);
        void SendEvent(string eventId, IDictionary<string, string> parameters);
        void LogException(Exception ex, Dictionary<string, string> dictionaries);
        void LogException(Exception ex);
        void AddLog(string message, PriorityLevel priorityLevel, string tag);
    }
}
