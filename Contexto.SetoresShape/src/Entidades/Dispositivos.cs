/*
 * Holds one device row: code, serial number, string status fields and a device type code, with
 * virtual collections of linked rows.
 */
using System.Collections.Generic;

namespace Contexto.SetoresShape.Entidades
{
    public class Dispositivos
    {
        public int Codigo { get; set; }
        public string NumeroSerie { get; set; }
        public string Apagado { get; set; }
        public string StatusIgnicao { get; set; }
        public int CodigoTipoDispositivo { get; set; }
        public string Conectado { get; set; }

        /// <summary>
        /// Filled through the relation in VeiculoDispositivoMap, whose foreign key is
        /// CodigoDispositivo.
        /// </summary>
        public virtual ICollection<VeiculoDispositivo> VeiculoDispositivo { get; set; }
        public virtual ICollection<RastreamentoPeriodico> RastreamentoPeriodico { get; set; }
    }
}
