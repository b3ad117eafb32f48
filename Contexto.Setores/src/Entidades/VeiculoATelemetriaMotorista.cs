/*
 * Row of a telemetry alarm per driver, read through a view. The unmapped InformacoesAdicionais
 * property joins the Parametros and InformacoesDinamicas navigation collections into one display
 * string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Alarme de telemetria por motorista (VIEW_VA_TELEMETRIA_MOTORISTAS).
    /// </summary>
    [Serializable]
    public class VeiculoATelemetriaMotorista
    {
        public int CodigoAlarme { get; set; }
        public string Status { get; set; }
        public DateTime DataHoraAlarme { get; set; }
        public int CodigoVeiculo { get; set; }
        public string DescricaoAlarme { get; set; }
        public string IdentificadorTipo { get; set; }
        public string Motorista { get; set; }
        public int CodigoOperacoes { get; set; }

        public virtual ICollection<VeiculoAlarmeParametro> Parametros { get; set; }
        public virtual ICollection<VeiculoAlarmeInfDin> InformacoesDinamicas { get; set; }

        /// <summary>
        /// "Parâmetro: informação" de cada parâmetro, pareados pela ordem dos códigos; as
        /// informações que sobram vão depois de "; ".
        /// </summary>
        [NotMapped]
        public string InformacoesAdicionais
        {
            get
            {
                var sb = new StringBuilder();
                // If either collection is null, for example when it was not loaded, the result is
                // an empty string.
                if (Parametros != null && InformacoesDinamicas != null)
                {
                    // Both lists are sorted by their codes, so the i-th parameter pairs with the
                    // i-th information by position.
                    var parametros = Parametros.OrderBy(i => i.CodigoParametro).ToList();
                    var informacoes = InformacoesDinamicas.OrderBy(i => i.Codigo).ToList();
                    var pares = Math.Min(parametros.Count, informacoes.Count);

                    // Example: parameters A and B with informations 1, 2 and 3 give pares = 2. The
                    // loop appends "A: 1 " and then "B: 2", and the next loop adds "; 3".
                    for (int i = 0; i < pares; i++)
                        sb.Append(string.Format(i == parametros.Count - 1 ? "{0}: {1}" : "{0}: {1} ", parametros[i].DescricaoParametro, informacoes[i].Informacao));

                    // This loop starts at the parameter count, so surplus parameters add nothing.
                    for (int i = parametros.Count; i < informacoes.Count; i++)
                        sb.Append("; " + informacoes[i].Informacao);
                }
                return sb.ToString();
            }
        }
    }
}
