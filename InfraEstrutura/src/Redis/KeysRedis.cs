using InfraEstrutura.Utils;
using System;

namespace InfraEstrutura.Redis
{
    /// <summary>
    /// Builds cache key strings. Readers and writers must share these builders, since changing a
    /// prefix or separator leaves existing keys unreachable.
    /// </summary>
    public static class KeysRedis
    {
        /// <summary>
        /// Chave no Redis de Objetos processados
        /// </summary>
        /// <param name="CodigoTerminal">Codigo do Terminal atual</param>
        /// <param name="CodigoLinha">Codigo da Linha</param>
        /// <param name="CodigoFCV">Codigo do FCV</param>
        public static string KeyObjetoProcessado(string CodigoTerminal, string CodigoLinha, string CodigoFCV)
        {
            // For example, ("12", "3", "45") gives
            // "KEY_OBJETO_PROCESSADO_TERMINAL_12_LINHA_3_FCV_45". A null code becomes an empty
            // segment.
            return "KEY_OBJETO_PROCESSADO_TERMINAL_" + CodigoTerminal + "_LINHA_" + CodigoLinha + "_FCV_" + CodigoFCV;
        }

        /// <summary>
        /// Chave no Redis de Terminais no Histórico
        /// </summary>
        /// <param name="CodigoTerminal">Código do Terminal de entrada</param>
        /// <param name="CodigoLinha">Código da Linha</param>
        /// <param name="data">Data do Histórico</param>
        public static string KeyHistorico(string CodigoTerminal, string CodigoLinha, DateTime data)
        {
            // The date part comes from the given date in yyyy-MM-dd form, not from the current
            // clock.
            return "KEY_HISTORICO_TERMINAL_" + CodigoTerminal + "_LINHA_" + CodigoLinha + "_DATA_" + data.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Chave NO REDIS de Processamento de Painel Ativo
        /// </summary>
        /// <param name="CodigoTerminal">Código do Terminal atual</param>
        /// <param name="CodigoLinha">Código da Linha do terminal atual</param>
        /// <param name="CodigoFCV">Código da FCV atual</param>
        public static string KeyPainelAtivo(string CodigoTerminal, string CodigoLinha, string CodigoFCV)
        {
            return "KEY_PAINEL_ATIVO_TERMINAL_" + CodigoTerminal + "_LINHA_" + CodigoLinha + "_FCV_" + CodigoFCV;
        }

        /// <summary>
        /// Chave no Redis de Terminals Do FCV OP
        /// </summary>
        /// <param name="CodigoFCV">Código do FCV OP</param>
        public static string KeyBusFCVOP(string CodigoFCV)
        {
            // Uses the local clock, so the key changes at local midnight. The date format here is
            // yyyyMMdd, unlike KeyHistorico.
            return "KEY_FCV_TERMINAIS_CODIGO_" + CodigoFCV + "_DATA_" + DateTime.Now.ToString("yyyyMMdd");
        }

        /// <summary>
        /// Chave no redis de Filas no Terminal do tipo Painel
        /// </summary>
        /// <param name="CodigoTerminal">Código do Terminal</param>
        /// <param name="CodigoPainel">Código do Painel</param>
        public static string KeyFilasTerminalPainel(string CodigoTerminal, string CodigoPainel)
        {
            return "KEY_FILAS_TERMINAL_" + CodigoTerminal + "_PAINEL_" + CodigoPainel;
        }

        public static string KeyRealTime()
        {
            return "Terminals:Cache:Control:RealTime";
        }

        /// <summary>
        ///  Retorna a chave da tabela "ListaMotoristas".
        ///  motorista = codigo cracha
        /// </summary>
        public static string KeyMotoristaEmpresa(string motorista, int empresa)
        {
            // The company comes first: ("123", 5) gives "emp=5:motorista=123".
            return "emp=" + empresa + ":motorista=" + motorista;
        }

        /// <summary>
        ///  Retorna a chave da tabela "GruposMotoristas".
        ///  grupo = MTLT_CDGR
        /// </summary>
        public static string KeyGrupoEmpresa(string grupo, int empresa)
        {
            return "emp=" + empresa + ":grupo=" + grupo;
        }

        public static string KeyPosicaoTerminal(string x)
        {
            return "KEY_POSICOES_TERMINAIS_CODIGOFCV_" + x;
        }

        public static string KeyPainelTerminalRegex(string terminal, int codigoPainel)
        {
            // For example, ("7", 3) gives "Terminals:Panel:Terminal_7_Panel_3".
            return string.Format("Terminals:Panel:Terminal_{0}_Panel_{1}", terminal, codigoPainel);
        }

        public static string ChatWebPathUltimasMensagens
        {
            get { return "chatweb:ultimamsg"; }
        }

        public static string KeyCacheFcvToday()
        {
            // The date comes from the local clock, so this key rolls over at local midnight.
            return "Terminals:Cache:FcvToday_" + DateTime.Now.ToString("yyyyMMdd");
        }

        public static string KeyPlanningHistoryProcessedTerminalLine(string terminal, string linha, bool regex = true)
        {
            // With regex true, the next-terminal segment is the pattern ([\w]+), so the result
            // matches any next terminal and cannot serve as a literal key. With false the segment
            // is empty, giving "...NextTerminal__Line_...".
            string rgx = regex ? "([\\w]+)" : "";
            return "Terminals:PlanningHistoryProcessed:CurrentTerminal_" + terminal + ":NextTerminal_" + rgx + "_Line_" + linha;
        }

        public static string KeyFcvEnlaceAtual(string v)
        {
            return "Terminals:Cache:FcvCurrentConnection:FcvCode_" + v;
        }

        public static string KeyFcvHistoryProcessed(string fcv)
        {
            return "Terminals:Cache:FcvHistoryProcessed:FcvCode_" + fcv;
        }
    }
}
