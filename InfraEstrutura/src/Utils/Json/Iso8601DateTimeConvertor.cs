/*
 * Writes DateTime as ISO 8601 text with hundredths of a second and a UTC offset, and reads it back
 * with DateTime.Parse.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace InfraEstrutura.Utils.Json
{
    public class Iso8601DateTimeConvertor : DateTimeConverterBase
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return DateTime.Parse(reader.Value.ToString());
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // ff truncates rather than rounds: 14:05:09.127 at offset -03:00 becomes
            // T14:05:09.12-03:00.
            writer.WriteValue(((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss.ffzzz"));
        }
    }
}
