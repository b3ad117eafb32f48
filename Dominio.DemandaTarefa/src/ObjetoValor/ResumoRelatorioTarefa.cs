/*
 * Holds two text values for a task report summary.
 */
namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class ResumoRelatorioTarefa
    {
        public string ApontamentoServico { get; set; }
        public string ApontamentoMedicaoTotal { get; set; }
    }
}
