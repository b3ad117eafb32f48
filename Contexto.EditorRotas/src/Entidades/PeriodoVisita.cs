/*
 * Plain data record for a visit period owned by a company and an operation, with Apagado and
 * Exclusivo kept as strings.
 */
namespace Contexto.EditorRotas.Entidades
{
    public class PeriodoVisita
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Apagado { get; set; }
        public int CodigoOperacao { get; set; }
        public string TipoPeriodo { get; set; }
        public string Exclusivo { get; set; }
    }
}
