/*
 * Builds cache key strings for one codigoEmpresa by putting that number into the {0} slot of a
 * fixed per-table template with string.Format. Each getter uses its own template, so code that
 * stores data and code that later reads it must call the same getter with the same codigoEmpresa
 * to reach the same entry. Every template ends in _CODIGO_{0} or _CODIGO_GRUPO_{0}, each has a
 * distinct prefix, and the number text never contains letters. As a result, no two getter and
 * codigoEmpresa pairs produce the same key.
 */
using InfraEstrutura;

namespace Dominio.DemandaTarefa.Especificacao
{
    /// <summary>
    /// Holds no state; every member is static, so callers use the getters directly without creating
    /// an instance.
    /// </summary>
    public class GerarChaveCache
    {
        /// <summary>
        /// Each template has a single placeholder, {0}, which is filled with codigoEmpresa; the
        /// text before it keeps one table's keys apart from another's.
        /// </summary>
        private static string CHAVE_FISCAIS_TABELAS_VERTICAIS_CODIGO_GRUPO = "CHAVE_FISCAIS_TABELAS_VERTICAIS_CODIGO_GRUPO_{0}";

        /// <summary>
        /// Differs from the _GRUPO_ template above only by that segment, so the two keys for the
        /// same table and company stay in separate cache entries.
        /// </summary>
        private static string CHAVE_FISCAIS_TABELAS_VERTICAIS_CODIGO = "CHAVE_FISCAIS_TABELAS_VERTICAIS_CODIGO_{0}";

        private static string CHAVE_EQUIPES_TABELAS_VERTICAIS_CODIGO_GRUPO = "CHAVE_EQUIPES_TABELAS_VERTICAIS_CODIGO_GRUPO_{0}";

        private static string CHAVE_EQUIPES_TABELAS_VERTICAIS_CODIGO = "CHAVE_EQUIPES_TABELAS_VERTICAIS_CODIGO_{0}";

        private static string CHAVE_MACRO_SETORES_TABELAS_VERTICAIS_CODIGO_GRUPO = "CHAVE_MACRO_SETORES_TABELAS_VERTICAIS_CODIGO_GRUPO_{0}";

        private static string CHAVE_MACRO_SETORES_TABELAS_VERTICAIS_CODIGO = "CHAVE_MACRO_SETORES_TABELAS_VERTICAIS_CODIGO_{0}";

        private static string CHAVE_REGIOES_TABELAS_VERTICAIS_CODIGO_GRUPO = "CHAVE_REGIOES_TABELAS_VERTICAIS_CODIGO_GRUPO_{0}";

        private static string CHAVE_REGIOES_TABELAS_VERTICAIS_CODIGO = "CHAVE_REGIOES_TABELAS_VERTICAIS_CODIGO_{0}";

        private static string CHAVE_BAIRROS_TABELAS_VERTICAIS_CODIGO_GRUPO = "CHAVE_BAIRROS_TABELAS_VERTICAIS_CODIGO_GRUPO_{0}";

        private static string CHAVE_BAIRROS_TABELAS_VERTICAIS_CODIGO = "CHAVE_BAIRROS_TABELAS_VERTICAIS_CODIGO_{0}";

        private static string CHAVE_SETORES_TABELAS_VERTICAIS_CODIGO_GRUPO = "CHAVE_SETORES_TABELAS_VERTICAIS_CODIGO_GRUPO_{0}";

        private static string CHAVE_SETORES_TABELAS_VERTICAIS_CODIGO = "CHAVE_SETORES_TABELAS_VERTICAIS_CODIGO_{0}";

        private static string CHAVE_TIPOS_SERVICOS_TABELAS_VERTICAIS_CODIGO = "CHAVE_TIPOS_SERVICOS_TABELAS_VERTICAIS_CODIGO_{0}";

