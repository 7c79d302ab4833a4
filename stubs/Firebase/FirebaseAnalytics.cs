// Stand-in for the Firebase SDK's Firebase.Analytics: records each event with its parameters by
// printing it to standard output as "analytics: <name> k=v k=v". Sends nothing.
using System;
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

    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            LogEvent(name, new Parameter[0]);
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Console.WriteLine(string.Join(" ", new[] { "analytics:", name }.Concat(parameters.Select(p => p.ToString()))));
        }

        public static void SetUserId(string userId)
        {
        }
    }
}
