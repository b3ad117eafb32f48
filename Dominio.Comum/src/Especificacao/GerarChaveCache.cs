/*
 * Builds the string keys used to store and look up cached data. Most keys come from a format
 * constant with a {0} placeholder filled by a company, user, line, vehicle or connection code, so
 * each code gets its own entry. For example, GetChaveVeiculosCodigo(5) gives
 * "KEY_VEICULOS_CODIGO_EMPRESA_5". Parameterless getters return one fixed key shared by all
 * callers. Two callers reach the same cache entry only if they build the key with the same method
 * and argument.
 */
using System;

namespace Dominio.Comum.Especificacao
{
    public static class GerarChaveCache
    {
        #region Constantes
        /// <summary>
        /// The FCVUSU_ and USUFILTROS_ templates are filled by ChaveFcvOPUsuario and
        /// ChaveUsuarioFiltros below.
        /// </summary>
        private const string _chaveFCVUSUTR = "FCVUSU_{0}";
        private const string _chaveFiltrosUsuario = "USUFILTROS_{0}";
        /// <summary>
        /// Static readonly rather than const; callers still get the same fixed value every time.
        /// </summary>
        private static readonly string KEY_VEICULOS_ALARMES_RESUMO = "KEY_VEICULOS_ALARMES_RESUMO_COMUM";
        public static string GetKeyVeiculosAlarmesResumo() => KEY_VEICULOS_ALARMES_RESUMO;

        private const string _chaveFCVTempoReal = "FcvOP_{0}";
        private const string _chaveFiltrosDisponiveisTR = "FILTROSDISPONIVEIS_TR";

        private const string _chaveFiltrosDisponiveisVE = "FILTROSDISPONIVEIS_VE";

        /// <summary>
        /// Vehicle, alarm lock and line planning templates, each filled with one argument by the
        /// Chave methods below.
        /// </summary>
        private const string _chaveVeiculo = "VE_{0}";
        private const string _chaveVeiculosLinhasCache = "VEICULOSLINHAS";
        /// <summary>
        /// TAV_ is keyed by the alarm-vehicle code and TAVC_ by a connection id, so the two kinds
        /// of lock entries live under different key prefixes.
        /// </summary>
        private const string _chaveTravaAlarmeVeiculo = "TAV_{0}";
        private const string _chaveTravaAlarmeVeiculoConnectionID = "TAVC_{0}";
        private const string _chavePlanejamentoVeiculos = "PLANEJAMENTO_VEICULOS_{0}";

        private const string _chaveLinhas = "LINHAS_CADASTRADAS";

        private const string _chaveOperacoesEmCache = "OPERACOESEMCACHE";

        #region TAB Motoristas

        /// <summary>
        /// These templates take the company code, so data for different companies is cached apart.
        /// </summary>
        private static readonly string KEY_SETORES_CODIGO_EMPRESA = "KEY_SETORES_CODIGO_EMPRESA_{0}";

        private static readonly string KEY_VEICULOS_CODIGO_EMPRESA = "KEY_VEICULOS_CODIGO_EMPRESA_{0}";

        private static readonly string KEY_MOTORISTA_CODIGO_EMPRESA = "KEY_MOTORISTA_CODIGO_EMPRESA_{0}";

        private static readonly string KEY_FLAG_STATUS = "KEY_FLAG_STATUS";

        public static string GetChaveSetoresCodigo(int codigoEmpresa) => string.Format(KEY_SETORES_CODIGO_EMPRESA, codigoEmpresa);

        public static string GetChaveVeiculosCodigo(int codigoEmpresa) => string.Format(KEY_VEICULOS_CODIGO_EMPRESA, codigoEmpresa);

        public static string GetChaveMotoristaCodigo(int codigoEmpresa) => string.Format(KEY_MOTORISTA_CODIGO_EMPRESA, codigoEmpresa);

        public static string GetChaveFlagStatus() => KEY_FLAG_STATUS;

        #endregion

        #region Periodos

        private static readonly string KEY_PERIODOS_CODIGO_EMPRESA = "KEY_PERIODOS_CODIGO_EMPRESA_{0}";

        public static string GetChavePeriodosCodigo(int codigoEmpresa) => string.Format(KEY_PERIODOS_CODIGO_EMPRESA, codigoEmpresa);

        #endregion

        #region TAB - MOT

        private static readonly string KEY_JUSTIFICATIVA_CODIGO_EMPRESA = "KEY_JUSTIFICATIVA_CODIGO_EMPRESA_{0}_TABELA_{1}";

        /// <summary>
        /// Internal, so only this assembly builds these keys; for example, (3, "MOT") gives
        /// "KEY_JUSTIFICATIVA_CODIGO_EMPRESA_3_TABELA_MOT".
        /// </summary>
        internal static string GetChaveJustificativaCodigo(int codigoEmpresa,string tabela) => string.Format(KEY_JUSTIFICATIVA_CODIGO_EMPRESA,codigoEmpresa,tabela);

        #endregion

