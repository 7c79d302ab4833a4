// Stand-in for the Firebase SDK's Firebase.RemoteConfig, a replacement for the server: FetchAsync
// reads the fetched values from the JSON object file at FetchSourcePath (key -> value; a string
// value is taken as it is, any other value as its JSON text). ActivateFetched makes them visible
// and keeps them under persistentDataPath for later launches; GetValue answers the activated value,
// else the default, else an empty value.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus
    {
        Success,
        Failure,
        Pending
    }

    public enum FetchFailureReason
    {
        Error,
        Throttled
    }

    public class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus = LastFetchStatus.Pending;
        public FetchFailureReason LastFetchFailureReason;
    }

    public struct ConfigValue
    {
        readonly string value;

        public ConfigValue(string value)
        {
            this.value = value;
        }

        public string StringValue
        {
            get { return value ?? string.Empty; }
        }

        public long LongValue
        {
            get { return StringValue.Length == 0 ? 0 : long.Parse(StringValue, CultureInfo.InvariantCulture); }
        }

        public double DoubleValue
        {
            get { return StringValue.Length == 0 ? 0 : double.Parse(StringValue, CultureInfo.InvariantCulture); }
        }

        public bool BooleanValue
        {
            get { return StringValue.Equals("true", StringComparison.OrdinalIgnoreCase) || StringValue == "1"; }
        }
    }

    public static class FirebaseRemoteConfig
    {
        // The JSON file FetchAsync reads; set by the host. Unset or missing, a fetch fails.
        public static string FetchSourcePath;

        static readonly ConfigInfo info = new ConfigInfo();
        static Dictionary<string, string> defaults = new Dictionary<string, string>();
        static Dictionary<string, string> fetched;
        static Dictionary<string, string> activated;

        // Activated values stay on the device, as the SDK keeps them, for the next launch.
        static string ActivatedPath
        {
            get { return Path.Combine(UnityEngine.Application.persistentDataPath, "remoteconfig-activated.json"); }
        }

        static Dictionary<string, string> Activated
        {
            get
            {
                if (activated == null)
                    activated = File.Exists(ActivatedPath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(ActivatedPath))
                        : new Dictionary<string, string>();
                return activated;
            }
        }

        public static ConfigInfo Info
        {
            get { return info; }
        }

        public static void SetDefaults(IDictionary<string, object> defaults)
        {
            FirebaseRemoteConfig.defaults = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> pair in defaults)
            {
                // A TextAsset stands for its text, as its ToString gives it.
                FirebaseRemoteConfig.defaults[pair.Key] = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
            }
        }

        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            if (string.IsNullOrEmpty(FetchSourcePath) || !File.Exists(FetchSourcePath))
            {
                info.LastFetchStatus = LastFetchStatus.Failure;
                info.LastFetchFailureReason = FetchFailureReason.Error;
                return Task.CompletedTask;
            }
            fetched = new Dictionary<string, string>();
            foreach (KeyValuePair<string, JToken> pair in JObject.Parse(File.ReadAllText(FetchSourcePath)))
            {
                fetched[pair.Key] = pair.Value.Type == JTokenType.String
                    ? (string)pair.Value
                    : pair.Value.ToString(Formatting.None);
            }
            info.LastFetchStatus = LastFetchStatus.Success;
            return Task.CompletedTask;
        }

        public static void ActivateFetched()
        {
            if (fetched != null)
            {
                activated = fetched;
                fetched = null;
                File.WriteAllText(ActivatedPath, JsonConvert.SerializeObject(activated));
            }
        }

        public static ConfigValue GetValue(string key)
        {
            string value;
            if (Activated.TryGetValue(key, out value) || defaults.TryGetValue(key, out value))
            {
                return new ConfigValue(value);
            }
            return new ConfigValue(string.Empty);
        }

        public static ConfigValue GetValue(string key, string configNamespace)
        {
            return GetValue(key);
        }
    }
}
