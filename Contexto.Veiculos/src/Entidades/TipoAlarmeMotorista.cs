using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// The key is CodigoAlarmeEvento, not Codigo.
    /// </summary>
    [Serializable]
    public class TipoAlarmeMotorista
    {        
        public int CodigoAlarmeEvento { get; set; }

        public string Descricao { get; set; }

        /// <summary>
        /// PermitirConvocacao is a string flag rather than a bool, like Apagado.
        /// </summary>
        public string PermitirConvocacao { get; set; }

        public int CodigoEmpresa { get; set; }

        public int CodigoOperacao { get; set; }

        public string Apagado { get; set; }

        /// <summary>
        /// Its elements are VinculoConvocacaoAlarme links, not alarm types.
        /// </summary>
        public virtual ICollection<VinculoConvocacaoAlarme> ListaTiposAlarmesMotoristas { get; set; }
    }
}
