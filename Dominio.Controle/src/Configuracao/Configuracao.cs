/*
 * Holds domain-wide settings: a fixed domain name and one shared JSON formatter built on first
 * request and reused on every later call. Its Newtonsoft settings write no reference metadata and
 * skip looping references.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Dominio.Controle.Configuracao
{
    public static class Configuracao
    {
        private static System.Net.Http.Formatting.JsonMediaTypeFormatter jsonServiceRest;

        public static String GetDomainName()
        {
            return "Controle";
        }

        public static System.Net.Http.Formatting.JsonMediaTypeFormatter GetConfiguracaoJsonFormatter()
        {
            if (jsonServiceRest == null)
            {
                jsonServiceRest = new System.Net.Http.Formatting.JsonMediaTypeFormatter();
                jsonServiceRest.SerializerSettings = new JsonSerializerSettings();
                jsonServiceRest.SerializerSettings.PreserveReferencesHandling = PreserveReferencesHandling.None;
                // Ignore skips a property that leads back to an object already being written
                // instead of throwing, so entity graphs with back references still serialize.
                jsonServiceRest.SerializerSettings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
                jsonServiceRest.SerializerSettings.MaxDepth = 50000;
                // With IgnoreSerializableAttribute set, types marked [Serializable] are written
                // through their public properties rather than their private fields.
                jsonServiceRest.SerializerSettings.ContractResolver = new DefaultContractResolver { IgnoreSerializableAttribute = true };                

            }

            return jsonServiceRest;
        }
    }
}
