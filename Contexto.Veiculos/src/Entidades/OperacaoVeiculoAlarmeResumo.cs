using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Summary row of an alarm raised for a vehicle within an operation.
    /// </summary>
    public class OperacaoVeiculoAlarmeResumo
    {
        public Int32 Codigo { get; set; }
        public Int32 CodigoAlarme { get; set; }
        public Int32 CodigoAlarmeEvento { get; set; }        
        public Int32 CodigoVeiculo { get; set; }        
        public Int32 CodigoOperacao { get; set; }
        public string IdentificadorDispositivoEvento { get; set; }        
        public string Critico { get; set; }
        /// <summary>
        /// Not stored in the database; filled in by callers after loading.
        /// </summary>
        [NotMapped]
        public string Som { get; set; }
    }
}
