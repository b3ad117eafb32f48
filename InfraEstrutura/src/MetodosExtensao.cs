/*
 * Extension methods for converting text, dates, enums and collections, plus JSON serialization
 * built on Newtonsoft.Json and MD5 and Base64 helpers. The public ToJson overload builds new
 * settings on each call and skips reference loops. On any failure it logs through Logger and
 * returns an empty string instead of throwing. It calls the private ToJsonContrato when property
 * filters are given. The only shared state is two readonly fields: DataMinima, which IsNull
 * compares against, and CONFIG_JSON_CONVERT, which FromJson uses. The enum helpers read
 * DescriptionAttribute or ChaveXmlAttribute through reflection.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using InfraEstrutura.Json;
using InfraEstrutura.Utils;

namespace InfraEstrutura {
    public static class MetodosExtensao {

        /// <summary>
        /// IsNull treats any date earlier than this, including default(DateTime), as null.
        /// </summary>
        private static readonly DateTime DataMinima = new DateTime(1900, 1, 1);

        /// <summary>
        /// FromJson is the only method here that uses this shared instance.
        /// IgnoreSerializableAttribute makes [Serializable] types use the normal public-member
        /// contract.
        /// </summary>
        private static readonly JsonSerializerSettings CONFIG_JSON_CONVERT = new JsonSerializerSettings {
            ContractResolver = new DefaultContractResolver {
                IgnoreSerializableAttribute = true
            },
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        public static DateTime Truncate(this DateTime dateTime, TimeSpan timeSpan) {
            // Drops the remainder of the ticks modulo the span. For example, 10:47:30 truncated to
            // 15 minutes loses 2:30 and gives 10:45:00. A zero span returns the input unchanged,
            // so it never takes a modulo by zero.
            return timeSpan == TimeSpan.Zero ? dateTime : dateTime.AddTicks(-(dateTime.Ticks % timeSpan.Ticks));
        }

        /// <summary>
        /// "HH:mm:ss" with the hours counted past a day: 25 hours give "25:00:00".
        /// </summary>
        public static string ToHorasMinutosSegundos(this TimeSpan intervalo) {
            // The cast truncates TotalHours, and the format takes the minutes and seconds
            // components. For example, 1 day 1 h 5 min 3 s gives 25.08 hours and the text
            // "25:05:03".
            return string.Format("{0:00}:{1:mm\\:ss}", (int)intervalo.TotalHours, intervalo);
        }

        public static IEnumerable<List<T>> Partition<T>(this IList<T> source, Int32 size) {
            // Yields ceil(Count/size) chunks lazily, each built by Skip/Take from the start. For
            // example, 10 items with size 4 give chunks of 4, 4 and 2. An empty list yields
            // nothing.
            for (int i = 0; i < Math.Ceiling(source.Count / (Double) size); i++)
                yield return new List<T>(source.Skip(size * i).Take(size));
        }

        /// <summary>
        /// Same logic for IList&lt;int&gt;. Overload resolution prefers it over the generic version
        /// for int lists.
        /// </summary>
        public static IEnumerable<List<int>> Partition(this IList<int> source, Int32 size) {
            for (int i = 0; i < Math.Ceiling(source.Count / (Double) size); i++)
                yield return new List<int>(source.Skip(size * i).Take(size));
        }

        public static string ToStringBD(this bool value) {
            // Flag text that ToBool reads back.
            return value ? "T" : "F";
        }

        public static string ToHexaDecimal(this string value) {
            // Writes each UTF-8 byte as two uppercase hex digits. For example, "é" has the bytes
            // C3 A9, which gives "C3A9".
            var hex = Encoding.UTF8.GetBytes(value);
            var builder = new StringBuilder(hex.Length * 2);
            foreach (var b in hex) {
                builder.AppendFormat("{0:X2}", b);
            }
            return builder.ToString();
        }
        public static bool ToBool(this string value) {
            // Only the exact, case-sensitive "T" is true. "t", "true", whitespace and null all
            // give false without throwing.
            return (!string.IsNullOrWhiteSpace(value) && value.Equals("T"));
        }

        public static T FromJson<T>(this string value) {
            return JsonConvert.DeserializeObject<T>(value, CONFIG_JSON_CONVERT);
        }

        public static string ToJson(this object obj, JsonSerializerSettings config) {
            // This overload takes the settings from the caller. A call with only the object binds
            // to the optional-parameter overload below.
            return JsonConvert.SerializeObject(obj, Formatting.None, config);
        }

        public static string GerarMD5(this string value) {
            using (MD5 md5 = MD5.Create()) {
                // Hashes the UTF-8 bytes. The 16-byte digest becomes 32 uppercase hex characters.
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(value));
                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < hash.Length; i++) {
                    sb.Append(hash[i].ToString("X2"));
                }

                return sb.ToString().ToUpper();
            }
        }
        public static string GerarBase64(this string text, Encoding encoding) {
            // The encoding is chosen by the caller, so the same text gives different Base64 for
            // UTF-8 and for UTF-16.
            byte[] data = encoding.GetBytes(text);

            return Convert.ToBase64String(data);
        }

        public static string ToJson(this object obj, bool preservarReferencia = false,
            Dictionary<string, List<string>> listaIgnorados = null, List<string> objetoIgnorado = null) {
            try {
                JsonSerializerSettings config = new JsonSerializerSettings();
                config.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
                // Adds $id/$ref metadata for every object, so repeated instances are written once.
                if (preservarReferencia) {
                    config.PreserveReferencesHandling = PreserveReferencesHandling.All;
                }

                // && binds tighter than ||. Any non-null listaIgnorados takes the filtered path
                // even when it is empty, while objetoIgnorado needs at least one entry.
                if (listaIgnorados != null || objetoIgnorado != null && objetoIgnorado.Count > 0) {
                    string contrato = ToJsonContrato(obj, config, listaIgnorados, objetoIgnorado);
                    // ToJsonContrato returns empty on failure. This retry reuses config, which may
                    // already hold the resolver the helper assigned.
                    if (string.IsNullOrWhiteSpace(contrato)) {
                        contrato = JsonConvert.SerializeObject(obj, Formatting.None, config);
                    }
                    return contrato;
                }
                return JsonConvert.SerializeObject(obj, Formatting.None, config);
            } catch (Exception e) {
                // For types whose full name contains "FcvOP", the log names the calling method and
                // its class, taken from stack frame 1.
                if (obj.GetType().FullName.Contains("FcvOP")) {
                    StackTrace stackTrace = new StackTrace();
                    StackFrame[] stackFrames = stackTrace.GetFrames();
                    StackFrame stackFrameQuemChamou = stackFrames[1];

                    MethodBase methodBase = stackFrameQuemChamou.GetMethod();
                    Exception exception = null;
                    if (obj is System.Collections.IEnumerable) {
                        string msg = string.Format("Erro em uma lista de FVCs, metodo {0}, classe {1}  --> Exception Message: {2},  Exception StackTrace: {3}",
                            methodBase.Name, methodBase.DeclaringType.Name, e.Message, e.StackTrace);
                        exception = new Exception(msg);
                        InfraEstrutura.Logger.Error(exception);
                    } else {
                        // Reads the public Codigo property by reflection, so the log identifies
                        // which object failed.
                        object codigo = obj.GetType().GetProperty("Codigo").GetValue(obj, null);
                        string msg = string.Format("Erro na FVC {0}, metodo {1}, classe {2}  --> Exception Message: {3},  Exception StackTrace: {4}",
                            codigo, methodBase.Name, methodBase.DeclaringType.Name, e.Message, e.StackTrace);
                        exception = new Exception(msg);
                        InfraEstrutura.Logger.Error(exception);
                    }
                    return string.Empty;
                }
                InfraEstrutura.Logger.Error(e);
                return string.Empty;
            }
        }

        /// <summary>
        /// Gera um Json que ignora o prox e referencia o anterior
        /// </summary>
        /// <param name="obj">Objeto a ser Serializado</param>
        /// <returns>Json Do Objeto passado</returns>
        public static string ToJsonComAnterior(this IEnumerable<IComReferencia> obj) {
            try {
                JsonSerializerSettings config = new JsonSerializerSettings();
                config.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
                config.PreserveReferencesHandling = PreserveReferencesHandling.None;

                IComReferencia anterior = null;
                // Each item after the first receives the item before it. The items are changed in
                // place and keep the reference after the call.
                foreach (IComReferencia item in obj) {
                    if (anterior != null) item.PassarReferencia(anterior);
                    anterior = item;
                }

                return JsonConvert.SerializeObject(obj, Formatting.None, config);
            } catch (Exception e) {
                InfraEstrutura.Logger.Error(e);
                return string.Empty;
            }
        }

        /// <summary>
        /// Gera um Json que ignora o anterior e referencia o prox
        /// </summary>
        /// <param name="obj">Objeto a ser Serializado</param>
        /// <returns>Json Do Objeto passado</returns>
        public static string ToJsonComProximo(this IEnumerable<IComReferencia> obj) {
            try {
                JsonSerializerSettings config = new JsonSerializerSettings();
                config.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
                config.PreserveReferencesHandling = PreserveReferencesHandling.None;

                // i is the index of the next item. For A, B, C: A gets B, then B gets C, and C
                // gets none because Count (3) is not greater than 3. Count() and ElementAt run on
                // every pass.
                var i = 1;
                IComReferencia proximo = obj.Count() > i ? obj.ElementAt(i) : null;
                foreach (IComReferencia item in obj) {
                    if (proximo != null) item.PassarReferenciaProximo(proximo);
                    i++;
                    proximo = obj.Count() > i ? obj.ElementAt(i) : null;
                }


                return JsonConvert.SerializeObject(obj, Formatting.None, config);
            } catch (Exception e) {
                InfraEstrutura.Logger.Error(e);
                return string.Empty;
            }
        }

        /// <summary>
        /// This is not an extension method. Every type in the graph must be serializable by
        /// BinaryFormatter, or Serialize throws.
        /// </summary>
        public static T DeepClone<T>(T obj) {
            using (var ms = new MemoryStream()) {
                var formatter = new BinaryFormatter();
                formatter.Serialize(ms, obj);
                // Rewinds the stream so that Deserialize reads from the first byte written.
                ms.Position = 0;

                return (T) formatter.Deserialize(ms);
            }
        }

        /// <summary>
        /// Mutates the settings passed in by the caller. When both lists are given, the
        /// objetoIgnorado resolver replaces the listaIgnorados one because it is assigned second.
        /// </summary>
        private static string ToJsonContrato(object obj, JsonSerializerSettings config, Dictionary<string, List<string>> listaIgnorados = null, List<string> objetoIgnorado = null) {
            try {
                if (listaIgnorados != null) {
                    config.ContractResolver = new ListaIgnoradosContrato(listaIgnorados);
                }
                if (objetoIgnorado != null && objetoIgnorado.Count > 0) {
                    config.ContractResolver = new ListaIgnoradosContrato(objetoIgnorado);
                }
                return JsonConvert.SerializeObject(obj, Formatting.None, config);
            } catch {
                return string.Empty;
            }
        }

        public static T JsonToObject<T>(this string jsonString) where T : class
        {
            T res = null;
            // Null or empty input returns null without calling the deserializer, while whitespace
            // still reaches it. KeyValuePairConverter maps JSON objects with Key and Value to
            // KeyValuePair.
            if (!string.IsNullOrEmpty(jsonString))
            {
                res = JsonConvert.DeserializeObject<T>(jsonString, new KeyValuePairConverter());
            }
            return res;
        }

        public static bool IsNull(this DateTime date) {
            return (date < DataMinima);
        }

        public static bool IsNull(this DateTime? date) {
            bool isNull = true;
            // A nullable without a value counts as null. One with a value uses the 1900 rule.
            if (date.HasValue) isNull = date.Value.IsNull();
            return isNull;
        }

        public static string Descricao(this Enum enumerador) {

            try {
                // Finds the field by the name ToString returns. A combined flags value or an
                // undefined number has no such field, so GetField returns null and the catch gives
                // an empty string.
                FieldInfo fieldInfo = enumerador.GetType().GetField(enumerador.ToString());
                DescriptionAttribute[] attributes = (DescriptionAttribute[]) fieldInfo.GetCustomAttributes(typeof (DescriptionAttribute), false);

                if (attributes.Length > 0)
                    return attributes[0].Description;
                return enumerador.ToString();
            } catch (Exception) {
                
                return string.Empty;
            }
        }

        

        public static string XMLKey(this Enum enumerator) {
            // Same lookup as Descricao, but with no catch, so an exception from the lookup reaches
            // the caller.
            FieldInfo fieldInfo = enumerator.GetType().GetField(enumerator.ToString());
            ChaveXmlAttribute[] attributes = (ChaveXmlAttribute[]) fieldInfo.GetCustomAttributes(typeof (ChaveXmlAttribute), false);

            if (attributes.Length > 0)
                return attributes[0].Chave;
            return enumerator.ToString();
        }

        public static IList<T> Clone<T>(this IList<T> listToClone) where T : ICloneable {
            // Returns a new List. How deep each copy goes depends on the item's own Clone.
            return listToClone.Select(item => (T) item.Clone()).ToList();
        }

        public static bool isEqualsEnum<T>(this string valToCompare, T param) where T : struct {
            try {
                // Enum.Parse is case-sensitive and also accepts numeric text, so "2" matches the
                // member whose value is 2. Null, unknown names or a non-enum T give false.
                if (Enum.Parse(typeof (T), valToCompare).Equals(param)) return true;
                return false;
            } catch (Exception) {
                return false;
            } 
        }

        public static List<T> CloneList<T>(this IEnumerable<T> oldList) {
            // Shallow copy: a new list holding the same element references.
            return new List<T>(oldList);
        }

        /// <summary>
        /// Método que controla a cópia de dados quando o objeto vai ser clonado.
        /// </summary>
        /// <typeparam name="T">Objeto que vai ser clonado</typeparam>
        /// <param name="S">Objeto que vai receber o clone</param>
        /// <returns>Retorna cópia do Objeto</returns>
        public static T GetCopy<T>(this T S) {
            // T needs a public parameterless constructor. Writable properties are copied by
            // reference from S's runtime type, and those whose type name contains "EntitySet" are
            // skipped.
            T TCopy = Activator.CreateInstance<T>();
            foreach (var pr in TCopy.GetType().GetProperties()) {
                if (pr.CanWrite && !pr.PropertyType.Name.Contains("EntitySet")) {
                    var val = S.GetType().GetProperty(pr.Name).GetValue(S, null);
                    pr.SetValue(TCopy, val, null);
                }
            }
            return TCopy;
        }

        public static bool IsBase64String(this string token) {
            token = token.Trim();
            // Needs a length that is a multiple of 4, the Base64 alphabet, and at most three
            // trailing '='. "QUJD" is true, "QUJ" is false, and "" is true.
            return (token.Length % 4 == 0) && System.Text.RegularExpressions.Regex.IsMatch(token, @"^[a-zA-Z0-9\+/]*={0,3}$", System.Text.RegularExpressions.RegexOptions.None);
        }

        public static bool IsJson(this string input) {
            input = input.Trim();
            // Only checks for matching outer brackets, so "{x}" passes.
            return input.StartsWith("{") && input.EndsWith("}")
                   || input.StartsWith("[") && input.EndsWith("]");
        }

        public static Enum GetValueFromDescription(this string description, Type type) {
            // Returns the first public field whose Description matches exactly, case-sensitively.
            // The enum's value__ field has no attribute and is skipped. No match throws
            // ArgumentException.
            foreach (FieldInfo field in type.GetFields()) {
                DescriptionAttribute attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
                if (attribute != null) {
                    if (attribute.Description.Equals(description))
                        return (Enum)field.GetValue(null);
                }
            }
            throw new ArgumentException("Not found. " + description, "description");
        }

        public static T1 GetValueFromDescriptionEnum<T1>(this string description) {
            Type type = typeof(T1);
            foreach (FieldInfo field in type.GetFields()) {
                DescriptionAttribute attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
                if (attribute != null) {
                    if (attribute.Description.Equals(description))
                        return (T1)field.GetValue(null);
                }
            }
            throw new ArgumentException("Not found. " + description, "description");
        }


        public static T GetEnumFromString<T>(this string valor) where T : struct, IConvertible {
            // When nothing matches, this returns default(T) rather than throwing, so a miss looks
            // the same as the enum's zero value.
            foreach (var field in typeof(T).GetFields()) {
                foreach (DescriptionAttribute attribute in field.GetCustomAttributes<DescriptionAttribute>()) {
                    if (attribute.Description.Equals(valor)) return (T)field.GetValue(null);
                }
            }
            return default(T);
        }

        public static string FromHexToDec(this string value) {
            // Parses hex without a "0x" prefix. "FF" gives "255", and "FFFFFFFFFFFFFFFF" wraps to
            // "-1". More than 16 digits overflow.
            return long.Parse(value, System.Globalization.NumberStyles.HexNumber).ToString();
        }

        public static string ToIso8859(this string value) {
            // Encodes with Encoding.Default and decodes as ISO-8859-1. Under a UTF-8 default, "é"
            // (C3 A9) comes back as two characters.
            return Encoding.GetEncoding("ISO-8859-1").GetString(Encoding.Default.GetBytes(value));
        }

        public static List<List<T>> ChunkBy<T>(this IEnumerable<T> source, int chunkSize) {
            // Eager, unlike Partition. Groups by index / chunkSize, so 7 items of size 3 get keys
            // 0,0,0,1,1,1,2 and chunks of 3, 3 and 1. A chunkSize of 0 throws
            // DivideByZeroException for non-empty input.
            return source.Select((x, i) => new { Index = i, Value = x })
                .GroupBy(x => x.Index / chunkSize)
                .Select(x => x.Select(v => v.Value).ToList())
                .ToList();
        }

    }
}
