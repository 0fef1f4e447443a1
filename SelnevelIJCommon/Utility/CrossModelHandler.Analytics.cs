using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Selnevel.IJ.Common.Utility
{
    /// <summary>
    /// The analytics: GA events (Measurement Protocol) and the ALM usage record, each sent to its server only
    /// with the user's consent.
    /// </summary>
    public static partial class CrossModelHandler
    {
        private static readonly HttpClient analyticsClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        private static int sendsInFlight;

        private static bool isAppAnalyzeAgreed;

        private static AppAnalyzeSetup appAnalyze;

        private static bool isAgreeSendAlm;

        private static string almLibPath;

        private static IReadOnlyDictionary<string, Func<string>> almTagActions;

        private static string almAppName;

        private static string almUrl;

        /// <summary>
        /// Sets whether the user agreed to the app's analytics (GA).
        /// </summary>
        public static void SetAppAnalyzeAgreement(bool isAgreed) => isAppAnalyzeAgreed = isAgreed;

        /// <summary>
        /// Sets up the GA events: where they go (a URL; or a folder, where each event is written to a file),
        /// the measurement's ID and secret, the client, each event's parameters and the user properties.
        /// </summary>
        public static void InitializeAppAnalyze(string url, string outputFolder, string measurementId, string apiSecret, string clientId,
            IReadOnlyDictionary<string, Func<Dictionary<string, object>>> eventParams, Func<IReadOnlyDictionary<string, string>> userProperties)
        {
            appAnalyze = new AppAnalyzeSetup
            {
                Url = url,
                OutputFolder = outputFolder,
                MeasurementId = measurementId,
                ApiSecret = apiSecret,
                ClientId = clientId,
                EventParams = eventParams,
                UserProperties = userProperties,
            };
        }

        /// <summary>
        /// Collects the event's parameters (with those given) and sends the event; nothing without the user's
        /// consent, nothing for an event whose parameters come out empty.
        /// </summary>
        public static void CollectAndSendGaEvent(string eventName, Dictionary<string, object> eventParams = null)
        {
            var setup = appAnalyze;
            if (!isAppAnalyzeAgreed || setup == null || string.IsNullOrEmpty(eventName))
            {
                return;
            }

            try
            {
                var parameters = new Dictionary<string, object>();
                if (setup.EventParams != null && setup.EventParams.TryGetValue(eventName, out var collect))
                {
                    var collected = collect?.Invoke();
                    if (collected == null)
                    {
                        return;
                    }

                    foreach (var pair in collected)
                    {
                        parameters[pair.Key] = pair.Value;
                    }
                }

                foreach (var pair in eventParams ?? new Dictionary<string, object>())
                {
                    parameters[pair.Key] = pair.Value;
                }

                var body = new Dictionary<string, object>
                {
                    ["client_id"] = setup.ClientId,
                    ["user_properties"] = (setup.UserProperties?.Invoke() ?? new Dictionary<string, string>())
                        .ToDictionary(p => p.Key, p => (object)new Dictionary<string, object> { ["value"] = p.Value }),
                    ["events"] = new object[] { new Dictionary<string, object> { ["name"] = eventName, ["params"] = parameters } },
                };

                if (!string.IsNullOrEmpty(setup.OutputFolder))
                {
                    Directory.CreateDirectory(setup.OutputFolder);
                    File.WriteAllText(Path.Combine(setup.OutputFolder, $"{DateTime.Now:yyyyMMddHHmmssfff}_{eventName}.json"), ToJson(body));
                    return;
                }

                Send($"{setup.Url}?measurement_id={Uri.EscapeDataString(setup.MeasurementId ?? string.Empty)}&api_secret={Uri.EscapeDataString(setup.ApiSecret ?? string.Empty)}", ToJson(body));
            }
            catch (Exception ex)
            {
                TraceLog($"GA event {eventName} not sent: {ex.Message}");
            }
        }

        /// <summary>
        /// Whether analytics sent are still on their way.
        /// </summary>
        public static bool IsAppAnalyzeSendRemains() => Volatile.Read(ref sendsInFlight) > 0;

        /// <summary>
        /// Sets whether the user agreed to the ALM usage record.
        /// </summary>
        public static void SetIsAgreeSendALM(bool isAgreed) => isAgreeSendAlm = isAgreed;

        /// <summary>
        /// Sets the ALM library the record goes with (it is named in the record).
        /// </summary>
        public static void SetAlmLibPath(string path) => almLibPath = path;

        /// <summary>
        /// Sets up the ALM record: its tags and how each tag's value is had, the application's name and the
        /// URL the record goes to.
        /// </summary>
        public static void InitializeAlm(IReadOnlyDictionary<string, Func<string>> tagActions, string appName, string url)
        {
            almTagActions = tagActions;
            almAppName = appName;
            almUrl = url;
        }

        /// <summary>
        /// Collects the value of each ALM tag and sends the record; nothing without the user's consent.
        /// </summary>
        public static void CollectAndSendAlm()
        {
            var actions = almTagActions;
            if (!isAgreeSendAlm || actions == null || string.IsNullOrEmpty(almUrl))
            {
                return;
            }

            var tags = new Dictionary<string, object>();
            foreach (var pair in actions)
            {
                try
                {
                    tags[pair.Key] = pair.Value?.Invoke();
                }
                catch (Exception ex)
                {
                    TraceLog($"ALM tag {pair.Key}: {ex.Message}");
                }
            }

            var record = new Dictionary<string, object> { ["app"] = almAppName, ["lib"] = almLibPath, ["tags"] = tags };
            Send(almUrl, ToJson(record));
        }

        /// <summary>
        /// Stops the packet capture of the debug runs; this program starts none, so there is none to stop.
        /// </summary>
        public static void StopPacketCapture()
        {
        }

        private static void Send(string url, string json)
        {
            Interlocked.Increment(ref sendsInFlight);
            Task.Run(async () =>
            {
                try
                {
                    using (var content = new StringContent(json, Encoding.UTF8, "application/json"))
                    using (var response = await analyticsClient.PostAsync(url, content).ConfigureAwait(false))
                    {
                        TraceLog($"Analytics sent to {url}: {(int)response.StatusCode}");
                    }
                }
                catch (Exception ex)
                {
                    TraceLog($"Analytics not sent to {url}: {ex.Message}");
                }
                finally
                {
                    Interlocked.Decrement(ref sendsInFlight);
                }
            });
        }

        /// <summary>
        /// JSON of dictionaries, lists, strings, numbers and booleans (other values as their text).
        /// </summary>
        private static string ToJson(object value)
        {
            switch (value)
            {
                case null:
                    return "null";
                case bool b:
                    return b ? "true" : "false";
                case string s:
                    return "\"" + string.Concat(s.Select(c => c == '"' || c == '\\' ? "\\" + c : c < ' ' ? $"\\u{(int)c:x4}" : c.ToString())) + "\"";
                case IDictionary dictionary:
                    return "{" + string.Join(",", dictionary.Keys.Cast<object>().Select(k => ToJson(Convert.ToString(k, CultureInfo.InvariantCulture)) + ":" + ToJson(dictionary[k]))) + "}";
                case IEnumerable list:
                    return "[" + string.Join(",", list.Cast<object>().Select(ToJson)) + "]";
                case IFormattable number when !(value is Enum):
                    return number.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return ToJson(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }

        private sealed class AppAnalyzeSetup
        {
            public string Url;
            public string OutputFolder;
            public string MeasurementId;
            public string ApiSecret;
            public string ClientId;
            public IReadOnlyDictionary<string, Func<Dictionary<string, object>>> EventParams;
            public Func<IReadOnlyDictionary<string, string>> UserProperties;
        }
    }
}
