/*
 * Describes one application's vertical configuration: its code and description, its configuration
 * items, a checked flag, and an optional rest application with its rest time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using Dominio.Controle.ObjetoValor.TabelasVerticais;

namespace Dominio.Controle.ObjetoValor
{
    public class ConfiguracaoAplicacaoVertical
    {
        public int CodigoAplicacao { get; set; }

        public IEnumerable<ConfigAplicacoes> Configuracao { get; set; }

        public int? CodigoAppDescanso { get; set; }

        public bool Checked { get; set; }

        public string DescricaoAplicacao { get; set; }

        public DateTime? TempoDescanso { get; set; }

        /// <summary>
        /// Shows only the minutes and seconds of TempoDescanso, e.g. 00:05:30 gives 05:30 and any
        /// hours are dropped; no value gives empty text.
        /// </summary>
        public string TempoDescansoFormatado
        {
            get
            {
                if (TempoDescanso.HasValue)
                    return TempoDescanso.Value.ToString("mm:ss");
                else
                    return string.Empty;
            }
        }
    }
}
