// Stands in for Apache.NMS's PrimitiveMap implementation: the string properties of a message, kept
// by name.
using System.Collections.Generic;

namespace Apache.NMS.ActiveMQ
{
    public class PrimitiveMap : IPrimitiveMap
    {
        internal Dictionary<string, string> Valores { get; } = new Dictionary<string, string>();

        public string GetString(string key)
        {
            return Valores.TryGetValue(key, out var valor) ? valor : null;
        }

        public void SetString(string key, string value)
        {
            Valores[key] = value;
        }
    }
}
