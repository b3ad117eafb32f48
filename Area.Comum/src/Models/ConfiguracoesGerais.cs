/*
 * Keeps the active map type and map key in static members, so one value is shared by the whole
 * process and the last SetMap or SetMapType call wins for every caller. SetMap copies a company
 * map record's Chave and converts its Tipo text to EMapType.
 */
using Contexto.Comum.Entidades;
using Dominio.Comum.Enumeradores;
using InfraEstrutura;

namespace Area.Comum.Models
{
    public static class ConfiguracoesGerais
    {
        private static EMapType _mapType { get; set; }

        private static string _key { get; set; }

        /// <summary>
        /// Computed on each read from _mapType, so it follows any later SetMapType call.
        /// </summary>
        public static bool UsarGoogleParaGeoCode { get { return _mapType == EMapType.Google; } }

        public static string HereMapId { get; set; }

        public static string HereMapCode { get; set; }

        public static void SetMapType(string type)
        {
            _mapType = (EMapType)InfraEstrutura.MetodosExtensao.GetValueFromDescription(type, typeof(EMapType));
        }

        public static void SetMapType(EMapType type)
        {
            _mapType = type;
        }

        public static EMapType GetMapType()
        {
            return _mapType;
        }

        public static string GetKeyMap()
        {
            return _key;
        }

        public static void SetMap(EmpresaMapa empresaMapa)
        {
            _key = empresaMapa.Chave;
            SetMapType(empresaMapa.Tipo);
        }
    }
}
