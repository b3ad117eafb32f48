/*
 * Summary row pairing an alarm and an alarm event with a vehicle and an operação. TotalAlarmes is
 * excluded from the mapping, so any count in it is set in memory and is never read from or saved
 * to the table.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Comum.Entidades
{
    public class OperacaoVeiculoAlarmeResumo
    {
        public int Codigo { get; set; }
        public int CodigoAlarme { get; set; }
        public int CodigoAlarmeEvento { get; set; }
        public int CodigoVeiculo { get; set; }
        public int CodigoOperacao { get; set; }
        public string IdentificadorDispositivoEvento { get; set; }
        public string Critico { get; set; }
        [NotMapped] //apenas para visualização
        public int TotalAlarmes { get; set; }
    }
}
