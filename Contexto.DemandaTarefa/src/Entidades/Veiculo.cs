/*
 * Describes one company vehicle with identifier, plate, type and a string Cadeirante flag, and
 * lists its RastreamentoPeriodico rows.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.DemandaTarefa.Entidades
{
    public class Veiculo
    {
        public int Codigo { get; set; }
        public string Identificador { get; set; }
        public int CodigoTipo { get; set; }
        public string Apagado { get; set; }
        public int CodigoEmpresa { get; set; }
        public Empresa Empresa { get; set; }
        public string Cadeirante { get; set; }
        public string Descricao { get; set; }
        public string Placa { get; set; }
        /// <summary>
        /// CodigoTipo and Tipo both refer to the vehicle's TipoVeiculo; Tipo is not virtual.
        /// </summary>
        public TipoVeiculo Tipo { get; set; }
        public virtual ICollection<RastreamentoPeriodico> RastreamentoPeriodico { get; set; }
    }
}