        private static string CHAVE_TIPOS_SERVICOS_TABELAS_VERTICAIS_CODIGO_GRUPO = "CHAVE_TIPOS_SERVICOS_TABELAS_VERTICAIS_CODIGO_GRUPO_{0}";

        private static string CHAVE_SUB_TIPOS_SERVICOS_TABELAS_VERTICAIS_CODIGO = "CHAVE_SUB_TIPOS_SERVICOS_TABELAS_VERTICAIS_CODIGO_{0}";

        private static string CHAVE_SUB_TIPOS_SERVICOS_TABELAS_VERTICAIS_CODIGO_GRUPO = "CHAVE_SUB_TIPOS_SERVICOS_TABELAS_VERTICAIS_CODIGO_GRUPO_{0}";

        /// <summary>
        /// Read by the GetChaveTiposFiscaisServicos getters below; the resulting key text has no
        /// SERVICOS segment.
        /// </summary>
        private static string CHAVE_TIPOS_FISCAIS_TABELAS_VERTICAIS_CODIGO_GRUPO = "CHAVE_TIPOS_FISCAIS_TABELAS_VERTICAIS_CODIGO_GRUPO_{0}";

        private static string CHAVE_TIPOS_FISCAIS_TABELAS_VERTICAIS_CODIGO = "CHAVE_TIPOS_FISCAIS_TABELAS_VERTICAIS_CODIGO_{0}";

        /// <summary>
        /// MEDIDAS and COLABORADOR have only the _GRUPO_ form; neither has a _CODIGO_{0} template
        /// or getter.
        /// </summary>
        private static string CHAVE_MEDIDAS_TABELAS_VERTICAIS_CODIGO_GRUPO = "CHAVE_MEDIDAS_TABELAS_VERTICAIS_CODIGO_GRUPO_{0}";

        private static string CHAVE_COLABORADOR_TABELAS_VERTICAIS_CODIGO_GRUPO = "CHAVE_COLABORADOR_TABELAS_VERTICAIS_CODIGO_GRUPO_{0}";

        /// <summary>
        /// Example: codigoEmpresa 12 gives "CHAVE_FISCAIS_TABELAS_VERTICAIS_CODIGO_GRUPO_12"; a
        /// negative code keeps its sign as formatted by the current culture, so -3 ends in _-3.
        /// </summary>
        public static string GetChaveFiscaisCodigoGrupo(int codigoEmpresa)
        {
            return string.Format(CHAVE_FISCAIS_TABELAS_VERTICAIS_CODIGO_GRUPO, codigoEmpresa);
        }

        /// <summary>
        /// For 12 this yields "CHAVE_FISCAIS_TABELAS_VERTICAIS_CODIGO_12", which cannot equal a
        /// _GRUPO_ key for any company because the number part holds no letters.
        /// </summary>
        public static string GetChaveFiscaisCodigo(int codigoEmpresa)
        {
            return string.Format(CHAVE_FISCAIS_TABELAS_VERTICAIS_CODIGO, codigoEmpresa);
        }

        public static string GetChaveEquipesCodigoGrupo(int codigoEmpresa)
        {
            return string.Format(CHAVE_EQUIPES_TABELAS_VERTICAIS_CODIGO_GRUPO, codigoEmpresa);
        }

        public static string GetChaveEquipesCodigo(int codigoEmpresa)
        {
            return string.Format(CHAVE_EQUIPES_TABELAS_VERTICAIS_CODIGO, codigoEmpresa);
        }

        public static string GetChaveMacroSetoresCodigoGrupo(int codigoEmpresa)
        {
            return string.Format(CHAVE_MACRO_SETORES_TABELAS_VERTICAIS_CODIGO_GRUPO, codigoEmpresa);
        }

        public static string GetChaveMacroSetoresCodigo(int codigoEmpresa)
        {
            return string.Format(CHAVE_MACRO_SETORES_TABELAS_VERTICAIS_CODIGO, codigoEmpresa);
        }

