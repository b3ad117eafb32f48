/*
 * Plain record of a visit period for an empresa and operação. TipoPeriodo and Exclusivo are free
 * strings.
 */
namespace Contexto.Comum.Entidades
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
