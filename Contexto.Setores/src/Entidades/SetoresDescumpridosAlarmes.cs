/*
 * Record of a sector that was not executed, with the time it was not executed, the time it was
 * processed, an optional handling time and a status string.
 */
namespace Contexto.Setores.Entidades
{
   public class SetoresDescumpridosAlarmes
    {
        public int Codigo { get; set; }
        public int CodigoSetor { get; set; }
        public System.DateTime DataHoraNaoExecucao { get; set; }
        public System.DateTime DataHoraProcessamento { get; set; }
        public System.DateTime? DataHoraTratamento { get; set; }
        public string Status { get; set; }
    }
}
