/*
 * Instance version of the map settings: each object carries its own map type and key, filled by a
 * constructor or by SetMap and SetMapType, instead of sharing static state. KeyConfiguracaoGerais
 * builds the per-company cache key; for example, company 7 gives "ConfiguracaoGeral-Empresa7".
 */
using Contexto.Comum.Entidades;
using Dominio.Comum.Enumeradores;
using InfraEstrutura;

namespace Area.Comum.Models
{
    /// <summary>
    /// Para não dar problema com alteração de variável estática em websites, criei essa classe inédita para guardar as configurações que dependem de uma inicialização. 
    /// </summary>
    public class ConfiguracoesGeraisCache
    {
        /// <summary>
        /// Leaves MapType at the enum's default value and Key null until a setter runs.
        /// </summary>
        public ConfiguracoesGeraisCache()
        {
        }

        public ConfiguracoesGeraisCache(EmpresaMapa empresaMapa)
        {
            // Same effect as calling SetMap on an empty instance.
            SetMap(empresaMapa);
        }

        public ConfiguracoesGeraisCache(EMapType type)
        {
            SetMapType(type);
        }

        public EMapType MapType { get; private set; }

        public string Key { get; private set; }

        public bool UsarGoogleParaGeoCode { get { return MapType == EMapType.Google; } }

        public string HereMapId { get; private set; }

        public string HereMapCode { get; private set; }

        public void SetMapType(string type)
        {
            MapType = (EMapType)InfraEstrutura.MetodosExtensao.GetValueFromDescription(type, typeof(EMapType));
        }

        public void SetMapType(EMapType type)
        {
            MapType = type;
        }

        public void SetMap(EmpresaMapa empresaMapa)
        {
            // Key is copied as given and Tipo is converted from text; a null empresaMapa throws on
            // this line.
            Key = empresaMapa.Chave;
            SetMapType(empresaMapa.Tipo);
        }

        public static string KeyConfiguracaoGerais(int codigoEmpresa)
        {
            return $"ConfiguracaoGeral-Empresa{codigoEmpresa}";
        }
    }
}
