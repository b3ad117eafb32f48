/*
 * Reads and writes enums in JSON by their descriptions rather than by name or number, through the
 * Descricao and GetValueFromDescription extensions.
 */
using InfraEstrutura.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace InfraEstrutura.Utils.Json
{
    public class DescricaoEnumConverter : StringEnumConverter
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // reader.Value holds the raw token, so a JSON null makes ToString throw.
            return reader.Value.ToString().GetValueFromDescription(objectType);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(((Enum)value).Descricao());
        }
    }
}