        /// <summary>
        /// Template filled by ChaveLinhasVeiculos at the end of the class.
        /// </summary>
        private const string _chaveLinhasVeiculos = "KEY_LINHAS_VEICULOS_{0}";

        #region Filtro usuário        
        private static readonly string KEY_FILTRO_USUARIO = "KEY_FILTRO_USUARIO_COD_{0}";

        public static string ChaveFiltroUsuarioCodigo(int codigoUsuario) => string.Format(KEY_FILTRO_USUARIO, codigoUsuario);
        #endregion

        private const string _chaveMotoristasTabelaVertical = "MOT_TAB_VER_{0}";
        private const string _chaveMotoristasTempoReal = "MOT_TEMPO_REAL";

        private const string _chaveKeyMotoristasSinVeiculos = "KEY_MOTORISTAS_SIN_VEICULOS";
        private const string _chaveKeyVeiculosGridSinVeiculos = "KEY_VEICULOS_GRID_SIN_VEICULOS";

        private const string _chaveFcvTerminais = "KEY_FCV_TERMINAIS_CODIGO_{0}";

        /// <summary>
        /// Uses a colon-separated lowercase form, unlike the other keys, so it cannot collide with
        /// them.
        /// </summary>
        private readonly static string KEY_TERMINAIS_EXCLUSAO = "terminais:excluidos";
        public static string ChaveTerminaisExclusao() => KEY_TERMINAIS_EXCLUSAO;

        #endregion

        public static string GetKeyMotoristasTabelaVertical(int codigoEmpresa) => string.Format(_chaveMotoristasTabelaVertical, codigoEmpresa);
        public static string GetKeyMotoristasTempoReal() => _chaveMotoristasTempoReal;
        /// <summary>
        /// Takes Object, so any value is formatted through ToString; a null argument fills the
        /// placeholder with nothing and gives "FCVUSU_".
        /// </summary>
        public static string ChaveFcvOPUsuario(Object codigoFCV) => string.Format(_chaveFCVUSUTR, codigoFCV);
        /// <summary>
        /// Keyed by connection id, so filters are stored per connection rather than per user code.
        /// </summary>
        public static string ChaveUsuarioFiltros(Object connectinID) => string.Format(_chaveFiltrosUsuario, connectinID);
        public static string ChaveFcvOP(Object codigoFCV) => string.Format(_chaveFCVTempoReal, codigoFCV);
        /// <summary>
        /// For example, ChaveVeiculo(42) gives "VE_42".
        /// </summary>
        public static string ChaveVeiculo(Object codigoVeiculo) => string.Format(_chaveVeiculo, codigoVeiculo);
        public static string ChaveTravaAlarmeVeiculo(Object codigoAlarmeVeiculo) => string.Format(_chaveTravaAlarmeVeiculo, codigoAlarmeVeiculo);
        public static string ChaveTravaAlarmeVeiculoConnectionID(Object connectionId) => string.Format(_chaveTravaAlarmeVeiculoConnectionID, connectionId);
        public static string ChaveVeiculoLinha() => _chaveVeiculosLinhasCache;
        /// <summary>
        /// For example, line code 8 gives "PLANEJAMENTO_VEICULOS_8".
        /// </summary>
        public static string ChavePlanejamentoVeiculos(int codigoLinha) => string.Format(_chavePlanejamentoVeiculos, codigoLinha);
        public static string ChaveLinhas() => _chaveLinhas;
        public static string ChaveFiltrosDisponiveisTR() => _chaveFiltrosDisponiveisTR;
        public static string ChaveFiltrosDisponiveisVE() => _chaveFiltrosDisponiveisVE;
        public static string ChaveOperacoesEmCache() => _chaveOperacoesEmCache;
        public static string GetKeyMotoristasSinVeiculos() => _chaveKeyMotoristasSinVeiculos;
        public static string GetKeyVeiculosGridSinVeiculos() => _chaveKeyVeiculosGridSinVeiculos;
        /// <summary>
        /// For example, code 7 gives "KEY_VEICULOS_GRID_SIN_VEICULOS_Codigo_7"; the parameterless
        /// key above is a prefix of every per-code key.
        /// </summary>
        public static string GetKeyVeiculosGridSinVeiculo(int codigo) => $"{_chaveKeyVeiculosGridSinVeiculos}_Codigo_{codigo}";
        /// <summary>
        /// The date is appended in invariant yyyyMMdd form, so the key ignores time of day and
        /// current culture: one key per terminal code per calendar day.
        /// </summary>
        public static string GetKeyTerminaisFCV(int codigo,DateTime data) => string.Format(_chaveFcvTerminais,codigo) + "_" + data.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);

        private const string _chaveAlarmesEventosSom = "KEY_ALARMES_EVENTOS_SOM";
        public static string GetKeyAlarmesEventosSom() => _chaveAlarmesEventosSom;

        /// <summary>
        /// For example, company 2 gives "KEY_LINHAS_VEICULOS_2".
        /// </summary>
        public static string ChaveLinhasVeiculos(int codigoEmpresa) => string.Format(_chaveLinhasVeiculos, codigoEmpresa);
    }
}
