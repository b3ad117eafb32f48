/*
 * Holds a process-wide dictionary of alarm/event entries, assigned from outside through the
 * AlarmeEvento property. Lookups by code return the Descricao or Critico text, or an empty string
 * when nothing matches.
 */
using Dominio.Comum.ObjetoValor;
using System.Collections.Generic;

namespace Dominio.Comum.Helpers
{
    public static class HelperAlarmeEvento
    {
        /// <summary>
        /// Static, so every caller in the process reads the same dictionary until it is reassigned.
        /// </summary>
        private static Dictionary<int, AlarmeEventoCache> _AlarmeEvento;

        public static Dictionary<int, AlarmeEventoCache> AlarmeEvento
        {
            get
            {
                return _AlarmeEvento;
            }

            set
            {
                _AlarmeEvento = value;
            }
        }

        public static string GetDescricao(int codigoAlarmeEvento)
        {
            // Returns empty when the dictionary is unset or the code is absent; a present entry
            // with a null Descricao returns null.
            if (AlarmeEvento != null && AlarmeEvento.ContainsKey(codigoAlarmeEvento))
                return AlarmeEvento[codigoAlarmeEvento].Descricao;
            else
                return string.Empty;
        }

        public static string GetCritico(int codigoAlarmeEvento)
        {
            // Same fallback rule as GetDescricao, applied to Critico.
            if(AlarmeEvento != null && AlarmeEvento.ContainsKey(codigoAlarmeEvento))
                return AlarmeEvento[codigoAlarmeEvento].Critico;
            else
                return string.Empty;
        }
    }
}
