/*
 * Wraps the vehicle alarm list that GridAlarmesViewModel carries as its data.
 */
using System.Collections.Generic;
using Contexto.VeiculosGenerico.Entidades;

namespace Area.VeiculosGenerico.Models
{
    public class VeiculosAlarmesModel
    {
        public List<VeiculoAlarme> Alarmes { get; set; }
    }
}
