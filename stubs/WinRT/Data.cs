// Stand-in for WinRT's Windows.Data.Json: a JSON object parsed from text, with its members as JSON values.
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace Windows.Data.Json
{
    public interface IJsonValue
    {
        double GetNumber();
    }

    public sealed class JsonObject : Dictionary<string, IJsonValue>, IJsonValue
    {
        public static JsonObject Parse(string input) => (JsonObject)JsonValue.From(new JavaScriptSerializer().DeserializeObject(input));

        public JsonObject GetNamedObject(string name, JsonObject defaultValue) =>
            TryGetValue(name, out IJsonValue value) && value is JsonObject found ? found : defaultValue;

        public double GetNumber() => throw new global::System.InvalidOperationException("The JSON value is an object.");
    }

    public sealed class JsonValue : IJsonValue
    {
        private readonly object _value;

        private JsonValue(object value)
        {
            _value = value;
        }

        /// <summary>
        /// Numeric strings convert here; WinRT throws for any value that is not a number.
        /// </summary>
        public double GetNumber() => global::System.Convert.ToDouble(_value, global::System.Globalization.CultureInfo.InvariantCulture);

        internal static IJsonValue From(object value)
        {
            if (value is Dictionary<string, object> members)
            {
                var json = new JsonObject();
                foreach (var member in members)
                {
                    json[member.Key] = From(member.Value);
                }
                return json;
            }
            return new JsonValue(value);
        }
    }
}