        public static string GetChaveRegioesCodigoGrupo(int codigoEmpresa)
        {
            return string.Format(CHAVE_REGIOES_TABELAS_VERTICAIS_CODIGO_GRUPO, codigoEmpresa);
        }

        public static string GetChaveRegioesCodigo(int codigoEmpresa)
        {
            return string.Format(CHAVE_REGIOES_TABELAS_VERTICAIS_CODIGO, codigoEmpresa);
        }

        public static string GetChaveBairrosCodigoGrupo(int codigoEmpresa)
        {
            return string.Format(CHAVE_BAIRROS_TABELAS_VERTICAIS_CODIGO_GRUPO, codigoEmpresa);
        }

        public static string GetChaveBairrosCodigo(int codigoEmpresa)
        {
            return string.Format(CHAVE_BAIRROS_TABELAS_VERTICAIS_CODIGO, codigoEmpresa);
        }

        public static string GetChaveSetoresCodigoGrupo(int codigoEmpresa)
        {
            return string.Format(CHAVE_SETORES_TABELAS_VERTICAIS_CODIGO_GRUPO, codigoEmpresa);
        }

        public static string GetChaveSetoresCodigo(int codigoEmpresa)
        {
            return string.Format(CHAVE_SETORES_TABELAS_VERTICAIS_CODIGO, codigoEmpresa);
        }

        /// <summary>
        /// Here the _CODIGO_ getter comes before the _GRUPO_ one; declaration order has no effect
        /// on the keys produced.
        /// </summary>
        public static string GetChaveTiposServicosCodigo(int codigoEmpresa)
        {
            return string.Format(CHAVE_TIPOS_SERVICOS_TABELAS_VERTICAIS_CODIGO, codigoEmpresa);
        }

        public static string GetChaveTiposServicosCodigoGrupo(int codigoEmpresa)
        {
            return string.Format(CHAVE_TIPOS_SERVICOS_TABELAS_VERTICAIS_CODIGO_GRUPO, codigoEmpresa);
        }

        public static string GetChaveSubTiposServicosCodigo(int codigoEmpresa)
        {
            return string.Format(CHAVE_SUB_TIPOS_SERVICOS_TABELAS_VERTICAIS_CODIGO, codigoEmpresa);
        }

        public static string GetChaveSubTiposServicosCodigoGrupo(int codigoEmpresa)
        {
            return string.Format(CHAVE_SUB_TIPOS_SERVICOS_TABELAS_VERTICAIS_CODIGO_GRUPO, codigoEmpresa);
        }

        /// <summary>
        /// Formats the CHAVE_TIPOS_FISCAIS template, not the CHAVE_TIPOS_SERVICOS one, so its keys
        /// never overlap those from GetChaveTiposServicosCodigo.
        /// </summary>
        public static string GetChaveTiposFiscaisServicosCodigo(int codigoEmpresa)
        {
            return string.Format(CHAVE_TIPOS_FISCAIS_TABELAS_VERTICAIS_CODIGO, codigoEmpresa);
        }

        public static string GetChaveTiposFiscaisServicosCodigoGrupo(int codigoEmpresa)
        {
            return string.Format(CHAVE_TIPOS_FISCAIS_TABELAS_VERTICAIS_CODIGO_GRUPO, codigoEmpresa);
        }

        public static string GetChaveMedidasCodigoGrupo(int codigoEmpresa)
        {
            return string.Format(CHAVE_MEDIDAS_TABELAS_VERTICAIS_CODIGO_GRUPO, codigoEmpresa);
        }

        /// <summary>
        /// Like every getter here, this only returns key text and neither reads nor writes any
        /// cache.
        /// </summary>
        public static string GetChaveColaboradorCodigoGrupo(int codigoEmpresa)
        {
            return string.Format(CHAVE_COLABORADOR_TABELAS_VERTICAIS_CODIGO_GRUPO, codigoEmpresa);
        }
    }
}
