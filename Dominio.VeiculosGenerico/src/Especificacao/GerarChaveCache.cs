/*
 * Builds the string keys under which vehicle data and locks are cached. Most keys are fixed
 * strings returned as they are. A few are composite-format templates, or a base key with a suffix,
 * filled with a vehicle, alarm or connection value. Every key carries the "_COLETA" marker.
 */
namespace Dominio.VeiculosGenerico.Especificacao
{
    public static class GerarChaveCache
    {
        private const string _chaveTravaAlarmeVeiculo = "TAV_{0}_COLETA"; //TAV_TrataAlarmeVeiculo_CodigoAlarmeVeiculo
        private const string _chaveTravaAlarmeVeiculoConnectionID = "TAVC_{0}_COLETA"; //TAVC_TrataAlarmeVeiculoConnectionID_CodigoAlarmeVeiculo
        private const string _chaveFiltrosDisponiveisVE = "FILTROSDISPONIVEIS_VE_COLETA"; // FiltrosDisponiveisVE

        private static string _chaveKeyMotoristasSinVeiculos = "KEY_MOTORISTAS_SIN_VEICULOS_COLETA";

        public static string GetKeyMotoristasSinVeiculos()
        {
            return _chaveKeyMotoristasSinVeiculos;
        }

        public static string ChaveTravaAlarmeVeiculo(object codigoAlarmeVeiculo)
        {
            // string.Format puts the argument at {0}, so alarm code 15 gives "TAV_15_COLETA". A
            // null argument is formatted as an empty string, giving "TAV__COLETA".
            return string.Format(_chaveTravaAlarmeVeiculo, codigoAlarmeVeiculo);
        }

        public static string ChaveTravaAlarmeVeiculoConnectionID(object connectionId)
        {
            // Same scheme with the TAVC prefix, keyed by connection id: "abc" gives
            // "TAVC_abc_COLETA".
            return string.Format(_chaveTravaAlarmeVeiculoConnectionID, connectionId);
        }

        public static string ChaveFiltrosDisponiveisVE()
        {
            return _chaveFiltrosDisponiveisVE;
        }

        private static string _chaveKeyVeiculosGridSinVeiculos = "KEY_VEICULOS_GRID_SIN_VEICULOS_COLETA";

        public static string GetKeyVeiculosGridSinVeiculos()
        {
            return _chaveKeyVeiculosGridSinVeiculos;
        }

        public static string GetKeyVeiculosGridSinVeiculo(int p)
        {
            // Appends to the grid base key instead of formatting, so each per-vehicle key extends
            // the list key: 7 gives "KEY_VEICULOS_GRID_SIN_VEICULOS_COLETA_Codigo_7".
            return _chaveKeyVeiculosGridSinVeiculos + "_Codigo_" + p;
        }

        #region KEY_OPERACOES_VEICULOS_ALARMES_PENDENTES

        private static string _chaveKeyOperacoesVeiculosAlarmesPendentes = "KEY_OPERACOES_VEICULOS_ALARMES_PENDENTES_COLETA";

        public static string GetKeyOperacoesVeiculosAlarmesPendentes()
        {
            return _chaveKeyOperacoesVeiculosAlarmesPendentes;
        }

        #endregion KEY_OPERACOES_VEICULOS_ALARMES_PENDENTES

        #region KEY_CODIGO_VEICULO_ULTIMA_POSICAO

        private static string KEY_CODIGO_VEICULO_ULTIMA_POSICAO_STATUS = "KEY_CODIGO_VEICULO_ULTIMA_POSICAO_STATUS_{0}_COLETA";
        /// <summary>
        /// The all-vehicles key is the per-vehicle template without the "_{0}" segment, so it
        /// differs from every per-vehicle key built from an int code.
        /// </summary>
        private static string KEY_CODIGO_VEICULOS_ULTIMAS_POSICOES_STATUS = "KEY_CODIGO_VEICULO_ULTIMA_POSICAO_STATUS_COLETA";

        public static string ChaveVeiculoUltimaPosicaoStatus(int codigoVeiculo)
        {
            // For vehicle 42 this yields "KEY_CODIGO_VEICULO_ULTIMA_POSICAO_STATUS_42_COLETA".
            return string.Format(KEY_CODIGO_VEICULO_ULTIMA_POSICAO_STATUS, codigoVeiculo);
        }

        public static string ChaveVeiculosUltimasPosicoesStatus()
        {
            // With no arguments and no placeholders in the template, string.Format returns the
            // template text unchanged.
            return string.Format(KEY_CODIGO_VEICULOS_ULTIMAS_POSICOES_STATUS);
        }

        #endregion KEY_CODIGO_VEICULO_ULTIMA_POSICAO

        #region KEY_VEICULOS_ALARMES_RESUMO

        private static string KEY_VEICULOS_ALARMES_RESUMO = "KEY_VEICULOS_ALARMES_RESUMO_COLETA";

        public static string GetKeyVeiculosAlarmesResumo()
        {
            // Same no-argument format as the all-vehicles status key, so the fixed key comes back
            // as it is.
            return string.Format(KEY_VEICULOS_ALARMES_RESUMO);
        }

        #endregion KEY_VEICULOS_ALARMES_RESUMO
    }
}
