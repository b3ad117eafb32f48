/*
 * Joins a history entry to a contested segment and carries a note for it. CodigoTrecho and
 * Justificativa are nullable, so either one may be absent.
 */
namespace Contexto.Setores.Entidades
{
    public class ContestacaoHistoricoTrecho
    {
        public int Codigo { get; set; }
        public int CodigoHistorico { get; set; }

        public int? CodigoTrecho { get; set; }

        public string Observacao { get; set; }

        public int? Justificativa { get; set; }

        public virtual ContestacaoTrecho ContestacaoTrecho { get; set; }
        public virtual ContestacaoHistorico ContestacaoHistorico { get; set; }
    }
}
