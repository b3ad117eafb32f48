/*
 * Looks up the description, critical flag and sound of an alarm event code in a static,
 * process-wide dictionary that callers fill by assigning AlarmeEvento.
 */
using Dominio.VeiculosGenerico.ObjetoValor;
using System.Collections.Generic;

namespace Dominio.VeiculosGenerico.Helpers
{
    public static class HelperAlarmeEvento
    {
        /// <summary>
        /// Starts null; until it is assigned, each of the three getters returns string.Empty.
        /// </summary>
        public static Dictionary<int, AlarmeEventoCache> AlarmeEvento { get; set; } = null;
        
        public static string GetDescricao(int codigoAlarmeEvento)
        {
            // A missing code and an unassigned dictionary both give string.Empty, so callers
            // cannot tell them apart.
            if  (AlarmeEvento != null && AlarmeEvento.ContainsKey(codigoAlarmeEvento))
                return AlarmeEvento[codigoAlarmeEvento].Descricao;

            return string.Empty;
        }

		public static string GetCritico(int codigoAlarmeEvento)
        {
            if (AlarmeEvento != null && AlarmeEvento.ContainsKey(codigoAlarmeEvento))
                return AlarmeEvento[codigoAlarmeEvento].Critico;

            return string.Empty;
        }

        public static string GetSom(int codigoAlarmeEvento)
        {
            if (AlarmeEvento != null && AlarmeEvento.ContainsKey(codigoAlarmeEvento))
                return AlarmeEvento[codigoAlarmeEvento].Som;

            return string.Empty;
        }
    }
}
