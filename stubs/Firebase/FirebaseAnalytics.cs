// Stand-in for the Firebase SDK's Firebase.Analytics: records each event with its parameters in
// LoggedEvents and prints it to standard output as "analytics: <name> k=v k=v". Sends nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public readonly string Name;
        // A string, long or double, as given.
        public readonly object Value;

        public Parameter(string parameterName, string parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public Parameter(string parameterName, long parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public Parameter(string parameterName, double parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public override string ToString()
        {
            return Name + "=" + Convert.ToString(Value, CultureInfo.InvariantCulture);
        }
    }

    public class LoggedEvent
    {
        public readonly string Name;
        public readonly Parameter[] Parameters;

        public LoggedEvent(string name, Parameter[] parameters)
        {
            Name = name;
            Parameters = parameters;
        }
    }

    public static class FirebaseAnalytics
    {
        // Every event logged since the process started, oldest first.
        public static readonly List<LoggedEvent> LoggedEvents = new List<LoggedEvent>();

        // The id last given to SetUserId, or null.
        public static string UserId { get; private set; }

        public static void LogEvent(string name)
        {
            LogEvent(name, new Parameter[0]);
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            LoggedEvents.Add(new LoggedEvent(name, parameters));
            Console.WriteLine(string.Join(" ", new[] { "analytics:", name }.Concat(parameters.Select(p => p.ToString()))));
        }

        public static void SetUserId(string userId)
        {
            UserId = userId;
        }
    }
}
