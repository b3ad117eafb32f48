/*
 * Builds message-queue names: one name per panel code, plus two fixed consumer queue names for
 * terminal updates and panel start.
 */
using Dominio.Terminais.ObjetoValor;

namespace Dominio.Terminais.Eventos
{
    public static class FilaMQ
    {
        public static string FilaAppPorPainel(string codigoPainel)
        {
            // For example, panel code "12" gives "PAINEL_12".
            return "PAINEL_" + codigoPainel;
        }

        public static string FilaColetaToAppAtualizarTerminal()
        {
            return "COLETA_ATUALIZACAO_TERMINAL_CONSUMIDOR";
        }
        
        internal static string FilaColetaToAppStartPainel()
        {
            return "COLETA_START_PAINEL_CONSUMIDOR";
        }
    }
}
