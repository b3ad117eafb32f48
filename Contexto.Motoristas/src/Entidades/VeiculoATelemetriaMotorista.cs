/*
 * Holds a driver's telemetry alarm together with its parameter and dynamic-information
 * collections. The unmapped InformacoesAdicionais getter joins both collections into one line of
 * text, and it rebuilds that text on every read from sorted copies, leaving the collections
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text;

namespace Contexto.Motoristas.Entidades
{
    /// <summary>
    /// Driver telemetry alarm (VIEW_VA_TELEMETRIA_MOTORISTAS), with its parameters and dynamic
    /// information.
    /// </summary>
    [Serializable]
    public class VeiculoATelemetriaMotorista
    {
        #region DbProperty
        public int CodigoAlarme { get; set; }
        public string Status { get; set; }
        public DateTime DataHoraAlarme { get; set; }
        public int CodigoVeiculo { get; set; }
        public string Motorista { get; set; }

        public virtual ICollection<VeiculoAlarmeParametro> Parametros { get; set; }
        public virtual ICollection<VeiculoAlarmeInfDin> InformacoesDinamicas { get; set; }
        #endregion DbProperty

        #region NotMapped
        /// <summary>
        /// Parameters and informations paired by position after ordering each by its code; with
        /// more informations than parameters the rest follow after "; ".
        /// </summary>
        [NotMapped]
        public string InformacoesAdicionais
        {
            get
            {
                var sb = new StringBuilder();
                // If either collection is null, the result is an empty string.
                if (Parametros != null && InformacoesDinamicas != null)
                {
                    var parametros = Parametros.OrderBy(i => i.CodigoParametro).ToList();
                    var informacoesDinamicas = InformacoesDinamicas.OrderBy(i => i.Codigo).ToList();
                    // Pairs stop at the shorter list. For example, parameters A, B with
                    // informations x, y, z give "A: x B: y; z". Parameters A, B, C with
                    // informations x, y give "A: x B: y ", and C is dropped.
                    int pares = Math.Min(parametros.Count, informacoesDinamicas.Count);

                    // Only the pair at the last parameter index omits its trailing space. When
                    // parameters outnumber informations that index is never reached, so the text
                    // ends in a space.
                    for (int i = 0; i < pares; i++)
                        sb.Append(string.Format(i == (parametros.Count - 1) ? "{0}: {1}" : "{0}: {1} ",
                            parametros[i].DescricaoParametro,
                            informacoesDinamicas[i].Informacao));

                    // Informations left over after the last pair each follow after "; " with no
                    // label.
                    for (int i = pares; i < informacoesDinamicas.Count; i++)
                        sb.Append("; " + informacoesDinamicas[i].Informacao);
                }
                return sb.ToString();
            }
        }
        #endregion NotMapped
    }
}
