/*
 * Supplies the domain name and one shared Json.NET setup for this domain. The two getters both
 * create a single static JsonMediaTypeFormatter the first time either of them is called, using
 * identical settings. Later calls return that same formatter, or its same settings object, so a
 * change one caller makes is seen by every other caller.
 */
using System.Net.Http.Formatting;
using Newtonsoft.Json;
using InfraEstrutura.Config;
using Dominio.DemandaTarefa.Comandos;
using Dominio.DemandaTarefa.Selectors;
using Newtonsoft.Json.Serialization;
namespace Dominio.DemandaTarefa.Configuracao
{
    public static class Configuracao
    {
        private static JsonMediaTypeFormatter jsonServiceRest;
        public static string GetDomainName()
        {
            return "DemandaTarefa";
        }

        public static JsonMediaTypeFormatter GetConfiguracaoJsonFormatter()
        {
            if (jsonServiceRest == null)
            {
                jsonServiceRest = new JsonMediaTypeFormatter();
                jsonServiceRest.SerializerSettings = new Newtonsoft.Json.JsonSerializerSettings();
                // No $id/$ref metadata is written, and reference loops are skipped instead of
                // raising an error. MaxDepth is set very high so deep graphs are not cut off, and
                // the [Serializable] attribute is ignored, so those types are serialized by their
                // public members.
                jsonServiceRest.SerializerSettings.PreserveReferencesHandling = Newtonsoft.Json.PreserveReferencesHandling.None;
                jsonServiceRest.SerializerSettings.ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore;
                jsonServiceRest.SerializerSettings.MaxDepth = 50000;
                jsonServiceRest.SerializerSettings.ContractResolver = new DefaultContractResolver()
                {
                    IgnoreSerializableAttribute = true
                };

                
            }


            return jsonServiceRest;
        }

        public static JsonSerializerSettings GetConfiguracaoJsonFormatterSettings()
        {
            // The settings are built the same way as above. If the formatter already exists, its
            // current SerializerSettings instance is returned, not a copy.
            if (jsonServiceRest == null)
            {
                jsonServiceRest = new JsonMediaTypeFormatter();
                jsonServiceRest.SerializerSettings = new Newtonsoft.Json.JsonSerializerSettings();
                jsonServiceRest.SerializerSettings.PreserveReferencesHandling = Newtonsoft.Json.PreserveReferencesHandling.None;
                jsonServiceRest.SerializerSettings.ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore;
                jsonServiceRest.SerializerSettings.MaxDepth = 50000;
                jsonServiceRest.SerializerSettings.ContractResolver = new DefaultContractResolver()
                {
                    IgnoreSerializableAttribute = true
                };
            }

            return jsonServiceRest.SerializerSettings;

        }

        
    }
}
