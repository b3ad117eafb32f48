/*
 * Vehicle alarm with navigations to its occurrence terminal, dynamic informations and parameters.
 * The unmapped InformacoesAdicionais getter turns those last two into a label-value line. It
 * builds that line from sorted copies, so the collections themselves keep their order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text;

namespace Contexto.Motoristas.Entidades
{
    /// <summary>
    /// Vehicle alarm as the summons read it: its handling state, driver, trip terminal and
    /// dynamic information.
    /// </summary>
    [Serializable]
    public class VeiculoAlarme
    {
        #region [ Propriedades ]
        public int Codigo { get; set; }
        public int CodigoVeiculo { get; set; }
        public int CodigoAlarmeEvento { get; set; }
        public int CodigoEmpresa { get; set; }
        public int? CodigoUsuario { get; set; }
        public DateTime? DataHoraAlarme { get; set; }
        public DateTime? DataHoraFim { get; set; }
        public string Observacao { get; set; }
        public string Status { get; set; }
        public int? Velocidade { get; set; }
        public int? RegraOrigem { get; set; }
        public int? CodigoLinha { get; set; }
        public int? CodigoRegistroTerminal { get; set; }
        public int? CodigoRegistroTerminalOcorrenc { get; set; }
        public string Motorista { get; set; }
        public string Estornado { get; set; }
        public int? CodigoAlarmeOrigem { get; set; }
        #endregion

        public virtual LinhaTerminal TerminalOcorrencia { get; set; }
        public virtual ICollection<VeiculoAlarmeInfDin> VeiculosAlarmesInfDin { get; set; }
        public virtual ICollection<VeiculoAlarmeParametro> Parametros { get; set; }

        /// <summary>
        /// "Parâmetro: informação" pairs, ordered by parameter and by information code; extra
        /// informations follow after "; ".
        /// </summary>
        [NotMapped]
        public string InformacoesAdicionais
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // Unlike the telemetry alarm text, this produces nothing unless there are at least
                // as many informations as parameters. For example, 3 parameters with 2
                // informations yield an empty string, not a partial one.
                if (Parametros != null && VeiculosAlarmesInfDin != null && Parametros.Count <= VeiculosAlarmesInfDin.Count)
                {
                    List<VeiculoAlarmeParametro> listParams = Parametros.OrderBy(i => i.CodigoParametro).ToList();
                    List<VeiculoAlarmeInfDin> listInfDin = VeiculosAlarmesInfDin.OrderBy(i => i.Codigo).ToList();
                    // The loop bounds use the unsorted Parametros.Count, which equals
                    // listParams.Count, so given the check above every index is valid for both
                    // sorted lists. For example, parameters A, B with informations x, y, z give
                    // "A: x B: y; z".
                    for (int i = 0; i < Parametros.Count; i++)
                        sb.Append(String.Format((i == Parametros.Count - 1) ? "{0}: {1}" : "{0}: {1} ", listParams[i].DescricaoParametro, listInfDin[i].Informacao));

                    // This loop starts right after the last paired information, and when the
                    // counts are equal it does nothing.
                    for (int i = Parametros.Count; i < VeiculosAlarmesInfDin.Count; i++)
                        sb.Append("; " + listInfDin[i].Informacao);
                }
                return sb.ToString();
            }
        }
    }
}
