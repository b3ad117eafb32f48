/*
 * Builds cache key strings by inserting arguments into fixed string.Format templates held in
 * private static fields. The same arguments always give the same key, so any reader and writer of
 * one cache entry must call the same method. For example, GetChaveVeiculos(42) gives
 * "CHAVE_VEICULOS_42". GetTerminais needs no argument and always returns the same fixed key.
 */
namespace Dominio.Terminais.Especificacao
{
    public static class GerarChaveCache
    {
        /// <summary>
        /// Despite its name, GetChaveTerminais fills this template with a company code.
        /// </summary>
        private static string CHAVE_TERMINAIS_TABELAS_VERTICAIS_CODIGO_GRUPO = "CHAVE_TERMINAIS_TABELAS_VERTICAIS_CODIGO_GRUPO_{0}";
        private static string CHAVE_VEICULOS = "CHAVE_VEICULOS_{0}";
        private static string CHAVE_LINHA_TERMINAL = "CHAVE_LINHA_TERMINAL_{0}";
        private static string CHAVE_TODOS_TERMINAIS = "CHAVE_TODOS_TERMINAIS";
        private static string CHAVE_VEICULO_FCV = "CHAVE_VEICULO_FCV_{0}";
        /// <summary>
        /// The three slots receive the current and next link group codes and the line code, in that
        /// order. A null line code formats as empty: (3, 7, null) gives a key ending in
        /// "CODIGO_LINHA_".
        /// </summary>
        private static string CHAVE_PLATAFORMA_DISTANCIA = "CHAVE_PLATAFORMA_DISTANCIA_DATA_INICIO_{0}_DATA_FIM_{1}_CODIGO_LINHA_{2}";
        private static string KEY_FILTRO_USUARIO = "KEY_FILTRO_USUARIO_COD_{0}";
        /// <summary>
        /// The template takes two slots, so the key changes with either the company or the line
        /// identifier.
        /// </summary>
        private static string CHAVE_DESCRICAO_LINHA = "CHAVE_DESCRICAO_LINHA_{0}_{1}";
        private static string CHAVE_E_TERMINAL = "CHAVE_E_TERMINAL_{0}";

        public static string ChaveFiltroUsuarioCodigo(int codigoUsuario) { return string.Format(KEY_FILTRO_USUARIO, codigoUsuario); }

        /// <summary>
        /// For codigoEmpresa 5 this returns "CHAVE_TERMINAIS_TABELAS_VERTICAIS_CODIGO_GRUPO_5".
        /// </summary>
        public static string GetChaveTerminais(int codigoEmpresa) { return string.Format(CHAVE_TERMINAIS_TABELAS_VERTICAIS_CODIGO_GRUPO, codigoEmpresa); }

        public static string GetChaveVeiculos(int codigoVeiculo) { return string.Format(CHAVE_VEICULOS, codigoVeiculo); }

        public static string GetChaveLinhaTerminal(int codigoLinhaTerminal) { return string.Format(CHAVE_LINHA_TERMINAL, codigoLinhaTerminal); }

        internal static string GetTerminais() { return CHAVE_TODOS_TERMINAIS; }

        internal static string GetVeiculoFcv(int codigoFCV) { return string.Format(CHAVE_VEICULO_FCV, codigoFCV); }

        public static string GetChavePlataformaDistancia(int cdGrupoEnlaceAtual, int cdGrupoProximoEnlace, int? codigoLinha) { return string.Format(CHAVE_PLATAFORMA_DISTANCIA, cdGrupoEnlaceAtual, cdGrupoProximoEnlace, codigoLinha); }

        internal static string GetChaveDescricaoLinha(int codigoEmpresa, string identificadorLinha)
        {
            // A null identifier formats as empty, giving a key such as "CHAVE_DESCRICAO_LINHA_5_".
            return string.Format(CHAVE_DESCRICAO_LINHA, codigoEmpresa, identificadorLinha);
        }

        internal static string GetChaveETerminal(string identificadorProximoTerminal)
        {
            return string.Format(CHAVE_E_TERMINAL, identificadorProximoTerminal);
        }
    }
}
