/*
 * One changed field of a DemandaTarefaLog: the field name in Campo with its previous and current
 * values as strings, linked through CodigoDemandaTarefaLog.
 */
namespace Contexto.DemandaTarefa.Entidades
{
    public class DemandaTarefaLogAlteracoes
    {
        public int Codigo { get; set; }
        public int? CodigoDemandaTarefaLog { get; set; }
        public DemandaTarefaLog DemandaTarefaLog { get; set; }
        public string Campo { get; set; }
        public string ValorAnterior { get; set; }
        public string ValorAtual { get; set; }
    }
}
