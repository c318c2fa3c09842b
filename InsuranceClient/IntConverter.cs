/*
 * Reads JSON values as int, treating null or an empty string as 0, and writes int or long values
 * back as JSON strings.
 */
using System;
using Newtonsoft.Json;

namespace InsuranceClient
{
    class IntConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value == null) return 0;
            if (reader.Value is string && ((string)reader.Value).Length == 0) return 0;
            // Convert.ToInt32 takes numeric strings as well as boxed numbers, so both "42" and 42L
            // give 42.
            return Convert.ToInt32(reader.Value);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is int || value is long)
            {
                // For example, 5 is written as "5". Any other value, null included, is written as
                // "".
                writer.WriteValue(value.ToString());
            }
            else
            {
                writer.WriteValue("");
            }
        }
    }
}
