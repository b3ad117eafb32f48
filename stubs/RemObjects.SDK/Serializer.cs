// Stands in for RemObjects SDK's Serializer: writes and reads the named values of one record (the
// parameters of a message or the fields of a ComplexType) into a JSON object. A ComplexType goes in
// as a nested object written field by field by its own WriteComplex, and comes back through the
// TypeActivator its Remotable attribute names and its ReadComplex; arrays go element by element;
// any other object goes through Json.NET.
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RemObjects.SDK.Types;

namespace RemObjects.SDK
{
    public class Serializer
    {
        #region Atributos

        private static readonly JsonSerializer Json = JsonSerializer.Create(new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind
        });

        private readonly JObject registro;

        #endregion

        #region Construtor

        public Serializer(JObject registro)
        {
            this.registro = registro;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Tells a ComplexType which of its two field orders to use. Values are kept by name here,
        /// so either order reads back what the other wrote.
        /// </summary>
        public bool RecordStrictOrder { get; set; }

        public JObject Registro
        {
            get { return registro; }
        }

        #endregion

        #region Escrita

        public void WriteInt32(string aName, int aValue)
        {
            registro[aName] = aValue;
        }

        public void WriteDouble(string aName, double aValue)
        {
            registro[aName] = aValue;
        }

        public void WriteBoolean(string aName, bool aValue)
        {
            registro[aName] = aValue;
        }

        public void WriteDateTime(string aName, DateTime aValue)
        {
            registro[aName] = aValue;
        }

        public void WriteGuid(string aName, Guid aValue)
        {
            registro[aName] = aValue.ToString();
        }

        public void WriteUtf8String(string aName, string aValue)
        {
            registro[aName] = aValue;
        }

        public void WriteWideString(string aName, string aValue)
        {
            registro[aName] = aValue;
        }

        public void WriteAnsiString(string aName, string aValue)
        {
            registro[aName] = aValue;
        }

        public void Write(string aName, object aValue, Type aType, StreamingFormat aFormat)
        {
            registro[aName] = Escrever(aValue, aType);
        }

        private JToken Escrever(object valor, Type tipo)
        {
            if (valor == null)
                return JValue.CreateNull();

            var complexo = valor as ComplexType;
            if (complexo != null)
            {
                var campos = new JObject();
                complexo.WriteComplex(new Serializer(campos) { RecordStrictOrder = RecordStrictOrder });
                return campos;
            }

            var binario = valor as Binary;
            if (binario != null)
                return Convert.ToBase64String(binario.ToArray());

            var lista = valor as Array;
            if (lista != null && !(valor is byte[]))
            {
                var tipoItem = tipo.IsArray ? tipo.GetElementType() : valor.GetType().GetElementType();
                var itens = new JArray();
                foreach (var item in lista)
                    itens.Add(Escrever(item, tipoItem));
                return itens;
            }

            if (valor is Enum)
                return valor.ToString();

            return JToken.FromObject(valor, Json);
        }

        #endregion

        #region Leitura

        public int ReadInt32(string aName)
        {
            return (int)Read(aName, typeof(int), StreamingFormat.Default);
        }

        public double ReadDouble(string aName)
        {
            return (double)Read(aName, typeof(double), StreamingFormat.Default);
        }

        public bool ReadBoolean(string aName)
        {
            return (bool)Read(aName, typeof(bool), StreamingFormat.Default);
        }

        public DateTime ReadDateTime(string aName)
        {
            return (DateTime)Read(aName, typeof(DateTime), StreamingFormat.Default);
        }

        public Guid ReadGuid(string aName)
        {
            return (Guid)Read(aName, typeof(Guid), StreamingFormat.Default);
        }

        public string ReadUtf8String(string aName)
        {
            return (string)Read(aName, typeof(string), StreamingFormat.Utf8String);
        }

        public string ReadWideString(string aName)
        {
            return (string)Read(aName, typeof(string), StreamingFormat.WideString);
        }

        public string ReadAnsiString(string aName)
        {
            return (string)Read(aName, typeof(string), StreamingFormat.AnsiString);
        }

        /// <summary>
        /// A name the peer did not send reads as the type's default (0, false, null,
        /// DateTime.MinValue), as an unset field of a fresh record would.
        /// </summary>
        public object Read(string aName, Type aType, StreamingFormat aFormat)
        {
            return Ler(registro[aName], aType);
        }

        private object Ler(JToken valor, Type tipo)
        {
            if (valor == null || valor.Type == JTokenType.Null)
                return tipo.IsValueType ? System.Activator.CreateInstance(tipo) : null;

            if (typeof(ComplexType).IsAssignableFrom(tipo))
            {
                var complexo = (ComplexType)Criar(tipo);
                complexo.ReadComplex(new Serializer((JObject)valor) { RecordStrictOrder = RecordStrictOrder });
                return complexo;
            }

            if (tipo == typeof(Binary))
                return new Binary(Convert.FromBase64String((string)valor));

            if (tipo.IsArray && tipo != typeof(byte[]))
            {
                var itens = (JArray)valor;
                var tipoItem = tipo.GetElementType();
                var lista = Array.CreateInstance(tipoItem, itens.Count);
                for (int i = 0; i < itens.Count; i++)
                    lista.SetValue(Ler(itens[i], tipoItem), i);
                return lista;
            }

            return valor.ToObject(tipo, Json);
        }

        /// <summary>
        /// The empty instance comes from the activator the type's Remotable attribute names, or from
        /// its parameterless constructor when it names none.
        /// </summary>
        private static object Criar(Type tipo)
        {
            var remotavel = tipo.GetCustomAttribute<RemotableAttribute>(false);
            if (remotavel != null && remotavel.ActivatorClass != null)
                return ((TypeActivator)System.Activator.CreateInstance(remotavel.ActivatorClass)).CreateInstance();
            return System.Activator.CreateInstance(tipo);
        }

        #endregion
    }
}
